/*
 * Stance handler that drives an Animator's MaskLayer weight instead of dissolving parts, and
 * disables itself under a cutscene actor handler.
 */
using UnityEngine;

public class LawIGSStanceHandler : PawnStanceHandler
{
	private Animator animator;

	private int maskLayerIndex = -1;

	protected override void Awake()
	{
		IGSActorHandler componentInParent = base.GetComponentInParent<IGSActorHandler>();
		if (componentInParent && componentInParent.isCutsceneHandler)
		{
			// Returning before base.Awake skips the event subscriptions and the Animator lookup; a
			// disabled component also gets no Start call.
			base.enabled = false;
			return;
		}
		base.Awake();
		this.animator = base.GetComponentInChildren<Animator>();
	}

	protected override void Start()
	{
		base.Start();
		this.maskLayerIndex = this.animator.GetLayerIndex("MaskLayer");
		this.animator.SetLayerWeight(this.maskLayerIndex, 1f);
	}

	protected override void HandleOnBossStanceChanged(int formerStance, int newStance)
	{
		// Only an unchanged stance, as game reset sends with (1, 1), writes the stance parameter
		// and restores the mask layer; a real change just zeroes the layer weight.
		if (formerStance == newStance)
		{
			this.animator.SetFloat(UnitySingleton<HashManager>.Instance.PStance, (float)newStance);
			this.animator.SetLayerWeight(this.maskLayerIndex, 1f);
		}
		else
		{
			this.animator.SetLayerWeight(this.maskLayerIndex, 0f);
		}
	}

	protected override void HandleOnGameReset()
	{
		this.HandleOnBossStanceChanged(1, 1);
	}
}
