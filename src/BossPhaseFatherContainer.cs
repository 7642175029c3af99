/*
 * Exposes a normal and close-mode FatherPhase from serialized fields and limits the stance to 2.
 */
using UnityEngine;

public class BossPhaseFatherContainer : BossPhaseContainer
{
    [SerializeField]
    public FatherPhase _normalBossPhase;
    [SerializeField]
    public FatherPhase _closeModeBossPhase;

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
