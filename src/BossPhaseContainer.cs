/*
 * Serves as the ScriptableObject base for each boss's phase settings. It holds shield,
 * weakened-state, stance and camera values, and picks the active phase from the close-combat flag.
 * Subclasses supply the two phase objects by overriding the properties, and may add more through
 * GetAdditionalModePhases. StartPhase and Dispose walk the normal phase, then the close-mode
 * phase, then any additional phases.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BossPhaseContainer : ScriptableObject
{
    [SerializeField]
    public float shieldHP = 25;
    [SerializeField]
    public float shieldRefillTamponDuration = 5;
    [SerializeField]
    public float shieldCloseModeFullRefillDuration = 60;
    [SerializeField]
    public float weakenedStateDuration = 5;
    [SerializeField]
    public int stance = 1;
    [SerializeField]
    public CameraManager.CameraType arenaCameraType = CameraManager.CameraType.Arena;

    public BossPhaseContainer()
    {
        
    }

    virtual public BossPhase normalBossPhase
    {
        get
        {
            return null;
        }
    }

    virtual public BossPhase closeModeBossPhase
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Reads GameManager.closeCombatModeOn on every access, so the returned phase can switch
    /// between reads within a frame.
    /// </summary>
    virtual public BossPhase phase
    {
        get
        {
            return (UnitySingleton<GameManager>.Instance.closeCombatModeOn) ? closeModeBossPhase : normalBossPhase;
        }
    }

    /// <summary>
    /// The default cap of 1 applies to any subclass that does not override this method.
    /// </summary>
    virtual public int GetMaxAllowedStance()
    {
        return 1;
    }

    /// <summary>
    /// className must resolve through Type.GetType, which searches the calling assembly and
    /// mscorlib. Passing BossPhaseContainer itself returns false, because IsSubclassOf excludes the
    /// type itself.
    /// </summary>
    static public bool IsContainerClass(string className)
    {
        return Type.GetType(className).IsSubclassOf(typeof(BossPhaseContainer));
    }

    /// <summary>
    /// Both phase properties must be non-null; the base versions return null, so only subclasses
    /// that override them can be disposed this way.
    /// </summary>
    public void Dispose()
    {
        normalBossPhase.Dispose();
        closeModeBossPhase.Dispose();
        List<BossPhase> modePhases = GetAdditionalModePhases();
        if (modePhases != null)
        {
            foreach (BossPhase modePhase in modePhases)
            {
                modePhase.Dispose();
            }
        }
    }

    /// <summary>
    /// Starts the normal phase first, then close-mode, then the additional phases in list order.
    /// </summary>
    public void StartPhase()
    {
        normalBossPhase.StartPhase();
        closeModeBossPhase.StartPhase();
        List<BossPhase> modePhases = GetAdditionalModePhases();
        if (modePhases != null)
        {
            for (int i = 0; i < modePhases.Count; i++)
            {
                modePhases[i].StartPhase();
            }
        }
    }

    virtual public List<BossPhase> GetAdditionalModePhases()
    {
        return null;
    }
}
