/*
 * Animator state behaviour that, on entering its state, calls OnAnimatorStateEnterNone on the
 * VFXProjectile found on the animator's object or a parent. It caches that projectile after the
 * first successful lookup.
 */
using UnityEngine;

public class VFXProjectileStateNoneSMB : StateMachineBehaviour
{
    private VFXProjectile vfxProjectile;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!GotVFXProjectile(animator)) return;
        vfxProjectile.OnAnimatorStateEnterNone();
    }

    private bool GotVFXProjectile(Animator animator)
    {
        if (this.vfxProjectile == null) vfxProjectile = animator.GetComponentInParent<VFXProjectile>();
        return this.vfxProjectile != null;
    }
}
