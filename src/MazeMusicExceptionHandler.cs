/*
 * When the AIPawnController on this object changes to phase 3 exactly, sets the SoundManager's
 * modeArena state; other phases do nothing.
 */
using UnityEngine;

public class MazeMusicExceptionHandler : MonoBehaviour
{
    AIPawnController _aiPawnController;

    void Awake()
    {
        _aiPawnController = GetComponent<AIPawnController>();
        if (_aiPawnController)
        {
            _aiPawnController.OnPhaseChanged += OnPhaseChanged;
        }
    }

    void OnDestroy()
    {
        if (_aiPawnController)
        {
            _aiPawnController.OnPhaseChanged -= OnPhaseChanged;
        }
    }

    void OnPhaseChanged(int phase)
    {
        if (phase == 3)
        {
            UnitySingleton<SoundManager>.Instance.SetState(UnitySingleton<SoundManager>.Instance.modeArena);
        }
    }
}
