/*
 * Weakened state in which the pawn is not invincible and cannot defend, and any non-sword hit
 * becomes a ParrySuccess event with no damage.
 */
using UnityEngine;

public class WeakPawnState : PawnState
{
    public WeakPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    public override bool IsPlayingWeakenedAnimation()
    {
        return true;
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return false;
    }

    public override bool IsInvicible()
    {
        return false;
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        // Sword hits go through normal damage resolution. The non-sword branch returns no damage
        // without marking the hit ignored.
        if (hitResolution.hitProperties.type != HitProperties.EHitType.Sword)
        {
            GameEventManager.ParrySuccess(pawn.gameObject, hitResolution);
            return EDamage.None;
        }
        else
        {
            return base.ProcessDamageResolution(ref hitResolution);
        }
    }
}
