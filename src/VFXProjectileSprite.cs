/*
 * Sprite projectile effect driven by animator triggers. Each state change clears the known
 * triggers, fires the one for the new state and reads stateDuration from layer 0's current state,
 * then forwards the state to an optional VFXProjectileSpriteMPB. The Normal trigger depends on the
 * type parent computed in Awake. When the animator enters a clip whose name contains None, the
 * effect either returns from Damage to Normal or settles in None.
 */
using UnityEngine;

public class VFXProjectileSprite : VFXProjectile
{
    public VFXProjectileSpriteMPB vfxProjectileMpb;
    private VFXProjectileSpriteScaler vfxProjSpriteScaler;
    private TypeParent typeParent;

    private void Awake()
    {
        // This is cached once, so later changes to identifiers.type do not change which Normal
        // trigger fires.
        typeParent = identifiers.GetTypeParent();
    }

    public override void Reset()
    {
        base.Reset();
        SetState(State.Normal);
    }

    void ResetAnimatorTriggers()
    {
        // Clearing leftover triggers stops one queued by an earlier state from firing after the
        // new one.
        animator.ResetTrigger("None");
        animator.ResetTrigger("Bullet");
        animator.ResetTrigger("Cluster");
        animator.ResetTrigger("Heal");
        animator.ResetTrigger("Damage");
        animator.ResetTrigger("Destroy");
        animator.ResetTrigger("Impact");
        animator.ResetTrigger("Fade");
    }

    public override void SetState(State newState)
    {
        base.SetState(newState);

        if (!animator)
            return;

        // Entering None stops here, so no trigger fires, stateDuration keeps its previous value
        // and the MPB is not told.
        if (state == State.None)
            return;

        ResetAnimatorTriggers();
        switch (state)
        {
            case State.None:
                TriggerNone();
                break;

            case State.Normal:
                TriggerNormal();
                break;

            case State.Fade:
                TriggerFade();
                break;

            case State.Impact:
                TriggerImpact();
                break;

            case State.Damage:
                TriggerDamage();
                break;

            case State.Destroy:
                TriggerDestroy();
                break;

            case State.Transform:
                TriggerTransform();
                break;

            default:
                TriggerNone();
                break;
        }

        // This is the length in seconds of whatever state layer 0 is in at the moment of the call.
        stateDuration = animator.GetCurrentAnimatorStateInfo(0).length;

        if (vfxProjectileMpb != null)
        {
            vfxProjectileMpb.SetState(state);
        }
    }

    private void TriggerNone()
    {
        animator.SetTrigger("None");
    }

    private void TriggerFade()
    {
        animator.SetTrigger("Fade");
    }
    private void TriggerImpact()
    {
        animator.SetTrigger("Impact");
    }
    private void TriggerDamage()
    {
        animator.SetTrigger("Damage");
    }
    private void TriggerDestroy()
    {
        animator.SetTrigger("Destroy");
    }

    private void TriggerNormal()
    {
        if (typeParent == TypeParent.Cluster)
        {
            animator.SetTrigger("Cluster");
        }
        else if (typeParent == TypeParent.Shield)
        {
            animator.SetTrigger("Shield");
        }
        else
        {
            animator.SetTrigger("Bullet");
        }
    }
    private void TriggerTransform()
    {
        // Only HealBullet contains Heal, so Transform fires a trigger for that type alone; other
        // types end with all listed triggers reset and none set.
        if (identifiers.type.ToString().Contains("Heal"))
        {
            animator.SetTrigger("Heal");
        }
    }

    /// <summary>
    /// VFXProjectileSMB calls this with the entered clip name. A clip containing None ends a Damage
    /// flash by returning to Normal, and in any other state it sets None, which fires no trigger.
    /// </summary>
    public override void OnAnimatorStateEnter(string anim)
    {
        if (anim.Contains("None"))
        {
            if (state == State.Damage)
            {
                SetState(State.Normal);
            }
            else
            {
                SetState(State.None);
            }
        }
    }

    /// <summary>
    /// This applies the same rule as OnAnimatorStateEnter, without the clip-name check.
    /// </summary>
    public override void OnAnimatorStateEnterNone()
    {
        if (state == State.Damage)
        {
            SetState(State.Normal);
        }
        else { SetState(State.None); }
    }

    /// <summary>
    /// This empty override makes the custom-time preview do nothing for sprites.
    /// </summary>
    public override void Simulate(float customTime)
    { }
}
