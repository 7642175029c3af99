/*
 * Adds a third, platform-run phase for the Horn boss. The active phase becomes that phase whenever
 * the arena boss's Horn controller reports it is on the platforms part, and otherwise follows the
 * base class's close-combat choice. The extra phase is created or corrected on demand, so starting
 * and disposing always include it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPhaseHornContainer : BossPhaseContainer
{
    [SerializeField]
    public HornPhase _normalBossPhase;
    [SerializeField]
    public HornPhase _closeModeBossPhase;

    [SerializeField]
    public HornPhase _platformsRunBossPhase;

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

    /// <summary>
    /// Looks up the arena boss pawn on every read. The cast throws if that pawn's controller is not
    /// an NPCHornPawnController.
    /// </summary>
    override public BossPhase phase
    {
        get
        {
            NPCHornPawnController aiPawnController = (NPCHornPawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController;
            return (aiPawnController.isOnPlatformsPart) ? _platformsRunBossPhase : base.phase;
        }
    }

    override public int GetMaxAllowedStance()
    {
        return 1;
    }

    /// <summary>
    /// Creates the platform-run phase if it is missing and forces its type to PlatformRun. It then
    /// returns a new one-element list on each call, so StartPhase and Dispose always reach it.
    /// </summary>
    override public List<BossPhase> GetAdditionalModePhases()
    {
        if(_platformsRunBossPhase == null)
        {
            _platformsRunBossPhase = new HornPhase();
            _platformsRunBossPhase.phaseType = BossPhase.EBossPhaseType.PlatformRun;
        }

        if (_platformsRunBossPhase.phaseType != BossPhase.EBossPhaseType.PlatformRun)
        {
            _platformsRunBossPhase.phaseType = BossPhase.EBossPhaseType.PlatformRun;
        }

        List<BossPhase> modePhases = new List<BossPhase>();
        modePhases.Add(_platformsRunBossPhase);
        return modePhases;
    }
}
