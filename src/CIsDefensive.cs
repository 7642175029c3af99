/*
 * Succeeds while the boss is defending, either by playing a Defense pattern or by being in a state
 * that reports itself defensive. It fails when the phase is ready for its max-chained-hits defense
 * pattern but the boss is not yet doing it.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CIsDefensive : Conditional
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
        if ((boss.aiPawnController.currentPlayedPattern != null && boss.aiPawnController.currentPlayedPattern.patternType == BossPhase.EPatternType.Defense)
            || boss.aiPawnController.pawnStateController.currentState.IsDefensive())
        {
            // Example: when the phase is ready and the pattern is not running, the task fails even
            // during a Defense pattern. Once the pattern runs, it succeeds again.
            if ((boss.pawnController as AIPawnController).currentPhase.IsReadyForMaxChainedHitsDefensePattern() == false 
                || (boss.pawnController as AIPawnController).IsDoingMaxChainedHitsDefensePattern())
            {
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }
}
