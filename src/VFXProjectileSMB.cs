/*
 * Animator state behaviour that, on entering any state, passes the name of the first clip playing
 * on layer 0 to the VFXProjectile on the animator's object or a parent. The lookup is cached once
 * it succeeds, and an empty clip list sends nothing.
 */
using UnityEngine;

public class VFXProjectileSMB : StateMachineBehaviour {

	private VFXProjectile vfxProjectile;

	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!GotVFXProjectile (animator))
			return;

		AnimatorClipInfo[] animationClip;
		animationClip = animator.GetCurrentAnimatorClipInfo(0);
		if (animationClip.Length <= 0)
			return;

		vfxProjectile.OnAnimatorStateEnter (animationClip [0].clip.name);
	}

	private bool GotVFXProjectile (Animator animator)
	{
		if (vfxProjectile == null)
		{
            vfxProjectile = animator.GetComponentInParent<VFXProjectile>();
		}

		return vfxProjectile != null;
	}

}
