/*
 * Turns a particle system's emission on or off when a VFX start event of the chosen type arrives,
 * and restores the Awake-time emission state on game reset.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class SetParticleEmissionOnVFXTriggerEvent : MonoBehaviour {

    ParticleSystem ps;
    /// <summary>
    /// The emission module is a handle into the particle system, so setting enabled on this cached
    /// copy changes the system itself.
    /// </summary>
    ParticleSystem.EmissionModule emissionModule;

    public bool enableEmission;
    public VFXTrigger.VFXTriggerEvent onVfxTriggerEvent;

    bool defaultEmission;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();

        emissionModule = ps.emission;

        defaultEmission = emissionModule.enabled;
    }

    void OnEnable()
    {
        GameEventManager.OnVFXStart += SetEmission;
        GameEventManager.OnGameReset += SetDefaultEmission;
    }

    void OnDisable()
    {
        GameEventManager.OnVFXStart -= SetEmission;
        GameEventManager.OnGameReset -= SetDefaultEmission;
    }

    void SetEmission(VFXTrigger.VFXTriggerEvent vfxTriggerEvent, GameObject go)
    {
        // Events of any other type are ignored.
        if (vfxTriggerEvent != onVfxTriggerEvent)
            return;

        emissionModule.enabled = enableEmission;
    }

    void SetDefaultEmission()
    {
        emissionModule.enabled = defaultEmission;
    }
}
