/*
 * Exposes a serialized normal and close-mode ChallengerPhase through the base container properties
 * and caps the stance at 2.
 */
using UnityEngine;

public class BossPhaseChallengerContainer : BossPhaseContainer
{
    [SerializeField]
    public ChallengerPhase _normalBossPhase;
    [SerializeField]
    public ChallengerPhase _closeModeBossPhase;

    override public BossPhase normalBossPhase
    {
        get
        {
            return _normalBossPhase;
        }
    }

    override public BossPhase closeModeBossPhase
    {
        get
        {
            return _closeModeBossPhase;
        }
    }

    override public int GetMaxAllowedStance()
    {
        return 2;
    }
}
