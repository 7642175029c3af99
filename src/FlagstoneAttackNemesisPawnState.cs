/*
 * The pawn keeps turning toward the flagstone the controller chose when the state began, at the
 * normal AI rotation speed. When the state ends, NemesisFlagstoneAttackEnd is sent for that
 * flagstone before the base exit runs. The pawn cannot defend during this state.
 */
using UnityEngine;

public class FlagstoneAttackNemesisPawnState : SpecialPatternPawnState
{
    protected NPCNemesisPawnController nemesisPawnController;

    /// <summary>
    /// Read once in OnEnter, so the attack stays on the same flagstone for the whole state.
    /// </summary>
    private GameObject targetFlagstone;

    public FlagstoneAttackNemesisPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        nemesisPawnController = (NPCNemesisPawnController)pawn.pawnController;
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        targetFlagstone = nemesisPawnController.targetFlagstone;
    }

    public override void OnExit(PawnState nextState)
    {
        if (targetFlagstone != null)
        {
            GameEventManager.NemesisFlagstoneAttackEnd(targetFlagstone);
        }
        base.OnExit(nextState);
    }

    public override void Update()
    {
        base.Update();

        if(targetFlagstone != null)
        {
            Vector3 target = targetFlagstone.transform.position;
            Vector3 delta = target - pawn.transform.position;
            // Rotation is skipped when the flagstone is within about 0.32 units (squared distance
            // 0.1), where delta is close to zero.
            if (delta.sqrMagnitude > .1f)
            {
                Helper.ProgressiveRotate(pawn.transform, delta, pawn.aiPawn.rotationSpeed, Time.deltaTime);
            }
        }
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return false;
    }
}
