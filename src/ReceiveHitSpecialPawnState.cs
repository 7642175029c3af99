/*
 * Implements a chain of special hit-reaction states for a player pawn. Every state in the chain
 * blocks movement and turning on input, blocks the death animation and reports that a special hit
 * is in progress. The IgnoreHit branch also marks every incoming hit ignored with no damage. The
 * start state raises the ReceiveHit event and sound. The idle state counts down the player
 * controller's receiveHitSpecialTimer, then fires the end or dead trigger depending on remaining
 * hp. The stun idle state waits two seconds in a coroutine before firing the stun end trigger.
 */
using System.Collections;
using UnityEngine;

public class ReceiveHitSpecialPawnState : PawnState
{
    public ReceiveHitSpecialPawnState(int stateHash_, Pawn pawn_)
        : base (stateHash_, pawn_)
    {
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
    
    public override bool IsPlayingHitSpecialRelatedAnimation()
    {
        return true;
    }
    
    public override bool IsReceivingHitSpecial()
    {
        return true;
    }
}
/// <summary>
/// Base of the end, dead, stun idle and stun end phases, in which hits are marked ignored and deal
/// no damage.
/// </summary>
public abstract class ReceiveHitSpecialIgnoreHitPawnState : ReceiveHitSpecialPawnState
{
    public ReceiveHitSpecialIgnoreHitPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        hitResolution.ignore = true;
        return EDamage.None;
    }
}

public class ReceiveHitSpecialStartPawnState : ReceiveHitSpecialPawnState
{
    public ReceiveHitSpecialStartPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        GameEventManager.ReceiveHit(pawn.gameObject);
        pawn.PlaySound(SoundEvent.ReceiveHit);
    }
}
public class ReceiveHitSpecialIdlePawnState : ReceiveHitSpecialPawnState
{
    public ReceiveHitSpecialIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void Update()
    {
        base.Update();

        // The countdown is a field on the player controller rather than in this state, which only
        // decrements it.
        pawn.playerPawn.playerPawnController.receiveHitSpecialTimer -= Time.deltaTime;

        if (pawn.playerPawn.playerPawnController.receiveHitSpecialTimer < 0f)
        {
            // Remaining hp decides the exit: above 0 ends the reaction, and 0 or less takes the
            // dead branch. The chosen trigger is set on every frame that the timer stays below
            // zero.
            if (pawn.damageable.hp > 0f)
            {
                pawn.pawnController.SetAnimTrigger(HashManager.Instance.TSpecialReceiveHitEnd);
            }
            else
            {
                pawn.pawnController.SetAnimTrigger(HashManager.Instance.TReceivedHitSpecialDead);
            }
        }
    }
}
public class ReceiveHitSpecialEndPawnState : ReceiveHitSpecialIgnoreHitPawnState
{
    public ReceiveHitSpecialEndPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class ReceiveHitSpecialDeadPawnState : ReceiveHitSpecialIgnoreHitPawnState
{
    public ReceiveHitSpecialDeadPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class ReceiveHitSpecialStunIdlePawnState : ReceiveHitSpecialIgnoreHitPawnState
{
    Coroutine coroutine;
    
    public ReceiveHitSpecialStunIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        
        // The handle is kept so that OnExit can stop the wait if the state is left early, which
        // keeps the stun end trigger from firing later.
        coroutine = pawn.pawnController.StartCoroutine(StunIdleWait());
    }
    
    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        
        if (coroutine != null)
        {
            pawn.pawnController.StopCoroutine(coroutine);
            coroutine = null;
        }
    }
    
    IEnumerator StunIdleWait()
    {
        yield return Yielders.WaitForSeconds(2f);
        pawn.pawnController.SetAnimTrigger(HashManager.Instance.TSpecialReceiveHitStunEnd);
        // Cleared after the trigger so that OnExit does not try to stop a coroutine that has
        // already finished.
        coroutine = null;
    }
}

public class ReceiveHitSpecialStunEndPawnState : ReceiveHitSpecialIgnoreHitPawnState
{
    public ReceiveHitSpecialStunEndPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}
