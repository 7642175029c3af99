/*
 * Adds hide-and-seek and close-combat music states to the boss handling. Hide always selects
 * _CatAndMouse; otherwise close combat selects _CCM and its absence selects _LongRange. Each of
 * the two events supplies its own new value and reuses the other one: the last hide-and-seek state
 * kept here, or the close-combat flag read from GameManager.
 */
using UnityEngine;

public class NemesisSoundHandler : BossSoundHandler
{
    public AkStateReference _CatAndMouse;
    public AkStateReference _LongRange;
    public AkStateReference _CCM;

    /// <summary>
    /// Holds the enum's default value until the first hide-and-seek event arrives, and is the state
    /// a close-combat change is combined with.
    /// </summary>
    NPCNemesisPawnController.ENemesisHideAndSeekState currentHideAndSeekState;

    protected override void Awake()
    {
        base.Awake();

        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
        GameEventManager.OnChangeNemesisHideAndSeekState += OnChangeNemesisHideAndSeekState;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
        GameEventManager.OnChangeNemesisHideAndSeekState -= OnChangeNemesisHideAndSeekState;
    }

    void OnCloseCombatModeChange(bool bOn)
    {
        OnChangeNemesisState(currentHideAndSeekState, bOn);
    }

    void OnChangeNemesisHideAndSeekState(NPCNemesisPawnController.ENemesisHideAndSeekState newState)
    {
        currentHideAndSeekState = newState;
        OnChangeNemesisState(currentHideAndSeekState, UnitySingleton<GameManager>.Instance.closeCombatModeOn);
    }

    void OnChangeNemesisState(NPCNemesisPawnController.ENemesisHideAndSeekState newState, bool closeCombatOn)
    {
        if(newState == NPCNemesisPawnController.ENemesisHideAndSeekState.Hide)
        {
            UnitySingleton<SoundManager>.Instance.SetState(_CatAndMouse);
        }
        else if(closeCombatOn)
        {
            UnitySingleton<SoundManager>.Instance.SetState(_CCM);
        }
        else
        {
            UnitySingleton<SoundManager>.Instance.SetState(_LongRange);
        }
    }
}
