/*
 * Tracks whether a pawn's hp is on the chosen side of hpThreshold: at or below it when
 * isBelowOrEqual is set, strictly above it otherwise. At awake, bossHp selects either the AIPawn
 * on this object or the arena player pawn. The status is computed once at awake and then kept
 * current through the damageable's OnHealthChanged event, so OnUpdate only returns the cached
 * value. The subscription is removed when the behavior completes.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CHpThreshold : Conditional
{
    public SharedInt hpThreshold = 0;
    public bool isBelowOrEqual = true;
    public bool bossHp = true;

    private TaskStatus currentStatus = TaskStatus.Success;

    private Pawn concernedPawn
    {
        get;
        set;
    }

    public override void OnAwake()
    {
        if (bossHp)
        {
            concernedPawn = gameObject.GetComponent<AIPawn>();
        }
        else
        {
            concernedPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        }

        // Example: a threshold of 50 with isBelowOrEqual set gives Success at hp 50 and Failure at
        // hp 51.
        if ((concernedPawn.damageable.hp <= hpThreshold.Value && isBelowOrEqual) || (concernedPawn.damageable.hp > hpThreshold.Value && !isBelowOrEqual))
        {
            currentStatus = TaskStatus.Success;
        }
        else
        {
            currentStatus = TaskStatus.Failure;
        }

        concernedPawn.damageable.OnHealthChanged += HandleOnHealthChanged;
    }

    public override void OnBehaviorComplete()
    {
        concernedPawn.damageable.OnHealthChanged -= HandleOnHealthChanged;
    }

    private void HandleOnHealthChanged(float newHp)
    {
        // Same test as in OnAwake, applied to the hp that the event reports.
        if ((newHp <= hpThreshold.Value && isBelowOrEqual) || (newHp > hpThreshold.Value && !isBelowOrEqual))
        {
            currentStatus = TaskStatus.Success;
        }
        else
        {
            currentStatus = TaskStatus.Failure;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return currentStatus;
    }
}
