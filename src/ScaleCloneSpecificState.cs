/*
 * Defines states for an automatic sequence in which movement and turning on input are off and
 * every hit is ignored with no damage; enemies are also invincible and unstoppable. The dive idle
 * subclass sets a timer on entry: 0.1 s during a synchronized pattern, otherwise a random time
 * between the controller's minimum and maximum underwater idle durations. When the timer runs out
 * it fires TEndAutomatizedLoop once.
 */
using UnityEngine;

public class ScaleCloneSpecificState : PawnState
{
    public ScaleCloneSpecificState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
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
    
    public override bool IsInvicible()
    {
        return pawn.IsEnemy();
    }
    
    public override bool IsUnstoppable()
    {
        return pawn.IsEnemy();
    }
    
    public override bool IsOnGround(bool successOnlyIfIdle = false)
    {
        // Counts as grounded for general checks, but not when the caller asks for success only
        // while idle.
        return !successOnlyIfIdle;
    }
    
    public override bool IsInAutomaticSequence()
    {
        return true;
    }
    
    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        hitResolution.ignore = true;
        return EDamage.None;
    }
}

public class ScaleCloneDiveIdleState : ScaleCloneSpecificState
{
    float diveIdleTimer = -1f;
    
    public ScaleCloneDiveIdleState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        
        // The cast requires the pawn's controller to be an NPCScaleClonePawnController.
        var controller = (NPCScaleClonePawnController)pawn.pawnController;
        diveIdleTimer = controller.doingSynchronizedPattern ? 0.1f : Random.Range(controller.initialMinUnderwaterIdleDuration, controller.initialMaxUnderwaterIdleDuration);
    }
    
    public override void Update()
    {
        base.Update();
        
        // A negative timer means no countdown is running, so the trigger fires once per entry.
        if (diveIdleTimer >= 0f)
        {
            diveIdleTimer -= Time.deltaTime;
            if (diveIdleTimer < 0f)
            {
                pawn.pawnController.SetAnimTrigger(HashManager.Instance.TEndAutomatizedLoop);
            }
        }
    }
}
