/*
 * Supplies serialized normal and close-mode LawPhase objects to the base container and allows
 * stances up to 3.
 */
using UnityEngine;

public class BossPhaseLawContainer : BossPhaseContainer
{
    [SerializeField]
    public LawPhase _normalBossPhase;
    [SerializeField]
    public LawPhase _closeModeBossPhase;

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
