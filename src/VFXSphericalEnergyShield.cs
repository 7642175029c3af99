/*
 * Animates a spherical shield from a 0–1 Life value. The setter triggers a burst on each
 * on-activate particle system whenever the value changes, then stores it clamped. Update eases a
 * displayed value toward the stored one with SmoothDamp over about 0.1 s. It then applies that
 * value to the sphere's ring width and cutoff, the alpha renderers and the looping emitters.
 */
using UnityEngine;

public class VFXSphericalEnergyShield : MonoBehaviour
{
    public Renderer sphereRenderer;
    public Renderer[] alphaRenderers;
    public ParticleSystem[] particleSystemsLooping;
    public ParticleSystem[] particleSystemsOnActivate;
    public AnimationCurve cutoutCurve;

    private float life = 0f;
    public float Life
    {
        get { return this.life; }
        set 
        {
            // The comparison uses the unclamped value, so setting 2 while Life is already 1 still
            // triggers a burst.
            if(value != life) {
                LifeHasChanged(value);
            }
            this.life = Mathf.Clamp01(value); 
        }
    }
    private float currentLife = 0f;
    private float curLifeVelocity;

    void Start() {
        UpdateAssets();
    }

    private void LifeHasChanged(float newLife) {
        for(var i = 0; i < particleSystemsOnActivate.Length; ++i) {
            // Emits maxParticles at once, a full burst for each change.
            particleSystemsOnActivate[i].Emit(particleSystemsOnActivate[i].maxParticles);
        }
    }

    void Update()
    {
        currentLife = Mathf.SmoothDamp(currentLife, life, ref curLifeVelocity, 0.1f);

        UpdateAssets();
    }

    private void UpdateAssets() {
        // Example: a displayed life of 0 gives ring width -0.2, and 1 gives 0.8; the cutoff curve
        // is sampled in reverse.
        sphereRenderer.material.SetFloat("_OuterRingWidth", Mathf.Lerp(-0.2f, 0.8f, currentLife));
        sphereRenderer.material.SetFloat("_Cutoff", cutoutCurve.Evaluate(1f - currentLife));

        for(var i = 0; i < alphaRenderers.Length; ++i) {
            alphaRenderers[i].material.SetFloat("_Alpha", currentLife);
        }

        for(var i = 0; i < particleSystemsLooping.Length; ++i) {
            var emission = particleSystemsLooping[i].emission;
            // Looping emitters emit only while the displayed life is above one half.
            emission.enabled = currentLife > 0.5f ? true : false;  
        }

        // Objects are hidden only while the displayed life is at or below zero, which is the case
        // from Start until Life is raised.
        if(currentLife <= 0f) {
            // Disable renderers
            for(int i = 0; i < alphaRenderers.Length; ++i) {
                alphaRenderers[i].gameObject.SetActive(false);
            }
            sphereRenderer.gameObject.SetActive(false);
        } else {
            // For safety
            for(int i = 0; i < alphaRenderers.Length; ++i) {
                alphaRenderers[i].gameObject.SetActive(true);
            }
            sphereRenderer.gameObject.SetActive(true);
        }
    }
}
