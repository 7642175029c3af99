/*
 * The pawn keeps turning toward the cyber bait that the controller held when the state began, and
 * that bait is destroyed when the state ends. Turning ignores height and runs at five times the AI
 * rotation speed. The pawn cannot defend during this state.
 */
using UnityEngine;

public class CyberBaitAttackNemesisPawnState : SpecialPatternPawnState
{
    protected NPCNemesisPawnController nemesisPawnController;

    /// <summary>
    /// Read once in OnEnter, so the state keeps the same bait even if targetCyberBait changes
    /// later.
    /// </summary>
    private GameObject target;

    public CyberBaitAttackNemesisPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null) : base(stateHash_, pawn_, clipInfos)
    {
        nemesisPawnController = (NPCNemesisPawnController)pawn.pawnController;
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        target = nemesisPawnController.targetCyberBait;
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        
        // The bait is not killed when the state controller reports justResetted.
        if (target != null && !pawn.pawnStateController.justResetted)
        {
            Damageable targetDamageable = target.GetComponent<Damageable>();
            if (targetDamageable.hp > 0f)
            {
                // Dealing damage equal to the remaining hp takes the bait to zero; a bait already
                // at 0 or below is skipped.
                targetDamageable.ApplyDamageDirect(targetDamageable.hp, null);
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (target != null)
        {
            Vector3 delta = target.transform.position - nemesisPawnController.transform.position;
            // Zeroing y before normalizing keeps the turn horizontal, e.g. delta (3, 2, 4) becomes
            // (3, 0, 4) and then (0.6, 0, 0.8).
            delta.y = 0f;
            delta.Normalize();
            Helper.ProgressiveRotate(pawn.transform, delta, nemesisPawnController.aiPawn.rotationSpeed * 5f, Time.deltaTime);
        }
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return false;
    }
}
