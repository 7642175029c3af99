/*
 * Keeps Wwise music states in step with a boss. Stance changes from GameEventManager select a
 * stance state, and phase changes from the AIPawnController select a phase state from an array
 * chosen by difficulty. A phase flagged in the after-IGS array is not applied when it changes, but
 * when the next phase-change in-game sequence ends. The virtual Awake and OnDestroy subscribe and
 * unsubscribe only when an AIPawnController is present.
 */
using UnityEngine;

public class BossSoundHandler : MonoBehaviour
{
    protected AIPawnController _aiPawnController;

    public AkStateReference[] _stances;
    public AkStateReference[] _phases;
    public AkStateReference[] _easyPhases;
    public AkStateReference[] _hardPhases;
    public bool[] _afterIGS;
    public bool[] _easyAfterIGS;

    protected virtual void Awake()
    {
        _aiPawnController = GetComponent<AIPawnController>();
        if (_aiPawnController)
        {
            GameEventManager.OnBossStanceChanged += OnBossStanceChanged;
            _aiPawnController.OnPhaseChanged += OnPhaseChanged;

            GameEventManager.OnInGameSequenceEnd += OnIGSEnd;

            // make sure we have akgameobj
            Helper.AddAkGameObjIfNecessary(gameObject);

            // The first stance and the first entry of the base phase array become the starting
            // states, whatever the difficulty.
            if (_stances != null && _stances.Length > 0)
            {
                UnitySingleton<SoundManager>.Instance.SetState(_stances[0]);
            }

            if (_phases != null && _phases.Length > 0)
            {
                UnitySingleton<SoundManager>.Instance.SetState(_phases[0]);
            }
        }
    }

    protected virtual void OnDestroy()
    {
        if (_aiPawnController)
        {
            _aiPawnController.OnPhaseChanged -= OnPhaseChanged;
            GameEventManager.OnBossStanceChanged -= OnBossStanceChanged;

            GameEventManager.OnInGameSequenceEnd -= OnIGSEnd;
        }
    }

    protected virtual void OnBossStanceChanged(int formerStance, int newStance)
    {
        // Stances are numbered from 1: stance 1 selects _stances[0], and stance 0 or a stance past
        // the end of the array is ignored.
        int i = newStance - 1;
        if (_stances != null && i >= 0 && i < _stances.Length)
        {
            UnitySingleton<SoundManager>.Instance.SetState(_stances[i]);
        }
    }

    protected virtual void OnPhaseChanged(int phase)
    {
        phase = UnitySingleton<SoundManager>.Instance.CheckEffectiveSoundPhase(phase);
        // Easy and Hard use their own arrays only when those arrays are non-empty; every other
        // case, including an empty override, falls back to _phases. The after-IGS flags have only
        // an Easy override.
        AkStateReference[] currentPhases = UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy && _easyPhases != null && _easyPhases.Length > 0 ? _easyPhases : 
                                           UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard && _hardPhases != null && _hardPhases.Length > 0 ? _hardPhases : _phases;

        bool[] currentAfterIGSs = UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy && _easyAfterIGS != null && _easyAfterIGS.Length > 0 ? _easyAfterIGS : _afterIGS;

        if (currentPhases != null && phase >= 0 && phase < currentPhases.Length)
        {
            // The state is applied now unless this phase is flagged after-IGS; phase 0 and phases
            // beyond the end of the flag array are never deferred.
            if (currentAfterIGSs == null || phase >= currentAfterIGSs.Length || phase == 0 || !currentAfterIGSs[phase])
            {
                UnitySingleton<SoundManager>.Instance.SetState(currentPhases[phase]);
            }
        }

        // The voice-line switch is numbered from 1 and is set even when no state matched: phase 2
        // sets Voicekit_Line_Phase_3.
        UnitySingleton<SoundManager>.Instance.SetSwitch("Voicekit_Line_Phase", "Voicekit_Line_Phase_" + (phase + 1), gameObject);
    }

    protected virtual void OnIGSEnd(GameSequenceType type)
    {
        int phase = _aiPawnController.currentPhaseNumber;
        phase = UnitySingleton<SoundManager>.Instance.CheckEffectiveSoundPhase(phase);

        AkStateReference[] currentPhases = UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy && _easyPhases != null && _easyPhases.Length > 0 ? _easyPhases :
                                           UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard && _hardPhases != null && _hardPhases.Length > 0 ? _hardPhases : _phases;

        bool[] currentAfterIGSs = UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy && _easyAfterIGS != null && _easyAfterIGS.Length > 0 ? _easyAfterIGS : _afterIGS;

        // Only a PhaseChange sequence applies the deferred state, and only for a phase flagged in
        // the same arrays that OnPhaseChanged uses.
        if (type == GameSequenceType.PhaseChange && currentPhases != null && phase >= 0 && phase < currentPhases.Length && currentAfterIGSs != null && phase < currentAfterIGSs.Length && currentAfterIGSs[phase])
        {
            UnitySingleton<SoundManager>.Instance.SetState(currentPhases[phase]);
        }
    }
}
