/*
 * Drives an energy effect on one material slot of a renderer and on a set of particle systems from
 * two 0–1 values, phase and alpha. Phase goes through phaseCurve to the material's _Cutoff and
 * switches each particle system's emission by its own phase window. Alpha scales the material
 * colors, distortion amounts and particle start colors down from values captured in Awake. Either
 * value is set instantly or eased by a coroutine, and a new call stops that value's running ease.
 * Phase crossing 0.9 upward or 0.1 downward raises StartEnergy or StopEnergy, and LateUpdate
 * places emitting particles between their bones.
 */
using UnityEngine;
using System.Collections;

public class GuardianEnergyRenderer : MonoBehaviour
{
	public Renderer _renderer;
	public int materialId;
	/// <summary>
	/// _Cutoff is lerped from materialMaxPhase at curve output 0 to materialMinPhase at curve
	/// output 1, so a rising phase lowers the cutoff.
	/// </summary>
	[Range(0,1)]
	public float materialMinPhase = 0;
	[Range(0,1)]
	public float materialMaxPhase = 1;

	[System.Serializable]
	public class Particles
	{
		public ParticleSystem _particleSystem;
		private ParticleSystem.EmissionModule emissionModule;
		public Transform _startBone;
		public Transform _endBone;
		public enum Axis
		{
			Forward,
			Right,
			Up
		}
		public Axis axis;
		[Range(0,1)]
		public float phaseMin = 0;
		[Range(0,1)]
		public float phaseMax = 1;
		/// <summary>
		/// Starting at -1 means the first SetPhase with any 0–1 value gets past the equality check
		/// and sets emission.
		/// </summary>
		private float phase = -1;

		Color particleColor;
		private float alpha = -1;

		/// <summary>
		/// Captures the authored start color as the full-alpha reference; until it runs,
		/// particleColor is the default all-zero color, so SetAlpha would only ever produce clear.
		/// </summary>
		public void StoreColor()
		{
			particleColor = _particleSystem.startColor;
		}

		public void SetPhase(float value)
		{
			if(value == phase)
				return;

			phase = value;

			// The emission module is fetched from the system again before its enabled flag is
			// written.
			emissionModule = _particleSystem.emission;
			emissionModule.enabled = isEmitting();
		}

		public void SetAlpha(float value)
		{
			if (value == alpha)
				return;

			alpha = value;
			_particleSystem.startColor = Color.Lerp(Color.clear, particleColor, alpha);
		}

		bool isEmitting()
		{
			// Both bounds are inclusive: with phaseMin 0.2 and phaseMax 0.8, phases 0.2 and 0.8
			// emit but 0.81 does not.
			if(phase >= phaseMin && phase <= phaseMax)
			{
				return true;
			}
			return false;
		}

		public void SnapToBone()
		{

			if (_startBone == null && _endBone == null)
				return;

			if(!isEmitting())
				return;

			// Centers the system at the bones' midpoint, then points the chosen local axis along
			// the direction from the start bone to the end bone.
			_particleSystem.transform.position = (_startBone.transform.position + _endBone.transform.position) * 0.5f;

			switch (axis)
			{
				case Axis.Forward:
				{
					_particleSystem.transform.forward = (_endBone.transform.position -  _startBone.transform.position).normalized;
					break;
				}
				case Axis.Right:
				{
					_particleSystem.transform.right = (_endBone.transform.position -  _startBone.transform.position).normalized;
					break;
				}
				case Axis.Up:
				{
					_particleSystem.transform.up = (_endBone.transform.position -  _startBone.transform.position).normalized;
					break;
				}
			}
		}
	}

	public Particles[] particles;

	private Color mainColor;
	private Color rimColor;
	private float normalDistortion;
	private float noiseDistortion;

	/// <summary>
	/// Remaps raw phase before it reaches the material and particles; the default straight line
	/// passes it through unchanged.
	/// </summary>
	public AnimationCurve phaseCurve = AnimationCurve.Linear(0, 0, 1, 1);

	public event System.Action StartEnergy;
	public event System.Action StopEnergy;

	/// <summary>
	/// Records which event fired last so StartEnergy and StopEnergy alternate; e.g. 0.5 to 0.95
	/// fires StartEnergy, 0.95 to 0.92 fires nothing, and 0.95 to 0.05 then fires StopEnergy.
	/// </summary>
	bool isStop = true;

	/// <summary>
	/// -1 lies outside the 0–1 range, so the Awake calls with 0 still write the material and
	/// particles.
	/// </summary>
	private float phase = -1;
	private float alpha = -1;

	private Coroutine phaseRoutine;
	private Coroutine alphaRoutine;

	private void Awake()
	{
		// Must come before SetAlpha(0), which writes clear and zero into the material; in the
		// other order the stored reference values would already be zeroed.
		StoreAlphaValues();
		SetPhase(0.0f);
		SetAlpha(0.0f);
	}

	public float GetPhase()
	{
		return phase;
	}

	public void SetPhase(float value)
	{
		if (phaseRoutine != null)
			StopCoroutine(phaseRoutine);

		HardSetPhase(value);
	}

	/// <summary>
	/// Eases from the current phase; stopping the running ease first means the newest call wins.
	/// </summary>
	public void SetPhase(float value, float duration)
	{
		if (phaseRoutine != null)
			StopCoroutine(phaseRoutine);
		phaseRoutine = StartCoroutine(SetSmoothPhase(value, duration));
	}

	IEnumerator SetSmoothPhase(float phaseTarget, float duration)
	{
		// The start value is captured once, so the ease is a straight lerp from where the phase
		// was when the call came.
		float currentPhase = phase;

		float timer = 0;
		while(true)
		{
			// timer goes from 0 to 1 over duration seconds of scaled time; duration 0.2 at 60 fps
			// adds about 0.083 per frame and ends after about 12 frames, and Mathf.Lerp clamps an
			// overshooting timer to the exact target.
			timer += Time.deltaTime * (1 / duration);

			HardSetPhase(Mathf.Lerp(currentPhase, phaseTarget, timer));

			if (timer >= 1)
			{
				yield break;
			}

			yield return null;
		}
	}

	void HardSetPhase(float value)
	{
		if (value == phase)
			return;

		// Events are raised only when they have a subscriber; with none, isStop is left as it was.
		if (isStop && StartEnergy != null && phase <= 0.9f && value > 0.9f)
		{
			StartEnergy();
			isStop = false;
		}
		else if (!isStop && StopEnergy != null && phase > 0.1f && value <= 0.1f)
		{
			StopEnergy();
			isStop = true;
		}

		phase = value;

		// With the default curve at phase 0.25 and the range 0 to 1, _Cutoff becomes 0.75.
		_renderer.materials[materialId].SetFloat("_Cutoff", Mathf.Lerp(materialMaxPhase, materialMinPhase, phaseCurve.Evaluate(phase)));

		for (int i = 0; i < particles.Length; i++)
		{
			// Particles receive the curved phase, so their phaseMin and phaseMax windows are
			// measured in curve output, not raw phase.
			particles[i].SetPhase(phaseCurve.Evaluate(phase));
		}
	}

	public float GetAlpha()
	{
		return alpha;
	}

	void StoreAlphaValues()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].StoreColor();
		}

		rimColor = _renderer.materials[materialId].GetColor("_RimColor");
		mainColor = _renderer.materials[materialId].GetColor("_Color");
		normalDistortion = _renderer.materials[materialId].GetFloat("_Distortion");
		noiseDistortion = _renderer.materials[materialId].GetFloat("_NoiseDisto");
	}

	public void SetAlpha(float value)
	{
		if (alphaRoutine != null)
			StopCoroutine(alphaRoutine);

		HardSetAlpha(value);
	}

	public void SetAlpha(float value, float duration)
	{
		if (alphaRoutine != null)
			StopCoroutine(alphaRoutine);
		alphaRoutine = StartCoroutine(SetSmoothAlpha(value, duration));
	}

	IEnumerator SetSmoothAlpha(float alphaTarget, float duration)
	{
		float currentAlpha = alpha;

		float timer = 0;
		while(true)
		{
			timer += Time.deltaTime * (1 / duration);

			HardSetAlpha(Mathf.Lerp(currentAlpha, alphaTarget, timer));

			if (timer >= 1)
			{
				yield break;
			}

			yield return null;
		}
	}

	void HardSetAlpha(float value)
	{
		if (value == alpha)
			return;

		alpha = value;

		// Alpha 0.5 halves every channel of both colors, alpha included, and halves both
		// distortion amounts; 0 makes the material fully clear and undistorted.
		_renderer.materials[materialId].SetColor("_Color", Color.Lerp(Color.clear, mainColor, alpha));
		_renderer.materials[materialId].SetColor("_RimColor", Color.Lerp(Color.clear, rimColor, alpha));
		_renderer.materials[materialId].SetFloat("_Distortion", Mathf.Lerp(0, normalDistortion, alpha));
		_renderer.materials[materialId].SetFloat("_NoiseDisto", Mathf.Lerp(0, noiseDistortion, alpha));

		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].SetAlpha(alpha);
		}
	}

	/// <summary>
	/// Runs after the frame's animation, so the bones are read at their posed positions.
	/// </summary>
	private void LateUpdate()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].SnapToBone();
		}
	}
}
