using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Succeeds while the currently played pattern is an Attack pattern; no pattern fails.
/// </summary>
public class CIsAggressive : Conditional
{
    private AIPawn boss;

    public override void OnAwake()
    {
        if (boss == null)
        {
            boss = gameObject.GetComponent<AIPawn>();
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (boss.aiPawnController.currentPlayedPattern != null && boss.aiPawnController.currentPlayedPattern.patternType == BossPhase.EPatternType.Attack)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
