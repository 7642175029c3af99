/*
 * Shared base for ground states. Input neither moves nor orients the pawn, and it counts as
 * playing a hit animation inside an automatic sequence. Enemies are invincible and unstoppable
 * while down. Damage resolution returns EDamage.None for every pawn, and for the player the hit is
 * also flagged to be ignored.
 */
using UnityEngine;

public abstract class GroundPawnState : PawnState
{
    public GroundPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        if (pawn.IsEnemy())
        {
            // Clears the AI's forceGroundFall request once the pawn has reached the ground.
            pawn.aiPawn.aiPawnController.forceGroundFall = false;
        }
    }

    public override bool ShouldMoveOnInput()
    {
        return false;
    }

    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }

    public override bool IsInvicible()
    {
        return pawn.IsEnemy();
    }

    public override bool IsUnstoppable()
    {
        return pawn.IsEnemy();
    }
    
    public override bool IsPlayingHitAnimation()
    {
        return true;
    }

    public override bool IsOnGround(bool successOnlyIfIdle = false)
    {
        // Counts as on the ground only when the caller does not require idle; GroundIdlePawnState
        // overrides this to return true either way.
        return !successOnlyIfIdle;
    }

    public override bool IsInAutomaticSequence()
    {
        return true;
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        if (pawn.IsPlayer())
        {
            hitResolution.ignore = true;
        }

        return EDamage.None;
    }
}
