/*
 * Idle pattern of a given kind that reports itself as doing nothing, accepts any start distance
 * and is always playable, skipping the interval, trigger and possibility checks.
 */
using UnityEngine;

public class AIBehaviorPatternDoingNothing : AIBehaviorPattern
{
    public BossPhase.EDoingNothingType doingNothingType;

    public AIBehaviorPatternDoingNothing(BossPhase.EDoingNothingType _doingNothingType)
    {
        doingNothingType = _doingNothingType;
        patternName = doingNothingType.ToString();
        minStartDistance = 0;
        maxStartDistance = int.MaxValue;
    }

    public override bool IsDoingNothing()
    {
        return true;
    }

    public override bool CanBePlayed(AIPawnController aiPawnController)
    {
        return true;
    }
}
