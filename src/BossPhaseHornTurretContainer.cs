/*
 * Supplies serialized normal and close-mode HornTurretPhase objects to the base container, with a
 * maximum stance of 1.
 */
using UnityEngine;

public class BossPhaseHornTurretContainer : BossPhaseContainer
{
    [SerializeField]
    public HornTurretPhase _normalBossPhase;
    [SerializeField]
    public HornTurretPhase _closeModeBossPhase;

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
        return 1;
    }
}
