/*
 * Drives a character's visual feedback through material properties and an outline component, each
 * easing per frame toward an on/off flag: an outline whose color alpha fades in unscaled time, an
 * inner highlight color, an invincibility intensity and per-slot dissolve cutoffs. In Simple setup
 * inner highlight and invincibility apply to listed renderers minus an excluded slot; in Multiple
 * setup each HighlightPart eases its own. Callers flip flags and let Update ease, or enable a
 * manual mode and push values directly. Dissolve writes flag the outline for material reinit, and
 * a coroutine plays a skin burst that OnDisable resets.
 */
using UnityEngine;
using System.Collections;

public class GuardianRenderer : MonoBehaviour
{
	protected HighlightingSystem.Highlighter highlighter;
	/// <summary>
	/// 0–1 fade of the outline color's alpha, advanced in UpdateOuterHighlight.
	/// </summary>
	protected float outerHighlightLerp;

	public bool innerHighlight;
	/// <summary>
	/// When true, Update stops easing innerHighlightLerp, so values set through
	/// SetInnerHighlight(float) hold.
	/// </summary>
	protected bool manualInnerHighlight;
	protected float innerHighlightLerp;

	public bool invincible;
	protected float invincibleLerp;

	/// <summary>
	/// Simple uses the component-wide flags and renderer lists; Multiple uses highlightParts
	/// instead.
	/// </summary>
	public enum HighlightSetup
	{
		Simple,
		Multiple
	}

	public HighlightSetup highlightSetup;

	[System.Serializable]
	public class HighlightPart
	{
		public string name;
		public Renderer renderer;
		public bool innerHighlight;
		public Color innerHighlightColor;
		public bool invincible;

		[HideInInspector]
		public float innerHighlightLerp;
		[HideInInspector]
		public float invincibleLerp;

		public Color hitColor = Color.red;
		public Color parryColor = Color.blue;

		/// <summary>
		/// Jumps to full hit color and clears the flag, so the following UpdateHighlight calls fade
		/// it back to zero over the lerp duration.
		/// </summary>
		public void DoHit()
		{
			innerHighlightLerp = 1;
			innerHighlight = false;
			innerHighlightColor = hitColor;
			for (int j = 0; j < renderer.materials.Length; j++)
			{
				renderer.materials[j].SetColor("_InnerHighlightColor", innerHighlightColor);
			}
		}

		public void DoParry()
		{
			innerHighlightLerp = 1;
			innerHighlight = false;
			innerHighlightColor = parryColor;
			for (int j = 0; j < renderer.materials.Length; j++)
			{
				renderer.materials[j].SetColor("_InnerHighlightColor", innerHighlightColor);
			}
		}

		public void UpdateHighlight(float hightlightLerpDuration)
		{
			if (renderer == null)
				return;

			if (innerHighlight && innerHighlightLerp == 1)
			{
				//already colored
				return;
			}

			if (!innerHighlight && innerHighlightLerp == 0)
			{
				//already not colored
				return;
			}

			if (innerHighlight)
			{
				// The step per frame is deltaTime / duration; 0.25 s at 60 fps gives about 0.067,
				// so a full fade takes about 15 frames.
				innerHighlightLerp += Time.deltaTime * (1 / hightlightLerpDuration);
			}
			else
			{
				innerHighlightLerp -= Time.deltaTime * (1 / hightlightLerpDuration);
			}
			innerHighlightLerp = Mathf.Clamp01(innerHighlightLerp);

			// Only alpha fades: the lerp runs from the color with alpha 0 to the color itself, so
			// lerp 0.5 on opaque red gives red at alpha 0.5.
			Color override_HighlightColor = innerHighlightColor;
			override_HighlightColor.a = 0;
			Color final_HighlightColor = Color.Lerp(override_HighlightColor, innerHighlightColor, innerHighlightLerp);

			for (int j = 0; j < renderer.materials.Length; j++)
			{
				renderer.materials[j].SetColor("_InnerHighlightColor", final_HighlightColor);
			}
		}

		public void UpdateInvincible(float invincibleLerpDuration)
		{
			if (renderer == null)
				return;

			if (invincible && invincibleLerp == 1)
			{
				//already colored
				return;
			}

			if (!invincible && invincibleLerp == 0)
			{
				//already not colored
				return;
			}

			if (invincible)
			{
				invincibleLerp += Time.deltaTime * (1 / invincibleLerpDuration);
			}
			else
			{
				invincibleLerp -= Time.deltaTime * (1 / invincibleLerpDuration);
			}
			invincibleLerp = Mathf.Clamp01(invincibleLerp);

			for (int j = 0; j < renderer.materials.Length; j++)
			{
				renderer.materials[j].SetFloat("_ScanLinesIntensity", invincibleLerp);
				renderer.materials[j].SetFloat("_InvincibilityIntensity", invincibleLerp);
			}
		}
	}

	public HighlightPart[] highlightParts;

	/// <summary>
	/// Renderers that take the inner highlight color in Simple setup; the skin burst also writes
	/// every material on them.
	/// </summary>
	public Renderer[] affectedByInnerHighlight;

	[System.Serializable]
	public class MaterialReference
	{
		public Renderer renderer;
		public int materialID;
	}

	public MaterialReference[] materialExclusionInnerHighlight;

	public Renderer[] affectedByInvincible;

	public MaterialReference[] materialExclusionInvincible;

	[System.Serializable]
	public class Dissolvable
	{
		public string name;
		public Renderer renderer;
		public int materialID;
		public bool dissolve;
		[Range(0f, 1f)]
		public float dissolveMin;
		[Range(0f, 1f)]
		public float dissolveMax = 1;
		[HideInInspector]
		public float dissolveLerp;
		/// <summary>
		/// Zero or below jumps straight to the limit instead of easing.
		/// </summary>
		public float dissolveLerpDuration = 0.25f;

		public bool useCustomMaterialProperty;
		public string customMaterialProperty;
		public float customMin;
		public float customMax = 1;

		public void SetDissolve(bool value)
		{
			dissolve = value;
		}
	}

	public Dissolvable[] dissolvables;

	protected bool manualDissolve;
	/// <summary>
	/// Set by every dissolve write; the next outline update that gets past its early exit
	/// reinitializes the highlighter's materials and clears it.
	/// </summary>
	protected bool dissolvablesChanged;

	[System.Serializable]
	public class TextureGlow
	{
		public Renderer renderer;
		public int materialID;
		public string intensityPropertyName = "_EmissionIntensity";
		public string colorPropertyName = "_EmissionTint";
		public void SetIntensity(float value)
		{
			if (renderer != null)
				renderer.materials[materialID].SetFloat(intensityPropertyName, value);
		}
		public void SetColor(Color color)
		{
			if (renderer != null)
				renderer.materials[materialID].SetColor(colorPropertyName, color);
		}
	}

	public TextureGlow textureGlow;

	public bool outerHighlight = true;
	public Color outerHighlightColor = Color.cyan;
	public float outerHightlightLerpDuration = 0.25f;
	public bool outerHightlightSeeThrough = true;
	/// <summary>
	/// Last see-through value sent to the highlighter; Awake and OnEnable set it opposite to the
	/// public field so the next UpdateOuterHighlight always sends the real value.
	/// </summary>
	protected bool _outerHightlightSeeThrough = true;
	public Color innerHighlightColor = Color.magenta;
	public Color hitColor = Color.red;
	public Color parryColor = Color.blue;
	public float innerHightlightLerpDuration = 0.25f;
	public float invincibleLerpDuration = 0.2f;

	/// <summary>
	/// Returns the index of the first part with that name, or -1 when none matches.
	/// </summary>
	public int GetHighlightPartIndex(string name)
	{
		for (int i = 0; i < highlightParts.Length; i++)
		{
			if (name == highlightParts[i].name)
			{
				return i;
			}
		}

		return -1;
	}

	protected void Awake()
	{
		highlighter = GetComponent<HighlightingSystem.Highlighter>();
		if (highlighter == null)
		{
			highlighter = gameObject.AddComponent<HighlightingSystem.Highlighter>();
		}

		// Outline and inner highlight start off; their lerps start at 0, so nothing fades in on
		// the first frames.
		SetOuterHightlight(false);

		SetInnerHighlight(false);
		invincible = false;

		_outerHightlightSeeThrough = !outerHightlightSeeThrough;

		// Removed again in OnDestroy; without that, the static event would keep calling this
		// component after it is destroyed.
		GameEventManager.OnOutlineRequest += OnOutlineRequest;
	}

	private void OnDestroy()
	{
		GameEventManager.OnOutlineRequest -= OnOutlineRequest;
	}

	private void OnEnable()
	{
		_outerHightlightSeeThrough = !outerHightlightSeeThrough;
	}

	private void OnDisable()
	{
		// Stopping coroutines can cut a skin burst short, so its properties are cleared here
		// instead of at the burst's end.
		StopAllCoroutines();
		InitSkinExplode();
	}

	protected void Update()
	{
		UpdateOuterHighlight();
		// In manual mode dissolveLerp stays under the control of SetGlobalDissolve(float) and
		// SetDissolve(name, float).
		if (!manualDissolve)
		{
			UpdateDissolvables();
		}
		if (highlightSetup == HighlightSetup.Simple)
		{
			if (!manualInnerHighlight)
			{
				UpdateInnerHighlight();
			}
			UpdateInvincible();
		}
		else
		{
			UpdateInnerHighlightParts();
			UpdateInvincibleParts();
		}
	}

	private void UpdateInnerHighlightParts()
	{
		for (int i = 0; i < highlightParts.Length; i++)
		{
			highlightParts[i].UpdateHighlight(innerHightlightLerpDuration);
		}
	}

	private void UpdateInvincibleParts()
	{
		for (int i = 0; i < highlightParts.Length; i++)
		{
			highlightParts[i].UpdateInvincible(invincibleLerpDuration);
		}
	}

	public void SetOuterHightlight(bool value)
	{
		outerHighlight = value;
	}

	public void SetOuterHightlightColor(Color color)
	{
		outerHighlightColor = color;
	}

	public void SetOuterHightlightSeeThrough(bool value)
	{
		outerHightlightSeeThrough = value;
	}

	private void UpdateOuterHighlight()
	{
		// The highlighter is only told when the see-through setting actually changes.
		if (_outerHightlightSeeThrough != outerHightlightSeeThrough)
		{
			_outerHightlightSeeThrough = outerHightlightSeeThrough;

			if (_outerHightlightSeeThrough)
				highlighter.SeeThroughOn();
			else
				highlighter.SeeThroughOff();
		}

		// Once fully faded out, the method returns before the reinit check, so dissolvablesChanged
		// stays pending until the outline is used again.
		if (!outerHighlight && outerHighlightLerp == 0)
		{
			//already not colored
			return;
		}

		if (dissolvablesChanged)
		{
			highlighter.ReinitMaterials();
		}
		dissolvablesChanged = false;

		if (outerHighlight)
		{
			// Unscaled time keeps the outline fading while timeScale is 0 or reduced.
			outerHighlightLerp += Time.unscaledDeltaTime * (1 / outerHightlightLerpDuration);
		}
		else
		{
			outerHighlightLerp -= Time.unscaledDeltaTime * (1 / outerHightlightLerpDuration);
		}
		outerHighlightLerp = Mathf.Clamp01(outerHighlightLerp);

		Color override_HighlightColor =  outerHighlightColor;
		override_HighlightColor.a = 0;
		Color final_HighlightColor = Color.Lerp(override_HighlightColor, outerHighlightColor,  outerHighlightLerp);

		// At exactly 0 the highlighter is switched off rather than drawn with a transparent color.
		if (outerHighlightLerp > 0)
		{
			highlighter.On(final_HighlightColor);
		}
		else
		{
			highlighter.Off();
		}
	}

	public void SetManualInnerHighlight(bool value)
	{
		manualInnerHighlight = value;
	}

	/// <summary>
	/// Writes the lerp and applies it now; the flag follows the direction of the change, so from
	/// 0.3 a value of 0.6 sets it true, and automatic easing (if on) carries on toward 1.
	/// </summary>
	public void SetInnerHighlight(float value)
	{
		if(value > innerHighlightLerp)
		{
			SetInnerHighlight(true);
		}
		else
		{
			SetInnerHighlight(false);
		}
		innerHighlightLerp = value;
		ApplyInnerHighlight(innerHighlightLerp);
	}

	public void SetInnerHighlight(float value, Color color)
	{
		if(value > innerHighlightLerp)
		{
			SetInnerHighlight(true);
		}
		else
		{
			SetInnerHighlight(false);
		}
		innerHighlightLerp = value;

		innerHighlightColor = color;
		ApplyInnerHighlight(innerHighlightLerp);
	}

	/// <summary>
	/// Sets only the target; Update eases toward it when manual mode is off, and only in Simple
	/// setup.
	/// </summary>
	public void SetInnerHighlight(bool value)
	{
		innerHighlight = value;
	}

	/// <summary>
	/// The color is stored but not written; it reaches the materials on the next
	/// ApplyInnerHighlight.
	/// </summary>
	public void SetInnerHighlight(bool value, Color color)
	{
		innerHighlight = value;

		innerHighlightColor = color;
	}

	public void SetInnerHighlightColor(Color color)
	{
		innerHighlightColor = color;
		ApplyInnerHighlight(innerHighlightLerp);
	}

	/// <summary>
	/// Flash: full hit color at once, then with the flag false Update fades it out over
	/// innerHightlightLerpDuration in Simple, non-manual setup.
	/// </summary>
	public void DoHit()
	{
		innerHighlightLerp = 1;
		innerHighlight = false;
		innerHighlightColor = hitColor;
		ApplyInnerHighlight(innerHighlightLerp);
	}

	/// <summary>
	/// Same flash as DoHit, in parryColor.
	/// </summary>
	public void DoParry()
	{
		innerHighlightLerp = 1;
		innerHighlight = false;
		innerHighlightColor = parryColor;
		ApplyInnerHighlight(innerHighlightLerp);
	}

	void UpdateInnerHighlight()
	{
		// The early returns stop materials being rewritten every frame once the lerp rests at its
		// target.
		if (innerHighlight && innerHighlightLerp == 1)
		{
			//already colored
			return;
		}

		if (!innerHighlight && innerHighlightLerp == 0)
		{
			//already not colored
			return;
		}

		if (innerHighlight)
		{
			innerHighlightLerp += Time.deltaTime * (1 / innerHightlightLerpDuration);
		}
		else
		{
			innerHighlightLerp -= Time.deltaTime * (1 / innerHightlightLerpDuration);
		}
		innerHighlightLerp = Mathf.Clamp01(innerHighlightLerp);

		ApplyInnerHighlight(innerHighlightLerp);
	}

	void ApplyInnerHighlight(float lerpValue)
	{
		Color override_HighlightColor = innerHighlightColor;
		override_HighlightColor.a = 0;
		Color final_HighlightColor = Color.Lerp(override_HighlightColor, innerHighlightColor, lerpValue);

		for (int i = 0; i < affectedByInnerHighlight.Length; i++)
		{
			Renderer affected_r = affectedByInnerHighlight[i];

			// The slot listed for this renderer in the exclusion list keeps its color; every other
			// slot is written.
			int excludedMaterial = -1;
			for(int e=0; e < materialExclusionInnerHighlight.Length; e++)
			{
				if(affected_r == materialExclusionInnerHighlight[e].renderer)
				{
					excludedMaterial = e;
				}
			}

			for (int j = 0; j < affected_r.materials.Length; j++)
			{
				if(excludedMaterial < 0)
				{
					affected_r.materials[j].SetColor("_InnerHighlightColor", final_HighlightColor);
				}
				else
				{
					if(materialExclusionInnerHighlight[excludedMaterial].materialID != j)
					{
						affected_r.materials[j].SetColor("_InnerHighlightColor", final_HighlightColor);
					}
				}
			}
		}
	}

	void UpdateInvincible()
	{
		if (invincible && invincibleLerp == 1)
		{
			//already colored
			return;
		}

		if (!invincible && invincibleLerp == 0)
		{
			//already not colored
			return;
		}

		if (invincible)
		{
			invincibleLerp += Time.deltaTime * (1 / invincibleLerpDuration);
		}
		else
		{
			invincibleLerp -= Time.deltaTime * (1 / invincibleLerpDuration);
		}
		invincibleLerp = Mathf.Clamp01(invincibleLerp);

		ApplyInvincible(invincibleLerp);
	}

	void ApplyInvincible(float lerpValue)
	{
		for (int i = 0; i < affectedByInvincible.Length; i++)
		{
			Renderer affected_r = affectedByInvincible[i];
			// Null entries are skipped in this list.
			if (affected_r == null)
				continue;

			int excludedMaterial = -1;
			for(int e=0; e < materialExclusionInvincible.Length; e++)
			{
				if(affected_r == materialExclusionInvincible[e].renderer)
				{
					excludedMaterial = e;
				}
			}

			for (int j = 0; j < affected_r.materials.Length; j++)
			{
				if(excludedMaterial < 0)
				{
					affected_r.materials[j].SetFloat("_ScanLinesIntensity", lerpValue);
					affected_r.materials[j].SetFloat("_InvincibilityIntensity", lerpValue);
				}
				else
				{
					if(materialExclusionInvincible[excludedMaterial].materialID != j)
					{
						affected_r.materials[j].SetFloat("_ScanLinesIntensity", lerpValue);
						affected_r.materials[j].SetFloat("_InvincibilityIntensity", lerpValue);
					}
				}
			}
		}
	}

	//First order dissolving
	public void SetManualDissolve(bool value)
	{
		// When true, Update stops easing dissolvables, so values pushed with
		// SetGlobalDissolve(float) or SetDissolve(name, float) hold.
		manualDissolve = value;
	}

	public void SetGlobalDissolve(float value)
	{
		for (int i = 0; i < dissolvables.Length; i++)
		{
			SetDissolvableManually(i, value);
		}
	}

	public void SetDissolve(string name, float value)
	{
		// If several dissolvables share the name, the last one is used; unknown names change
		// nothing.
		int id = -1;
		for (int i = 0; i < dissolvables.Length; i++)
		{
			if (dissolvables[i].name == name)
			{
				id = i;
			}
		}

		if (id > -1)
			SetDissolvableManually(id, value);
	}

	void SetDissolvableManually(int i, float value)
	{
		// The flag follows the direction of the change, so once manual mode is off, easing
		// continues that way.
		if (value > dissolvables[i].dissolveLerp)
		{
			dissolvables[i].SetDissolve(true);
		}
		else
		{
			dissolvables[i].SetDissolve(false);
		}   
		dissolvables[i].dissolveLerp = value;

		if (dissolvables[i].useCustomMaterialProperty)
		{
			// E.g. customMin 0, customMax 10 and dissolveLerp 0.3 write 3 to the custom property.
			float property = Mathf.Lerp(dissolvables[i].customMin, dissolvables[i].customMax, dissolvables[i].dissolveLerp);
			dissolvables[i].renderer.materials[dissolvables[i].materialID].SetFloat(dissolvables[i].customMaterialProperty, property);
			dissolvablesChanged = true;
		}
		else
		{
			// On this path a slot index past the renderer's material count is skipped.
			if(dissolvables[i].materialID < dissolvables[i].renderer.materials.Length)
			{
				dissolvables[i].renderer.materials[dissolvables[i].materialID].SetFloat("_Cutoff", dissolvables[i].dissolveLerp);
			}
			dissolvablesChanged = true;
		}
	}

	//Second order dissolving
	public void SetGlobalDissolve(bool value)
	{
		// Sets only the flags; Update eases each part unless manual dissolve is on.
		for (int i = 0; i < dissolvables.Length; i++)
		{
			dissolvables[i].SetDissolve(value);
		}
	}

	public void SetDissolve(string name, bool value)
	{
		int id = -1;
		for (int i = 0; i < dissolvables.Length; i++)
		{
			if (dissolvables[i].name == name)
			{
				id = i;
			}
		}

		if (id > -1)
			dissolvables[id].SetDissolve(value);
	}

	public float GetMinDissolve()
	{
		// Starting at 1 makes an empty list return 1; GetMaxDissolve likewise returns 0 for an
		// empty list.
		float value = 1;

		for (int i = 0; i < dissolvables.Length; i++)
		{
			Dissolvable dissolvable = dissolvables[i];
			if (dissolvable.dissolveLerp < value)
			{
				value = dissolvable.dissolveLerp;
			}
		}

		return value;
	}

	public float GetMaxDissolve()
	{
		float value = 0;

		for (int i = 0; i < dissolvables.Length; i++)
		{
			Dissolvable dissolvable = dissolvables[i];
			if (dissolvable.dissolveLerp > value)
			{
				value = dissolvable.dissolveLerp;
			}
		}

		return value;
	}

	void UpdateDissolvables()
	{
		for (int i = 0; i < dissolvables.Length; i++)
		{
			UpdateDissolvable(i);
		}
	}

	void UpdateDissolvable(int i)
	{
		if (dissolvables[i].dissolve && dissolvables[i].dissolveLerp == 1)
		{
			//already dissolved
			return;
		}

		if (!dissolvables[i].dissolve && dissolvables[i].dissolveLerp == 0)
		{
			//already not dissolved
			return;
		}

		// When time is stopped the dissolve neither advances nor rewrites materials, even with a
		// zero duration.
		if(Time.deltaTime == 0) {
			return;
		}

		if (dissolvables[i].dissolve)
		{
			if (dissolvables[i].dissolveLerpDuration > 0)
				dissolvables[i].dissolveLerp += Time.deltaTime * (1 / dissolvables[i].dissolveLerpDuration);
			else
				dissolvables[i].dissolveLerp = dissolvables[i].dissolveMax;
		}
		else
		{
			if (dissolvables[i].dissolveLerpDuration > 0)
				dissolvables[i].dissolveLerp -= Time.deltaTime * (1 / dissolvables[i].dissolveLerpDuration);
			else
				dissolvables[i].dissolveLerp = dissolvables[i].dissolveMin;
		}

		// Keeps the value inside the part's own range; dissolveMax 0.8 halts an easing-in part at
		// 0.8.
		dissolvables[i].dissolveLerp = Mathf.Clamp(dissolvables[i].dissolveLerp, dissolvables[i].dissolveMin, dissolvables[i].dissolveMax);

		if (dissolvables[i].useCustomMaterialProperty)
		{
			float property = Mathf.Lerp(dissolvables[i].customMin, dissolvables[i].customMax, dissolvables[i].dissolveLerp);
			dissolvables[i].renderer.materials[dissolvables[i].materialID].SetFloat(dissolvables[i].customMaterialProperty, property);
			dissolvablesChanged = true;
		}
		else
		{
			dissolvables[i].renderer.materials[dissolvables[i].materialID].SetFloat("_Cutoff", dissolvables[i].dissolveLerp);
			dissolvablesChanged = true;
		}
	}

	void OnOutlineRequest(GameObject gameObject, bool outline)
	{
		// IsChildOf is also true for the object itself, so a request for this object or any
		// ancestor sets the outline.
		if(transform.IsChildOf(gameObject.transform))
		{
			outerHighlight = outline;
		}
	}

	private Coroutine skinExplodeRoutine;

	/// <summary>
	/// Plays a one-shot burst over _duration seconds: _gradient colors and _curve pushes the skin
	/// of every inner highlight renderer, then both are reset.
	/// </summary>
	public void SkinExplode(Gradient _gradient, AnimationCurve _curve, float _duration)
	{
		// Stops any burst already running so two never write the same properties.
		if (skinExplodeRoutine != null)
			StopCoroutine(skinExplodeRoutine);
		skinExplodeRoutine = StartCoroutine(SkinExplode_CR(_gradient, _curve, _duration));
	}

	/// <summary>
	/// Sets every material of the inner highlight renderers to no burst color and no push.
	/// </summary>
	void InitSkinExplode()
	{
		for (int i = 0; i < affectedByInnerHighlight.Length; i++)
		{
			Renderer affected_r = affectedByInnerHighlight[i];

			for (int j = 0; j < affected_r.materials.Length; j++)
			{
				affected_r.materials[j].SetColor("_HitSkinColor", Color.clear);
				affected_r.materials[j].SetFloat("_HitSkinPush", 0);
			}
		}
	}

	IEnumerator SkinExplode_CR(Gradient _gradient, AnimationCurve _curve, float _duration)
	{
		InitSkinExplode();
		float timer = 0;
		while (true)
		{
			// Normalized 0 to 1; _duration 0.5 at 50 fps adds 0.04 per frame.
			timer += Time.deltaTime * (1 / _duration);

			for (int i = 0; i < affectedByInnerHighlight.Length; i++)
			{
				Renderer affected_r = affectedByInnerHighlight[i];

				for (int j = 0; j < affected_r.materials.Length; j++)
				{
					affected_r.materials[j].SetColor("_HitSkinColor", _gradient.Evaluate(timer));
					affected_r.materials[j].SetFloat("_HitSkinPush", _curve.Evaluate(timer));
				}
			}

			// The frame that pushes timer past 1 still writes its values, then the reset clears
			// them in that same frame.
			if (timer > 1)
			{
				InitSkinExplode();
				yield break;
			}

			yield return null;
		}
	}
}
