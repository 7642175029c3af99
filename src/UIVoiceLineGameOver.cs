/*
 * Plays the game-over voice line once, after SoundManager and then GlobalGameManager report ready.
 * When game data exists and the game mode is non-zero, it uses the current level's game-over
 * event. When there is no game data, it plays the event already set on AkSubtitlesEvent.
 */
using UnityEngine;

public class UIVoiceLineGameOver : MonoBehaviour
{
    private AkSubtitlesEvent _subtitleEvent;

    public bool _soundPlayed;

    private void Awake()
    {
        _soundPlayed = false;
    }

    private void OnEnable()
    {
        _subtitleEvent = GetComponent<AkSubtitlesEvent>();
        // _soundPlayed keeps a later enable from replaying the line; when game data exists but the
        // mode is 0, it stays false and the next enable tries again.
        if (!_soundPlayed)
            UnitySingleton<SoundManager>.Instance.OnIsReadyCallback(OnSoundManagerReady);
    }

    private void OnSoundManagerReady()
    {
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
    }

    private void OnGlobalGameManagerReady()
    {
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null)
        {
            if (_subtitleEvent != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode != 0)
            {
                _subtitleEvent.stEvent = UnitySingleton<GlobalGameManager>.Instance._levels[UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentLevel]._voiceGameOver;
                _subtitleEvent.Play();
                _soundPlayed = true;
            }
        }
        else if (_subtitleEvent != null)
        {
            _subtitleEvent.Play();
            _soundPlayed = true;
        }
    }
}
