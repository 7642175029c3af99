/*
 * Adds a wiggle effect and a motion blur effect and scales both with one intensity value between 0
 * and 1. Intensity can be set directly or faded over time with FadeIn and FadeOut. Update pushes
 * it into the effects only when it has changed, and disables both effects at zero. StartToxic and
 * StopToxic are raised when this component is enabled or disabled.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[AddComponentMenu("Image Effects/Duels/PostFxToxic")]
public class PostFxToxic : MonoBehaviour 
{
	[Range(0.0f, 1.0f)]
	public float intensity;                                 // 0 == disabled, 1 == fully enabled

	public Shader wiggleShader;
	CC_Wiggle wiggle;

	public Shader motionBlurShader;
	MotionBlur motionBlur;

    public event Action StartToxic;
    public event Action StopToxic;

    /// <summary>
    /// Starts at 0.5, which differs from the 0 that Init sets, so the first Update applies the
    /// state. It is not updated while intensity is 0, so the effects are switched off again on
    /// every frame at 0.
    /// </summary>
    float oldIntensity = .5f;

    void Start () 
	{
		// Set up Wiggle
		wiggle = gameObject.AddComponent<CC_Wiggle>();
		wiggle.hideFlags = HideFlags.DontSave;
		wiggle.shader = wiggleShader;
		wiggle.speed = 2f;
		wiggle.scale = 50f;

		// Set up Motion Blur
		motionBlur = gameObject.AddComponent<MotionBlur>();
		motionBlur.hideFlags = HideFlags.DontSave;
		motionBlur.shader = motionBlurShader;
		motionBlur.blurAmount = .5f;
		motionBlur.extraBlur = true;

		Init();
	}

	public void Init()
	{
		intensity = 0.0f;
	}

	void OnEnable()
	{
		// Both effects are switched on here, but if intensity is 0 the next Update switches them
		// off again.
		if (wiggle != null) wiggle.enabled = true;
		if (motionBlur != null) motionBlur.enabled = true;

        if (StartToxic != null)
            StartToxic();
	}
	void OnDisable()
	{
        // Stops any running fade, so a fade does not continue after the component is re-enabled.
        this.StopAllCoroutines();

		if (wiggle != null) wiggle.enabled = false;
		if (motionBlur != null) motionBlur.enabled = false;

        if (StopToxic != null)
            StopToxic();
	}


    // api
    public void FadeIn(float duration)
    {
        // Stopping the running fade first keeps a FadeIn and a FadeOut from pushing intensity in
        // opposite directions at the same time.
        StopAllCoroutines();
        StartCoroutine(Fade_CR(true, duration));
    }
    public void FadeOut(float duration)
    {
        StopAllCoroutines();
        StartCoroutine(Fade_CR(false, duration));
    }
    IEnumerator Fade_CR(bool bActive, float duration)
    {
        while (bActive ? intensity < 1 : intensity > 0)
        {
            // The step uses unscaled time, so the fade is not affected by Time.timeScale: with
            // duration 2 and a 0.016 s frame, intensity moves 0.008 per frame and crosses 0 to 1
            // in about 2 seconds.
            intensity += Time.unscaledDeltaTime * (1 / duration) * (bActive ? 1 : -1);
            intensity = Mathf.Clamp01(intensity);
            yield return null;
        }
    }


	void Update () 
	{
		if( wiggle == null || motionBlur == null ) return;

		if( intensity != oldIntensity )
		{
			if (intensity <= 0) 
			{
				wiggle.enabled = false;
				motionBlur.enabled = false;
				return;
			}
			if (!wiggle.enabled) wiggle.enabled = true;
			if (!motionBlur.enabled) motionBlur.enabled = true;

			// A lerp from 0 to 1 gives intensity itself, while blurAmount tops out at 0.5 when
			// intensity is full.
			wiggle.lerp = Mathf.Lerp (0.0f, 1.0f, intensity);
			motionBlur.blurAmount = Mathf.Lerp (0.0f, 0.5f, intensity);
			motionBlur.extraBlur = (intensity > 0) ? true : false;

			oldIntensity = intensity;
		}
	}
}
