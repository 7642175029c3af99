/*
 * A debug player that steps through a list of voice events, posting each one to the sound engine
 * and showing its subtitles. Setup waits for settings and then for the sound engine before it
 * loads the dialog banks, wires the buttons and starts playback. Marker callbacks post localized
 * subtitles, and each end-of-event callback moves to the next event while playback is on, stopping
 * after the last.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDebugSubtitles : MonoBehaviour
{
    public GameObject root;

    public Button _previousButton;

    public Button _nextButton;

    public Button _playButton;

    public Text _playText;

    public Button _resetButton;

    public Text _eventName;

    public string[] _excludeList;    

    public AkBankReference[] banks;

    public string[] events;
    
    private bool _play;

    private int _currentIndex;

	private string _currentVoice;

    public EventSystem eventSystem;

    private void Start()
    {
        if (SettingsManager.Instance.IsReady)
        {
            OnSettingsReady();
        }
        else
        {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
        }
    }

    private void OnSettingsReady()
    {
        // Unsubscribes so a later ready notification does not repeat the setup.
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
        UnitySingleton<SoundManager>.Instance.OnIsReadyCallback(OnSoundEngineReady);
    }

    private void OnSoundEngineReady()
    {
        foreach (AkBankReference bank in banks)
        {
            UnitySingleton<SoundManager>.Instance.LoadDialogBank(bank);
        }

        root.SetActive(true);

        _playButton.onClick.AddListener(Play);
        _resetButton.onClick.AddListener(Reset);
        _previousButton.onClick.AddListener(Previous);
        _nextButton.onClick.AddListener(Next);

        // Focuses the play button for gamepad navigation. Play then starts from index 0, because
        // _play begins false.
        eventSystem.SetSelectedGameObject(_playButton.gameObject);
        Play();
    }

    public void Play()
    {
        // Toggles playback. events must hold at least one entry, since the current index is read
        // directly.
        _play = !_play;

        if (_play)
        {
            _playText.text = "STOP";
            PlayCurrent();
        }
        else
        {
            _playText.text = "PLAY";
            StopCurrent();
        }
    }

    private void PlayCurrent()
    {
        _eventName.text = events[_currentIndex];
        // Requests end-of-event and marker callbacks, which drive the subtitles and the automatic
        // advance in Callback.
        AkSoundEngine.PostEvent(events[_currentIndex], this.gameObject, (int)AkCallbackType.AK_EndOfEvent | (int)AkCallbackType.AK_Marker, Callback, null);
    }

    private void StopCurrent()
    {
        AkSoundEngine.StopAll(this.gameObject);
    }

    public void Reset()
    {
        _currentIndex = 0;
        _eventName.text = events[_currentIndex];
    }

    public void Previous()
    {
        // Play flips _play to false and stops the sound before the index moves.
        if (_play)
        {
            Play();
        }

        if (_currentIndex > 0)
        {
            _currentIndex--;
        }

        _eventName.text = events[_currentIndex];
    }

    public void Next()
    {
        // While playing, Next only stops the current sound. The index moves forward only when
        // playback is off, and it is clamped at the last event.
        if (_play)
        {
            StopCurrent();
        }
        else if (_currentIndex < events.Length - 1)
        {
            _currentIndex++;
            _eventName.text = events[_currentIndex];
        }
    }

    private void Callback(object in_cookie, AkCallbackType in_type, object in_info)
    {
        // The flags are tested bitwise, so a callback carrying both types runs both branches.
        if ((in_type & AkCallbackType.AK_Marker) != 0)
        {
            var markerInfo = (AkCallbackManager.AkMarkerCallbackInfo)in_info;
            UnitySingleton<SubtitlesManager>.Instance.PostSubtitle(UnitySingleton<LocalizationManager>.Instance.GetText(markerInfo.strLabel));
        }
        if ((in_type & AkCallbackType.AK_EndOfEvent) != 0)
        {
            UnitySingleton<SubtitlesManager>.Instance.StopSubtitle();

            if (_play)
            {
                // At the last event, _play stays true but nothing new is posted.
                if (_currentIndex < events.Length - 1)
                {
                    _currentIndex++;
                    PlayCurrent();
                }
            }
        }
    }
}
