/*
 * Supplies serialized normal and close-mode MothershipPhase objects to the base container,
 * allowing stances up to 3.
 */
using UnityEngine;

public class BossPhaseMothershipContainer : BossPhaseContainer
{
    [SerializeField]
    public MothershipPhase _normalBossPhase;
    [SerializeField]
    public MothershipPhase _closeModeBossPhase;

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
        return 3;
    }
}
