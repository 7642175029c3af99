/*
 * Drives a ground indicator of three concentric circles (grey, blue, red) and a dodge shape, drawn
 * either by quads or by projectors. Awake finds the child parts by fixed path. Start picks the
 * render mode, possibly from the boss's tweakable settings, and activates only that set of
 * objects. Callers then position the indicator and step it through phases 0 to 4 with SetPhase.
 * Every circle helper branches on renderMode.
 */
using System;
using UnityEngine;

public class DodgeIndicator : MonoBehaviour
{
	public float phase
	{
		get;
		private set;
	}

	public float circleRadius
	{
		get;
		private set;
	}

	/// <summary>
	/// Chooses quadDodge in Quads mode and projDodge otherwise on every read, caching the result in
	/// _dodgeShape.
	/// </summary>
	public GameObject DodgeShape
	{
		get
		{
			this._dodgeShape = ((this.renderMode != DodgeIndicator.RenderMode.Projectors) ? this.quadDodge.gameObject : this.projDodge.gameObject);
			return this._dodgeShape;
		}
		private set
		{
			this._dodgeShape = value;
		}
	}

	private void Awake()
	{
		this.Init();
	}

	/// <summary>
	/// Phase is seeded with 0.1 because SetPhase ignores an unchanged value; from the default 0,
	/// SetPhase(0) would never run UpdatePhase.
	/// </summary>
	private void Start()
	{
		this.InitRenderMode();
		this.phase = 0.1f;
		this.SetPhase(0f);
	}

	private void Init()
	{
		this.quadCircles = base.transform.Find("Quads/QuadCircles");
		this.quadCircleGrey = this.quadCircles.Find("CircleGrey").GetComponent<Renderer>();
		this.quadCircleRed = this.quadCircles.Find("CircleRed").GetComponent<Renderer>();
		this.quadCircleBlue = this.quadCircles.Find("CircleBlue").GetComponent<Renderer>();
		this.quadDodge = base.transform.Find("Quads/QuadDodge").GetComponent<Renderer>();
		this.projCircleGrey = base.transform.Find("Projectors/CircleGrey").GetComponent<Projector>();
		this.projCircleRed = base.transform.Find("Projectors/CircleRed").GetComponent<Projector>();
		this.projCircleBlue = base.transform.Find("Projectors/CircleBlue").GetComponent<Projector>();
		this.projDodge = base.transform.Find("Projectors/ProjDodge").GetComponent<Projector>();
	}

	/// <summary>
	/// After GetTweakablesSettings may have replaced renderMode, only the quad set or the projector
	/// set is left active. Every projector still gets its own material copy, and the chosen dodge
	/// shape starts hidden.
	/// </summary>
	private void InitRenderMode()
	{
		this.GetTweakablesSettings();
		bool useProjectors = this.renderMode == DodgeIndicator.RenderMode.Projectors;
		this.quadCircles.gameObject.SetActive(!useProjectors);
		this.quadDodge.gameObject.SetActive(!useProjectors);
		this.projCircleGrey.gameObject.SetActive(useProjectors);
		this.CreateInstanceMaterialForProjector(this.projCircleGrey);
		this.projCircleRed.gameObject.SetActive(useProjectors);
		this.CreateInstanceMaterialForProjector(this.projCircleRed);
		this.projCircleBlue.gameObject.SetActive(useProjectors);
		this.CreateInstanceMaterialForProjector(this.projCircleBlue);
		this.projDodge.gameObject.SetActive(useProjectors);
		this.CreateInstanceMaterialForProjector(this.projDodge);
		this.DodgeShape.SetActive(false);
	}

	/// <summary>
	/// Takes the first guardian entry whose pawnName contains the arena boss's name; with no boss
	/// or no match, renderMode and quadsOffsetY keep their inspector values.
	/// </summary>
	private void GetTweakablesSettings()
	{
		AIPawn bossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
		if (bossPawn == null)
		{
			return;
		}
		int guardianIndex = -1;
		for (int i = 0; i < Tweakables.instance.vfxSettings.worldUiSettings.guardians.Length; i++)
		{
			if (Tweakables.instance.vfxSettings.worldUiSettings.guardians[i].pawnName.Contains(bossPawn.name))
			{
				guardianIndex = i;
				break;
			}
		}
		if (guardianIndex < 0)
		{
			return;
		}
		this.renderMode = Tweakables.instance.vfxSettings.worldUiSettings.guardians[guardianIndex].renderMode;
		if (this.renderMode == DodgeIndicator.RenderMode.Quads)
		{
			this.quadsOffsetY = Tweakables.instance.vfxSettings.worldUiSettings.guardians[guardianIndex].quadsOffsetFromGround;
		}
	}

	/// <summary>
	/// The copy means later _Color and _AlphaClip writes change only this projector's material, not
	/// the material it was given.
	/// </summary>
	private void CreateInstanceMaterialForProjector(Projector projector)
	{
		if (projector == null || projector.material == null)
		{
			return;
		}
		Material material = new Material(projector.material);
		material.CopyPropertiesFromMaterial(projector.material);
		material.name = projector.name;
		projector.material = material;
	}

	/// <summary>
	/// Quads are raised by quadsOffsetY, so pos (2, 0, 5) with an offset of 0.1 gives (2, 0.1, 5);
	/// projectors sit exactly at pos.
	/// </summary>
	public void SetPosition(Vector3 pos)
	{
		base.transform.position = ((this.renderMode != DodgeIndicator.RenderMode.Projectors) ? (pos + Vector3.up * this.quadsOffsetY) : pos);
	}

	/// <summary>
	/// The reverse of SetPosition: projectors are raised by dodgeShapeOffsetY and quads sit at pos.
	/// </summary>
	public void SetDodgeShapePosition(Vector3 pos)
	{
		this.DodgeShape.transform.position = ((this.renderMode != DodgeIndicator.RenderMode.Projectors) ? pos : (pos + Vector3.up * this.dodgeShapeOffsetY));
	}

	public void SetPhase(float newPhase)
	{
		if (newPhase != this.phase)
		{
			this.phase = newPhase;
			this.UpdatePhase();
		}
	}

	/// <summary>
	/// Updates both sets whatever the mode: a radius of 3 gives a quad scale of (3, 3, 3) and a
	/// projector size of 3.
	/// </summary>
	public void SetCircleRadius(float newCircleRadius)
	{
		this.circleRadius = newCircleRadius;
		this.quadCircles.localScale = Vector3.one * this.circleRadius;
		this.projCircleGrey.orthographicSize = this.circleRadius;
		this.projCircleRed.orthographicSize = this.circleRadius;
		this.projCircleBlue.orthographicSize = this.circleRadius;
	}

	private Color GetClearColor(Color color)
	{
		color.a = 0f;
		return color;
	}

	private void SetCirclesActive(bool greyActive, bool blueActive, bool redActive)
	{
		switch (this.renderMode)
		{
		case DodgeIndicator.RenderMode.Projectors:
			this.projCircleGrey.gameObject.SetActive(greyActive);
			this.projCircleBlue.gameObject.SetActive(blueActive);
			this.projCircleRed.gameObject.SetActive(redActive);
			break;
		case DodgeIndicator.RenderMode.Quads:
			this.quadCircleGrey.gameObject.SetActive(greyActive);
			this.quadCircleBlue.gameObject.SetActive(blueActive);
			this.quadCircleRed.gameObject.SetActive(redActive);
			break;
		}
	}

	/// <summary>
	/// Keeps each circle's RGB from its inspector colour and replaces only the alpha through the
	/// shader's _Color property.
	/// </summary>
	private void SetCirclesAlpha(float greyAlpha, float blueAlpha, float redAlpha)
	{
		switch (this.renderMode)
		{
		case DodgeIndicator.RenderMode.Projectors:
			this.projCircleGrey.material.SetColor("_Color", new Color(this.CircleGreyColor.r, this.CircleGreyColor.g, this.CircleGreyColor.b, greyAlpha));
			this.projCircleBlue.material.SetColor("_Color", new Color(this.CircleBlueColor.r, this.CircleBlueColor.g, this.CircleBlueColor.b, blueAlpha));
			this.projCircleRed.material.SetColor("_Color", new Color(this.CircleRedColor.r, this.CircleRedColor.g, this.CircleRedColor.b, redAlpha));
			break;
		case DodgeIndicator.RenderMode.Quads:
			this.quadCircleGrey.material.SetColor("_Color", new Color(this.CircleGreyColor.r, this.CircleGreyColor.g, this.CircleGreyColor.b, greyAlpha));
			this.quadCircleBlue.material.SetColor("_Color", new Color(this.CircleBlueColor.r, this.CircleBlueColor.g, this.CircleBlueColor.b, blueAlpha));
			this.quadCircleRed.material.SetColor("_Color", new Color(this.CircleRedColor.r, this.CircleRedColor.g, this.CircleRedColor.b, redAlpha));
			break;
		}
	}

	private void SetCirclesClip(float greyClip, float blueClip, float redClip)
	{
		switch (this.renderMode)
		{
		case DodgeIndicator.RenderMode.Projectors:
			this.projCircleGrey.material.SetFloat("_AlphaClip", greyClip);
			this.projCircleBlue.material.SetFloat("_AlphaClip", blueClip);
			this.projCircleRed.material.SetFloat("_AlphaClip", redClip);
			break;
		case DodgeIndicator.RenderMode.Quads:
			this.quadCircleGrey.material.SetFloat("_AlphaClip", greyClip);
			this.quadCircleBlue.material.SetFloat("_AlphaClip", blueClip);
			this.quadCircleRed.material.SetFloat("_AlphaClip", redClip);
			break;
		}
	}

	/// <summary>
	/// Maps phase onto unit-wide bands: up to 1, grey fades in with alpha equal to phase; from 1 to
	/// 2, grey hands over to blue; from 2 to 3, blue hands over to red; from 3 to 4, red fades out.
	/// Above 4 nothing changes.
	/// </summary>
	public void UpdatePhase()
	{
		if (this.phase == 0f)
		{
			this.SetCirclesActive(false, false, false);
			this.SetCirclesAlpha(0f, 0f, 0f);
		}
		if (this.phase <= 1f)
		{
			this.SetCirclesActive(true, false, false);
			this.SetCirclesAlpha(this.phase, 0f, 0f);
			this.SetCirclesClip(0f, 0f, 0f);
		}
		else if (this.phase > 1f && this.phase <= 2f)
		{
			this.SetCirclesActive(true, true, false);
			this.SetCirclesAlpha(1f, 1f, 0f);
			// With t = phase - 1, grey's clip rises and blue's falls; at phase 1.25, grey clips at
			// 0.25 and blue at 0.75.
			this.SetCirclesClip(Mathf.Lerp(0f, 1f, this.phase - 1f), Mathf.Lerp(1f, 0f, this.phase - 1f), 0f);
		}
		else if (this.phase > 2f && this.phase <= 3f)
		{
			this.SetCirclesActive(false, true, true);
			this.SetCirclesAlpha(1f, 1f, 1f);
			this.SetCirclesClip(0f, Mathf.Lerp(0f, 1f, this.phase - 2f), Mathf.Lerp(1f, 0f, this.phase - 2f));
		}
		else if (this.phase > 3f && this.phase <= 4f)
		{
			this.SetCirclesActive(false, false, true);
			// Only red's alpha changes here, from 1 at phase 3 to 0 at phase 4; the clip values
			// stay as the previous band left them.
			this.SetCirclesAlpha(1f, 1f, Mathf.Lerp(1f, 0f, this.phase - 3f));
		}
	}

	/// <summary>
	/// Inspector default, which GetTweakablesSettings may replace before InitRenderMode activates
	/// the objects.
	/// </summary>
	public DodgeIndicator.RenderMode renderMode;

	public Color CircleGreyColor;

	public Color CircleRedColor;

	public Color CircleBlueColor;

	public Color DodgeShapeColor;

	private Transform quadCircles;

	private Renderer quadCircleGrey;

	private Renderer quadCircleRed;

	private Renderer quadCircleBlue;

	private Renderer quadDodge;

	private Projector projCircleGrey;

	private Projector projCircleRed;

	private Projector projCircleBlue;

	private Projector projDodge;

	public float quadsOffsetY;

	public float dodgeShapeOffsetY = 1f;

	private GameObject _dodgeShape;

	/// <summary>
	/// Also read by MeleeIndicator, which defaults to Projectors.
	/// </summary>
	public enum RenderMode
	{
		Projectors,
		Quads
	}
}
