/*
 * Drives a vignette-and-chromatic-aberration image effect from a single phase value between 0 and
 * 1. Start adds the effect component and resets it. Each Update then maps phase through three
 * curves into intensity, aberration and blur. The effect is switched on and off automatically as
 * phase rises above or drops to zero, and StartTimeFreeze and StopTimeFreeze are raised on those
 * transitions.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[AddComponentMenu("Image Effects/Duels/PostFxTimeFreeze")]
public class PostFxTimeFreeze : MonoBehaviour 
{
	[Range(0.0f, 1.0f)]
	public float phase;										// 0 == disabled, 1 == fully enabled

	public Shader vignetteShader;
	public Shader separableBlurShader;
	public Shader chromAberrationShader;

	public AnimationCurve vignetteCurve;
	public AnimationCurve aberrationCurve;
	public AnimationCurve blurCurve;

	public float aberrationPingLength = 5.0f;
	public float aberrationPingSpeed = 10.0f;

    public event Action StartTimeFreeze;
    public event Action StopTimeFreeze;

    VignetteAndChromaticAberration vignetteAndChroma;


    void Start () 
	{
		// Set up vignette
		if (vignetteAndChroma == null) 
		{
			// DontSave keeps the added effect out of saved scenes and prefabs.
			vignetteAndChroma = gameObject.AddComponent<VignetteAndChromaticAberration>();
			vignetteAndChroma.hideFlags = HideFlags.DontSave;
		}

		Init();
	}

	/// <summary>
	/// Resets phase to 0 and every effect setting to a neutral value. Shaders are filled in only
	/// where the effect has none, so shaders already set on it are kept.
	/// </summary>
	public void Init()
	{
		phase = 0.0f;
		if( vignetteAndChroma == null ) return;

		vignetteAndChroma.intensity = 0.0f; 
		vignetteAndChroma.chromaticAberration = 0.0f;
		vignetteAndChroma.axialAberration = 0.0f;
		vignetteAndChroma.blur = 0.0f;
		vignetteAndChroma.blurSpread = 1.0f;
		vignetteAndChroma.luminanceDependency = 0.0f;
		vignetteAndChroma.blurDistance = 0.0f;
		
		if(vignetteAndChroma.vignetteShader == null)
			vignetteAndChroma.vignetteShader = vignetteShader;
		if(vignetteAndChroma.separableBlurShader == null)
			vignetteAndChroma.separableBlurShader = separableBlurShader;
		if(vignetteAndChroma.chromAberrationShader == null)
			vignetteAndChroma.chromAberrationShader = chromAberrationShader;
	}

	void OnEnable()
	{
		// OnEnable runs before Start, so on the first enable there is no effect yet and this
		// returns without raising StartTimeFreeze.
		if (vignetteAndChroma == null) return;

		if (!vignetteAndChroma.enabled) vignetteAndChroma.enabled = true;

		// Init sets phase back to 0, so unless phase is raised before the next Update, Update
		// switches the effect off again and raises StopTimeFreeze.
		Init();

        if (StartTimeFreeze != null)
            StartTimeFreeze();
	}
	void OnDisable()
	{
		if (vignetteAndChroma == null) return;

		if (vignetteAndChroma.enabled) vignetteAndChroma.enabled = false;

        if (StopTimeFreeze != null)
            StopTimeFreeze();
	}
	void Update () 
	{
		// The events follow the effect's enabled flag, so each one fires once per transition and
		// not every frame.
		if (phase <= 0) 
		{
			if (vignetteAndChroma.enabled) 
			{
				vignetteAndChroma.enabled = false;

                if (StopTimeFreeze != null)
                    StopTimeFreeze();
			}
			return;
		}
		if (!vignetteAndChroma.enabled)  
		{
			vignetteAndChroma.enabled = true;

            if (StartTimeFreeze != null)
                StartTimeFreeze();
		}

        // PingPong adds an oscillation between 0 and aberrationPingLength; with speed 10 and
        // length 5, at time 0.3 it adds 3, and at 0.7 the input 7 reflects back to 3.
        vignetteAndChroma.chromaticAberration = aberrationCurve.Evaluate(phase) + Mathf.PingPong(Time.time * aberrationPingSpeed, aberrationPingLength);
		vignetteAndChroma.intensity = vignetteCurve.Evaluate(phase);
		vignetteAndChroma.blur = blurCurve.Evaluate(phase);
	}
}
