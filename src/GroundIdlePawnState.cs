/*
 * Lying-on-the-ground idle state that records when the pawn went down. A living pawn is made to
 * stand up once groundIdleTime has passed. Input can raise an enemy at any time while it is alive,
 * and can raise the player 0.1 s after entry.
 */
using UnityEngine;

public class GroundIdlePawnState : GroundPawnState
{
    private float groundIdleStartTime;


    public GroundIdlePawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        groundIdleStartTime = Time.time;
    }

    public override bool ShouldStandUpOnInput()
    {
        bool standingUp = false;

        if (pawn.IsEnemy())
        {
            // Enemies may stand whenever they are alive; time on the ground does not count.
            standingUp = pawn.damageable.hp > 0f ? true : false;
        }
        else if(Time.time - groundIdleStartTime > 0.1f)
        {
            standingUp = true;
        }

        return (standingUp);
    }


    public override void Update()
    {
        base.Update();

        // Runs every frame while this holds, so the stand-up trigger is set again on each frame
        // until the animator leaves this state.
        if (pawn.damageable.hp > 0f && Time.time - groundIdleStartTime > pawn.groundIdleTime)
        {
            if (pawn.IsPlayer())
            {
                pawn.pawnController.SetAnimParameter(HashManager.Instance.PShouldStandupRegen, 0f);
            }
            pawn.pawnController.SetAnimTrigger(HashManager.Instance.TGroundStandUp);
        }
    }

    public override bool IsOnGround(bool successOnlyIfIdle = false)
    {
        return true;
    }
}
