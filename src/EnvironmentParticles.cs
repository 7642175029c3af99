/*
 * Each physics step adds to every live particle's velocity the manager's wind and gravity forces,
 * scaled by their 0–1 influences, plus a random unit direction times dispersion.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class EnvironmentParticles : MonoBehaviour
{
    ParticleSystem.Particle[] particles;
    public float dispersion;

    [Range(0f, 1f)]
    public float gravityInfluence = 1f;

    [Range(0f, 1f)]
    public float windInfluence = 1f;

    void Start()
    {
        particles = new ParticleSystem.Particle[GetComponent<ParticleSystem>().maxParticles];
    }

    void FixedUpdate()
    {
        if (!EnvironmentManager.instance) return;

        Vector3 force = EnvironmentManager.instance.wind.force * windInfluence + EnvironmentManager.instance.gravity.force * gravityInfluence;

        // GetParticles fills only the first count slots, and SetParticles writes back exactly that
        // many.
        int count = GetComponent<ParticleSystem>().GetParticles(particles);

        for (int i = 0; i < count; i++)
        {
            particles[i].velocity += force + Random.onUnitSphere * dispersion;
        }

        GetComponent<ParticleSystem>().SetParticles(particles, count);
    }
}
