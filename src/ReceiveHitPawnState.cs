/*
 * Handles the plain hit-reaction state for players and enemies. Players raise the ReceiveHit event
 * and sound on entry and take no damage while in the state. Enemies fetch a hit-animation duration
 * from their AI controller. That duration decides whether they can defend and, when positive, is
 * turned into an animator speed in the first LateUpdate. On exit, enemies get their animator speed
 * reset to 1 and every pawn checks hit-recover mode. The AI is told it has left the hit reaction
 * unless the next state also plays a hit animation.
 */
using UnityEngine;

public class ReceiveHitPawnState : PawnState
{
    /// <summary>
    /// Target hit duration in seconds, consumed once by LateUpdate. A value of zero or below means
    /// nothing is pending.
    /// </summary>
    private float animDurationToUpdate;
    private bool enemyCanDefend = true;
    
    public ReceiveHitPawnState(int stateHash_, Pawn pawn_)
        : base (stateHash_, pawn_)
    {
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        
        if (!pawn.IsEnemy())
        {
            GameEventManager.ReceiveHit(pawn.gameObject);
            pawn.PlaySound(SoundEvent.ReceiveHit);
        }
        else
        {
            float hitAnimDuration = pawn.aiPawn.aiPawnController.GetHitAnimDuration();
            
            if (hitAnimDuration > 0f)
            {
                // We update the anim speed to match the wanted hit duration, but this needs to be done over LateUpdate
                // Because if the new state is exited before LateUpdate, we don't want the speed to be changed
                animDurationToUpdate = hitAnimDuration;
                // An enemy with a timed hit reaction cannot defend during it; with no duration it
                // may defend.
                enemyCanDefend = false;
            }
            else
            {
                enemyCanDefend = true;
            }
        }
    }
    
    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        
        pawn.pawnController.CheckForHitRecoverMode();
        
        if (pawn.IsEnemy())
        {
            pawn.animator.speed = 1f;
            
            // Going straight into another state that plays a hit animation does not count as
            // leaving the hit reaction for the AI.
            if (!nextState.IsPlayingHitAnimation())
            {
                pawn.aiPawn.aiPawnController.OnPawnOutOfReceiveHitState();
            }
        }
    }
    
    public override void LateUpdate()
    {
        if (animDurationToUpdate > 0f)
        {
            var animator = pawn.animator;
            
            // During a transition the next state's info is used, since the hit clip is the one
            // being entered.
            AnimatorStateInfo asi = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
            float currentAnimLength = asi.length * animator.speed;
            
            // Scales the speed so the clip lasts animDurationToUpdate. For example, a reported
            // length of 1.2 s at speed 1 with a 0.6 s target gives speed 2.
            pawn.animator.speed = currentAnimLength / animDurationToUpdate;
            // Reset so that the speed is applied only once per entry.
            animDurationToUpdate = -1f;
        }
    }
    
    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return enemyCanDefend;
    }
    
    public override bool ShouldMoveOnInput()
    {
        return false;
    }
    
    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    public override bool IsPlayingHitAnimation()
    {
        return true;
    }
    
    public override bool CanTriggerDeathAnimation()
    {
        return false;
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        // Enemies resolve damage through the base state, while players get EDamage.None here.
        return pawn.IsEnemy() ? base.ProcessDamageResolution(ref hitResolution) : EDamage.None;
    }
}
