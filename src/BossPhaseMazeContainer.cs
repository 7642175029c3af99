/*
 * Supplies serialized normal and close-mode MazePhase objects to the base container and caps the
 * stance at 2.
 */
using UnityEngine;

public class BossPhaseMazeContainer : BossPhaseContainer
{
    [SerializeField]
    public MazePhase _normalBossPhase;

    [SerializeField]
    public MazePhase _closeModeBossPhase;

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
