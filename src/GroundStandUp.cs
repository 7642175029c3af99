/*
 * Stand-up from the ground. A player at zero hp with credits left regenerates: the current boss,
 * if there is one, gets OnPlayerArenaRegen, a full-hp regen runs over struggleStandUpLength, and
 * the regen VFX plays. Enemies stand up at a random animator speed that is reset to 1 on exit. On
 * exit, non-enemies clear PShouldStandupRegen and enter hit-recover mode.
 */
using UnityEngine;

public class GroundStandUp : GroundPawnState
{
    /// <summary>
    /// Public constant of 5 that this class never reads.
    /// </summary>
    public static readonly float struggleStandUpAnimLength = 5f;

    public GroundStandUp(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        if (pawn.IsPlayer() && pawn.damageable.hp <= 0f && ((PlayerPawn)pawn).CurrentCredits > 0)
        {
            AIPawn AIPawn = UnitySingleton<PawnManager>.Instance.GetCurrentBossPawn();
            if (AIPawn)
            {
                AIPawn.aiPawnController.OnPlayerArenaRegen();
            }

            GameEventManager.RegenFullHP(pawn.playerPawn.struggleStandUpLength);
            GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Regen, pawn.gameObject);
        }
        else if (pawn.IsEnemy())
        {
            // Random speed between 0.8 and 1.5, so enemies do not rise in step; at 1.5 the
            // animation takes two thirds of its normal time.
            pawn.animator.speed = Random.Range(.8f, 1.5f);
        }
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        if (!pawn.IsEnemy())
        {
            pawn.pawnController.SetAnimParameter(HashManager.Instance.PShouldStandupRegen, 0f);
            pawn.pawnController.SetHitRecoverMode(Tweakables.instance.mcSettings.standUpRecoverModeTime);
        }
        else
        {
            pawn.animator.speed = 1f;
        }
    }

    public override bool CanFallIntoHole()
    {
        return false;
    }
}
