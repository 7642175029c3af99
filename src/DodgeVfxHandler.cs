/*
 * Plays a dodge effect in the arena. While a dodge is active, it records the character root's
 * position and facing each frame, and a detached ghost fades in, replays those poses one per frame
 * and fades out after the dodge ends. Activate sets the flags that LateUpdate runs on, and it also
 * starts and stops the dodge lines and weapon trails. Outside the arena, Awake deactivates both
 * the ghost and this component's own object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DodgeVfxHandler : MonoBehaviour
{
	/// <summary>
	/// The material instance and the pose lists must exist before Activate or LateUpdate use them,
	/// and SetVisible(false) starts every renderer on the layer named by layerInvisible.
	/// </summary>
	private void Awake()
	{
		if (Helper.GetGameState(base.gameObject) == GameState.Arena)
		{
			if (!this.mcDodgeGO.activeSelf)
			{
				this.mcDodgeGO.SetActive(true);
			}
		}
		else
		{
			if (this.mcDodgeGO.activeSelf)
			{
				this.mcDodgeGO.SetActive(false);
			}
			base.gameObject.SetActive(false);
			return;
		}
		this.UseDodgeMatInstance();
		this.simpleVfx.SetActive(false);
		if (this.mcRoot == null)
		{
			this.mcRoot = base.GetComponentInParent<Pawn>().transform;
		}
		this.mcPositions = new List<Vector3>();
		this.mcDirs = new List<Vector3>();
		this.PopulateVisibilityGameObject();
		this.SetVisible(false);
	}

	/// <summary>
	/// Collects the objects once, including inactive children, so SetVisible can switch their
	/// layer.
	/// </summary>
	private void PopulateVisibilityGameObject()
	{
		if (this.visibilityGameObjects != null)
		{
			return;
		}
		this.visibilityGameObjects = new List<GameObject>();
		Renderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer renderer in componentsInChildren)
		{
			this.visibilityGameObjects.Add(renderer.gameObject);
		}
	}

	/// <summary>
	/// Hides or shows by moving every collected object to the default or the invisible layer rather
	/// than deactivating it.
	/// </summary>
	private void SetVisible(bool visible)
	{
		if (this.visibilityGameObjects == null)
		{
			this.PopulateVisibilityGameObject();
		}
		int layer = 0;
		if (visible)
		{
			layer = LayerMask.NameToLayer(NORRELIAStrings.layerDefault);
		}
		else
		{
			layer = LayerMask.NameToLayer(NORRELIAStrings.layerInvisible);
		}
		for (int j = 0; j < this.visibilityGameObjects.Count; j++)
		{
			this.visibilityGameObjects[j].layer = layer;
		}
	}

	/// <summary>
	/// All ghost renderers share one material copy, so a single _Color or _Glow write fades them
	/// together; the starting _Color is kept so Activate can restore it.
	/// </summary>
	private void UseDodgeMatInstance()
	{
		this.tempDodgeMat = new Material(this.mcDodgeMat);
		this.tempDodgeMat.CopyPropertiesFromMaterial(this.mcDodgeMat);
		this.tempDodgeMat.name = "DodgeMatInstance";
		this.dodgeMatColor = this.tempDodgeMat.GetColor("_Color");
		// The ghost is briefly activated so GetComponentsInChildren finds its renderers, then
		// returned to its previous active state.
		bool ghostWasActive = this.mcDodgeGO.activeSelf;
		this.mcDodgeGO.SetActive(true);
		Renderer[] componentsInChildren = this.mcDodgeGO.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in componentsInChildren)
		{
			renderer.material = this.tempDodgeMat;
		}
		this.mcDodgeGO.SetActive(ghostWasActive);
	}

	private void LateUpdate()
	{
		if (this.tracking)
		{
			this.mcPositions.Add(this.mcRoot.position);
			this.mcDirs.Add(this.mcRoot.forward);
		}
		// Fade-in raises _Glow from 0 to 1 in about a sixth of a second, since timer gains six
		// times deltaTime; only then does the ghost start following.
		if (this.fadeIn)
		{
			this.timer += Time.deltaTime * 6f;
			this.tempDodgeMat.SetFloat("_Glow", Mathf.Lerp(0f, 1f, this.timer));
			if (this.timer > 1f)
			{
				this.timer = 0f;
				this.fadeIn = false;
				this.following = true;
			}
		}
		else
		{
			// The ghost replays poses recorded since Activate, one per frame. While tracking, it
			// trails the root by about the frames the fade-in took; after tracking stops, it moves
			// on toward the last pose.
			if (this.following && this.frameCount < this.mcDirs.Count)
			{
				this.mcDodgeGO.transform.position = this.mcPositions[this.frameCount];
				this.mcDodgeGO.transform.forward = this.mcDirs[this.frameCount];
				this.frameCount++;
			}
			// Fade-out runs only once fade-in has ended and takes about a quarter of a second;
			// when done, it hides the objects and clears the recorded poses.
			if (this.fadeOut)
			{
				this.timer += Time.deltaTime * 4f;
				this.tempDodgeMat.SetColor("_Color", Color.Lerp(this.dodgeMatColor, Color.clear, this.timer));
				this.tempDodgeMat.SetFloat("_Glow", Mathf.Lerp(1f, 0f, this.timer));
				if (this.timer > 1f)
				{
					this.SetVisible(false);
					this.timer = 0f;
					this.frameCount = 0;
					this.fadeOut = false;
					this.following = false;
					this.mcPositions.Clear();
					this.mcDirs.Clear();
				}
			}
		}
	}

	public void Activate(bool active)
	{
		if (active)
		{
			foreach (Dodgeline dodgeline in this.dodgeLines)
			{
				dodgeline.StartLine();
			}
			this.simpleVfx.SetActive(false);
			this.simpleVfx.SetActive(true);
			this.fadeOut = false;
			this.following = false;
			this.timer = 0f;
			this.frameCount = 0;
			this.mcPositions.Clear();
			this.mcDirs.Clear();
			this.tracking = true;
			this.fadeIn = true;
			this.tempDodgeMat.SetColor("_Color", this.dodgeMatColor);
			this.tempDodgeMat.SetFloat("_Glow", 1f);
			this.SetVisible(true);
			if (this.dodgeTrail1)
			{
				this.dodgeTrail1.Emit = true;
			}
			if (this.dodgeTrail2)
			{
				this.dodgeTrail2.Emit = true;
			}
			// The ghost starts at the root and is unparented, so the replay places it in world
			// space.
			this.mcDodgeGO.transform.position = this.mcRoot.position;
			this.mcDodgeGO.transform.parent = null;
		}
		else
		{
			foreach (Dodgeline dodgeline2 in this.dodgeLines)
			{
				dodgeline2.StopLine();
			}
			this.tracking = false;
			this.fadeOut = true;
			if (this.dodgeTrail1)
			{
				this.dodgeTrail1.Emit = false;
			}
			if (this.dodgeTrail2)
			{
				this.dodgeTrail2.Emit = false;
			}
		}
	}

	public void StartDodgeCharge()
	{
	}

	public void StartFullDodgeCharge()
	{
	}

	public Transform mcRoot;

	private Vector3 ghostVelocity;

	private bool tracking;

	private bool following;

	private bool fadeIn;

	private bool fadeOut;

	private float timer;

	public GameObject mcDodgeGO;

	public Material mcDodgeMat;

	private Material tempDodgeMat;

	private Color dodgeMatColor;

	public MeleeWeaponTrail dodgeTrail1;

	public MeleeWeaponTrail dodgeTrail2;

	public Dodgeline[] dodgeLines;

	public GameObject simpleVfx;

	private List<Vector3> mcPositions;

	private List<Vector3> mcDirs;

	private int frameCount;

	private List<GameObject> visibilityGameObjects;
}
