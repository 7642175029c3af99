/*
 * Draws a spinning circular indicator whose size follows radius, using either a quad or a
 * projector. Start records the quad's initial scale and picks the render mode from the boss's
 * guardian settings. When needed, it loads a projector prefab chosen by this object's name and may
 * tint a floor reticle from level data. Update then applies radius changes and rotation to
 * whichever one is used.
 */
using System;
using UnityEngine;

public class MeleeIndicator : MonoBehaviour
{
	private void InitRenderMode()
	{
		this.quadUnit = this.quad.transform.localScale;
		this.GetTweakablesSettings();
		if (this.isFloorReticle)
		{
			this.InitFloorReticleColor();
		}
	}

	private void InitFloorReticleColor()
	{
		LevelsData levels = UnitySingleton<GlobalGameManager>.Instance._levels;
		// Level IDs are compared with the boss's pawnName in upper case; the last matching level
		// wins.
		string name = UnitySingleton<PawnManager>.Instance.GetSceneBossPawn().pawnName.ToUpper();
		int levelIndex = -1;
		for (int i = 0; i < levels._levels.Length; i++)
		{
			if (levels._levels[i].ID == name)
			{
				levelIndex = i;
			}
		}
		if (levelIndex < 0)
		{
			return;
		}
		LevelDescription levelDescription = levels._levels[levelIndex];
		if (levelDescription.useCustomFloorReticleColor)
		{
			this.quad.GetComponent<Renderer>().material.color = levelDescription.customFloorReticleColor;
		}
	}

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
		// Without a matching guardian entry, the mode falls back to Projectors.
		DodgeIndicator.RenderMode renderMode = DodgeIndicator.RenderMode.Projectors;
		if (guardianIndex > -1)
		{
			renderMode = Tweakables.instance.vfxSettings.worldUiSettings.guardians[guardianIndex].renderMode;
		}
		if (renderMode == DodgeIndicator.RenderMode.Quads)
		{
			// In quad mode guardianIndex is above -1, since only a matching entry can give Quads.
			this.quad.transform.localPosition = Vector3.forward * Tweakables.instance.vfxSettings.worldUiSettings.guardians[guardianIndex].quadsOffsetFromGround;
		}
		else
		{
			GameObject projectorObject = null;
			switch (base.gameObject.name)
			{
			case "CloseCombatTriggerIndicator":
				projectorObject = (UnityEngine.Object.Instantiate(Resources.Load("Projectors/CloseCombatTriggerProjector", typeof(GameObject))) as GameObject);
				break;
			case "MeleeIndicator":
				projectorObject = (UnityEngine.Object.Instantiate(Resources.Load("Projectors/MeleeIndicatorProjector", typeof(GameObject))) as GameObject);
				break;
			}
			if (projectorObject != null)
			{
				// Turning 90 degrees about x points the projector's forward axis straight down
				// from half a unit above.
				projectorObject.transform.parent = base.transform;
				projectorObject.transform.localPosition = Vector3.up * 0.5f;
				projectorObject.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
				this.projector = projectorObject.GetComponent<Projector>();
			}
		}
		// A projector, whether created here or set in the inspector, hides the quad, and Update
		// then uses only the projector.
		if (this.projector)
		{
			this.quad.SetActive(false);
		}
	}

	private void Start()
	{
		this.InitRenderMode();
	}

	private void Update()
	{
		if (this.projector)
		{
			this.UpdateProjector();
		}
		else
		{
			this.UpdateQuad();
		}
	}

	private void UpdateProjector()
	{
		// oldRadius starts as NaN, which never equals any radius, so the first frame always
		// applies it; the projector size is half the radius, so 4 gives 2.
		if (this.oldRadius != this.radius)
		{
			this.projector.orthographicSize = this.radius * 0.5f;
			this.oldRadius = this.radius;
		}
		this.projector.transform.Rotate(Vector3.forward, Time.deltaTime * this.projectorRotationSpeed);
	}

	private void UpdateQuad()
	{
		if (this.oldRadius != this.radius)
		{
			// The quad scale is its starting scale times radius.
			this.quad.transform.localScale = this.quadUnit * this.radius;
			this.oldRadius = this.radius;
		}
		this.quad.transform.Rotate(Vector3.forward, Time.deltaTime * this.projectorRotationSpeed);
	}

	public float radius = 4f;

	private float oldRadius = float.NaN;

	public GameObject quad;

	private Vector3 quadUnit;

	public Projector projector;

	public float projectorRotationSpeed = 50f;

	public bool isFloorReticle;
}
