using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using UnityEngine.Audio;
using Application = UnityEngine.Application;

public class SoundManager : UnitySingleton<SoundManager>
{
    private int _subtitlesCount;

    private int SubtitlesCount
    {
        get { return _subtitlesCount; }
        set
        {
            if (_subtitlesCount != value)
            {
                if (_subtitlesCount == 0 && value > 0 && SubtitleEventStart != null)
                {
                    SubtitleEventStart();
                }
                if (_subtitlesCount > 0 && value == 0 && SubtitleEventStopped != null)
                {
                    SubtitleEventStopped();
                }
                _subtitlesCount = Mathf.Max(0, value);
            }
        }
    }

    public bool isSubtitlesOn { get { return _subtitlesCount > 0; } }

    public event Action SubtitleEventStopped;

    public event Action SubtitleEventStart;

    [SerializeField] public AkStateReference modeArena;
    [SerializeField] public AkStateReference modeCCM;
    [SerializeField] public AkStateReference modeFury;
    [SerializeField] public AkStateReference tensionModeOn;
    [SerializeField] public AkStateReference tensionModeOff;
    [SerializeField] public AkStateReference cutsceneOn;
    [SerializeField] public AkStateReference cutsceneOff;
    [SerializeField] public AkStateReference igsGameOver;
    [SerializeField] public AkStateReference igsPhaseChange;

    public AkBankReference mainBank;
    public AkBankReference musicBank;
    public AkBankReference menuBank;
    public AkEventReference _51Mix;
    public AkEventReference _stereoSpeakersMix;
    public AkEventReference _stereoHeadphonesMix;
    public AkEventReference _tvMix;
    List<string> _dialogsBanks = new List<string>();

    bool _isReady = false;

    public bool IsReady
    {
        get { return _isReady; }
        private set
        {
            if (!_isReady && value)
            {
                _isReady = true;
                if (onReady != null)
                {
                    onReady();
                }
                onReady = null;
            }
        }
    }

    event Action onReady;

    public void OnIsReadyCallback(Action callback)
    {
        if (_isReady)
        { callback(); }
        else
        { onReady += callback; }
    }

    public string MusicTitleID
    {
        // 'put the event' ID under which the arena designer wants the monitoring tool to display
        // compared to the old system the event ID is what is displayed not the stinger ID
        get { return _musicTitleID; }
        private set
        {
            if (_musicTitleID != value)
            {
                _musicTitleID = value;
                if (OnMusicIDChanged != null)
                {
                    OnMusicIDChanged(value);
                }
            }
        }
    }
    private string _musicTitleID = string.Empty;

    public event Action<string> OnMusicIDChanged;

    public override void Init()
    {
        base.Init();
        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
        GameEventManager.OnInGameSequenceEnd += OnInGameSequenceEnd;
        GameEventManager.OnChangeScene += OnChangeScene;
        GameEventManager.OnGameResetNoClean += OnGameReset;
        GameEventManager.OnTensionModeChange += OnTensionModeChange;
        GameEventManager.OnBossFuryBegins += OnBossFuryBegins;
        GameEventManager.OnBossFuryEnds += OnBossFuryEnds;
        StartCoroutine(LoadFirstBank());
    }

    /// <summary>Wait for end of frame, then load first banks.</summary>
    IEnumerator LoadFirstBank()
    {
        // wait for all Awakes to complete before loading the first soundbank
        yield return new WaitForEndOfFrame();
        if (musicBank != null)
        {
            if (!String.IsNullOrEmpty(musicBank.name))
            {
                AkBankManager.LoadBank(musicBank.name, decodeBank, saveDecodedBank);
            }
        }
        yield return new WaitForEndOfFrame();
        if (menuBank != null)
        {
            LoadDialogBank(menuBank);
        }
        yield return new WaitForEndOfFrame();
        if (mainBank != null && !String.IsNullOrEmpty(mainBank.name))
        {
            AkBankManager.LoadBankAsync(mainBank.name, OnBankLoaded);
        }
        else
        {
            IsReady = true;
        }
    }

    /// <summary>Unload all dialogue banks and load the ones in another language</summary>
    public void SetLanguage(string language)
    {
        //Unload the banks fisrt so it frees the memory
        foreach (string bankName in _dialogsBanks)
        {   // unload the current one and load the other one
            AkBankManager.UnloadBank(bankName);
        }
        //Unload all the banks
        AkBankManager.DoUnloadBanks();
        AkSoundEngine.SetCurrentLanguage(language.Trim().Replace(" ", string.Empty));
        foreach (string bankName in _dialogsBanks)
        {   // unload the current one and load the other one
            AkBankManager.LoadBank(bankName, decodeBank, saveDecodedBank);
        }
    }

    public bool decodeBank;
    public bool saveDecodedBank;

    void OnBankLoaded(uint in_bankID, IntPtr in_InMemoryBankPtr,
                                AKRESULT in_eLoadResult, uint in_memPoolId,
                                System.Object in_Cookie)
    {
        if (mainBank != null && mainBank.ID == in_bankID && in_eLoadResult == AKRESULT.AK_Success)
        {
            IsReady = true;
        }
    }

    void OnEnable()
    {
        OnIsReadyCallback(OnBankReady);
    }

    void OnBankReady()
    {
        if (SettingsManager.Instance.IsReady)
        {
            OnSettingsReady();
        }
        else
        {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
        }
        SettingsManager.Instance.OnSettingsReloaded += OnSettingsReady;
    }

    void OnSettingsReady()
    {
        SettingsManager.Instance.Data._audioSettings.BusVolumeChanged += OnBusVolumeChanged;
        SettingsManager.Instance.Data._audioSettings.VoiceLanguageChanged += OnVoiceLanguageChanged;
        SettingsManager.Instance.Data._audioSettings.MixSettingsChanged += OnMixSettingsChanged;
        foreach (KeyValuePair<uint, float> entry in SettingsManager.Instance.Data._audioSettings._busVolume)
        {
            AkSoundEngine.SetRTPCValue(entry.Key, entry.Value);
        }
        OnMixSettingsChanged(SettingsManager.Instance.Data._audioSettings.Mix);
        SetLanguage(SettingsManager.Instance.Data._audioSettings.VoiceLanguage);
    }

    void OnGameReset()
    {
        LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;
        if (_currentLevelSettings != null)
        {
            PostEvent(_currentLevelSettings.resetSoundEvent, gameObject);
        }
        PostEvent(AK.EVENTS.STOP_CUTSCENES, gameObject);
        PostEvent(AK.EVENTS.STOP_VOICES_GAMEOVER, gameObject);

        SetState(cutsceneOff);
        if (UnitySingleton<GameManager>.Instance.closeCombatModeOn == true)
        {
            _ccm = true;
            SetState(modeCCM);
        }
        else
        {
            _ccm = false;
            SetState(modeArena);
        }
    }

    void OnChangeScene()
    {
        ResetAllSound();
    }

    /// <summary>Action on pause update.</summary>
    public bool Pause
    {
        get { return _isPause; }
        set
        {
            if (_isPause != value)
            {
                if (value)
                {
                    PostEvent(AK.EVENTS.PAUSE_ALL, gameObject);
                }
                else
                {
                    PostEvent(AK.EVENTS.RESUME_ALL, gameObject);
                }
                _isPause = value;
            }
        }
    }
    bool _isPause = false;

    /// <summary>Post the level reset sound, reset the music states and stop all sounds.</summary>
    public void ResetAllSound()
    {
        // restart the game music
        if (UnitySingleton<LevelSettingsManager>.IsAvailable())
        {
            LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;
            if (_currentLevelSettings != null)
            {
                PostEvent(_currentLevelSettings.resetSoundEvent, gameObject);
            }
        }
        SetState(tensionModeOff);

        _ccm = false;
        SetState(modeArena);

        PostEvent(AK.EVENTS.STOP_ALL, gameObject);
    }

    void OnDestroy()
    {
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
        GameEventManager.OnInGameSequenceEnd -= OnInGameSequenceEnd;
        if (SettingsManager.Instance.IsReady)
        {
            SettingsManager.Instance.Data._audioSettings.BusVolumeChanged -= OnBusVolumeChanged;
            SettingsManager.Instance.Data._audioSettings.VoiceLanguageChanged -= OnVoiceLanguageChanged;
            SettingsManager.Instance.Data._audioSettings.MixSettingsChanged -= OnMixSettingsChanged;
        }
        GameEventManager.OnChangeScene -= OnChangeScene;
        GameEventManager.OnGameResetNoClean -= OnGameReset;
        GameEventManager.OnTensionModeChange -= OnTensionModeChange;
        GameEventManager.OnBossFuryBegins -= OnBossFuryBegins;
        GameEventManager.OnBossFuryEnds -= OnBossFuryEnds;
    }

    /// <summary>Load and unload the specific banks needed for the level</summary>
    public void StartLevel()
    {
        if (!IsReady)
        {
            // Load the Main Bank directly if it is not loaded yet
            if (mainBank != null && mainBank.ID != 0)
            {
                AkBankManager.LoadBank(mainBank.name, decodeBank, saveDecodedBank);
                IsReady = true;
            }
        }
        LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;
        if (_currentLevelSettings != null)
        {
            if (_currentLevelSettings.levelBank != null && _currentLevelSettings.levelBank.ID != 0)
            {
                AkBankManager.LoadBank(_currentLevelSettings.levelBank.name, decodeBank, saveDecodedBank);
            }
            LoadDialogBank(_currentLevelSettings.dialogsBank);
        }
    }

    public void LoadDialogBank(AkBankReference bank)
    {
        if (bank != null && bank.ID != 0)
        {
            if (!_dialogsBanks.Contains(bank.name))
            {
                _dialogsBanks.Add(bank.name);
            }
            AkBankManager.LoadBank(bank.name, decodeBank, saveDecodedBank);
        }
    }

    private void UnloadDialogBank(AkBankReference bank)
    {
        if (bank != null && bank.ID != 0)
        {
            if (_dialogsBanks.Contains(bank.name))
            {
                _dialogsBanks.Remove(bank.name);
            }
            AkBankManager.UnloadBank(bank.name);
        }
    }

    public void StopLevel()
    {
        if (UnitySingleton<LevelSettingsManager>.IsAvailable())
        {
            LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;
            if (_currentLevelSettings != null)
            {
                if (_currentLevelSettings.levelBank != null && _currentLevelSettings.levelBank.ID != 0)
                {
                    AkBankManager.UnloadBank(_currentLevelSettings.levelBank.name);
                }
                UnloadDialogBank(_currentLevelSettings.dialogsBank);
            }
        }
    }

    void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        PostGameStateEvent(previousGameState, false);
        PostGameStateEvent(nextGameState, true);
    }

    public void SkipCutscene()
    {
        LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;
        if (UnitySingleton<GameManager>.IsAvailable() && UnitySingleton<GameManager>.Instance.IsCutscene)
        {
            if (_currentLevelSettings != null && _currentLevelSettings.stopCutsceneEvent != null)
            {
                PostEvent(_currentLevelSettings.stopCutsceneEvent, gameObject);
            }
            //this is to tell the subtitles system to stop showing subtitles
            _lockSubtitle = true;
        }
    }

    bool _lockSubtitle;

    void PostGameStateEvent(GameState gameState, bool start)
    {
        LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;

        /*
         If ther are no subtitles running (14 Stop command), OnSubtitleCallback will ot be invoked.
        Callbacks are also not invoked if the SubtitleManager is not running (on a MenuScreen, for instance)
        In any case, this will make sure _subtitlesCount is 0
         */
        SubtitlesCount = 0;
        if (GameManager.IsGameStateCutscene(gameState))
        {
            if (start)
            {
                SetState(cutsceneOn);
            }
            else
            {
                SetState(cutsceneOff);
                if (_currentLevelSettings != null && _currentLevelSettings.stopCutsceneEvent != null)
                {
                    PostEvent(_currentLevelSettings.stopCutsceneEvent, gameObject);
                }
                _lockSubtitle = false;
            }
        }
        if(gameState == GameState.Dead || Tweakables.instance.soundSettings.disableMusic)
        {
            // here, could have a stinger for death
            return;
        }
        if (_currentLevelSettings != null)
        {
            AkEventReference soundEvent = null;
            if (start)
            {
                switch (gameState)
                {
                    case GameState.Path:
                        soundEvent = _currentLevelSettings.pathStartSoundEvent;
                        break;
                    case GameState.Arena:
                        soundEvent = _currentLevelSettings.arenaStartSoundEvent;
                        break;
                    case GameState.PostCombatPath:
                        soundEvent = _currentLevelSettings.postCombatPathStartSoundEvent;
                        break;
                    case GameState.WingBridgePath:
                        soundEvent = _currentLevelSettings.pathStartSoundEvent;
                        break;
                    case GameState.FreeWorldPart1:
                        soundEvent = _currentLevelSettings.pathStartSoundEvent;
                        break;
                    case GameState.FreeWorldPart2:
                        soundEvent = _currentLevelSettings.postCombatPathStartSoundEvent;
                        break;
                }
            }
            else
            {
                switch (gameState)
                {
                    case GameState.Path:
                        soundEvent = _currentLevelSettings.pathEndSoundEvent;
                        break;
                    case GameState.Arena:
                        soundEvent = _currentLevelSettings.arenaEndSoundEvent;
                        break;
                    case GameState.PostCombatPath:
                        soundEvent = _currentLevelSettings.postCombatPathEndSoundEvent;
                        break;
                    case GameState.WingBridgePath:
                        soundEvent = _currentLevelSettings.pathEndSoundEvent;
                        break;
                    case GameState.FreeWorldPart1:
                        soundEvent = _currentLevelSettings.pathEndSoundEvent;
                        break;
                    case GameState.FreeWorldPart2:
                        soundEvent = _currentLevelSettings.postCombatPathEndSoundEvent;
                        break;
                }
            }
            if (soundEvent != null)
            {
                PostMusicEvent(soundEvent, gameObject);
            }

        }
    }

    void OnInGameSequenceStart(GameSequenceType sequenceType)
    {
        if (sequenceType == GameSequenceType.GameOver)
        {
            SetState(igsGameOver);
        }
        else if (sequenceType == GameSequenceType.PhaseChange)
        {
            SetState(igsPhaseChange);
        }
    }

    void OnInGameSequenceEnd(GameSequenceType sequenceType)
    {
        SetState(cutsceneOff);
    }

    void OnCloseCombatModeChange(bool bOn)
    {
        if (bOn)
        {
            if(!IsExceptionValid(modeCCM))
            {
                SetState(modeCCM);
            }
        }
        else
        {
            SetState(modeArena);
        }
        _ccm = bOn;
    }

    bool IsExceptionValid(AkStateReference state)
    {
        LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;

        var bossPawn = PawnManager.Instance.GetBossPawn(GameState.Arena);

        if (_currentLevelSettings != null && bossPawn != null && _currentLevelSettings.musicExceptions != null)
        {
            int phase = bossPawn.aiPawnController.currentPhaseNumber + 1;

#if !UNITY_SWITCH //The broadcasters must use the value they see on screen

            if (bossPawn.pawnName == "Law")
            {
                if(GameManager.Instance.CurrentDifficulty == GameDifficulty.Hard)
                {
                    if (phase == 4 && state.GroupID == AK.STATES.MODE.GROUP && state.ID == AK.STATES.MODE.STATE.CCM)
                    {
                        return true;
                    }
                }
                else if(GameManager.Instance.CurrentDifficulty != GameDifficulty.Easy)
                {
                    phase = CheckEffectiveSoundPhase(phase);
                }
            }
#endif
            var exceptions = (GameManager.IsAvailable() && GameManager.Instance.CurrentDifficulty == GameDifficulty.Easy) ? _currentLevelSettings.easyMusicExceptions : _currentLevelSettings.musicExceptions;
            for (int i = 0; exceptions != null && i < exceptions.Length; i++)
            {
                if (exceptions[i]._phase == phase
                    && exceptions[i]._state.GroupID == state.GroupID
                    && exceptions[i]._state.ID == state.ID)
                    return true;
            }
        }
        return false;
    }

    public int CheckEffectiveSoundPhase(int phase)
    {
        var bossPawn = PawnManager.Instance.GetBossPawn(GameState.Arena);
        if (bossPawn.pawnName == "Law"
            && GameManager.Instance.CurrentDifficulty == GameDifficulty.Medium
            && (GlobalGameManager.Instance.CurrentGameMode == GameMode.Practice || GlobalGameManager.Instance.CurrentGameMode == GameMode.Speedrun))
        {
            //This boss has three extra phases on medium for those game modes
            phase += 3;
        }
        return phase;
    }

    void OnBossFuryEnds()
    {
        //fury mode stop
        if (!_ccm)
        {
            SetState(modeArena);
        }
    }

    void OnBossFuryBegins(bool trueFuryPattern)
    {
        //fury mode start
        LevelSettingsScriptableObject _currentLevelSettings = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings;
        if (!_ccm && _currentLevelSettings != null)
        {
            if (trueFuryPattern || _currentLevelSettings.wwiseIncludeMiniFury)
            {
                if (_currentLevelSettings.wwiseUseFuryState && !IsExceptionValid(modeFury))
                {
                    SetState(modeFury);
                }
            }
        }
    }

    void OnTensionModeChange(bool bOn)
    {
        if (bOn)
        {
            SetState(tensionModeOn);
        }
        else
        {
            SetState(tensionModeOff);
        }
    }

    void OnBusVolumeChanged(uint id, float volume)
    {
        AkSoundEngine.SetRTPCValue(id, volume);
    }

    void OnVoiceLanguageChanged()
    {
        SetLanguage(SettingsManager.Instance.Data._audioSettings.VoiceLanguage);
    }

    void OnMixSettingsChanged(SettingsManager.AudioDuelsSettings.MixSettings mix)
    {
        switch (mix)
        {
            case SettingsManager.AudioDuelsSettings.MixSettings.Stereo_Speakers:
                PostEvent(_stereoSpeakersMix, gameObject);
                break;
            case SettingsManager.AudioDuelsSettings.MixSettings.Stereo_Headphones:
                PostEvent(_stereoHeadphonesMix, gameObject);
                break;
            case SettingsManager.AudioDuelsSettings.MixSettings.Surround_51:
                PostEvent(_51Mix, gameObject);
                break;
            case SettingsManager.AudioDuelsSettings.MixSettings.TV:
                PostEvent(_tvMix, gameObject);
                break;
            default:
                PostEvent(_stereoSpeakersMix, gameObject);
                break;
        }
    }

    /// <summary>Call SoundManager.SetState if akState is not null.</summary>
    public void SetState(AkStateReference akState)
    {
        if (akState != null)
            SetState(akState.GroupID, akState.ID);
    }

    void SetState(uint in_stateGroup, uint in_state)
    {
        if (in_stateGroup > 0 && in_state > 0)
        {
            AkSoundEngine.SetState(in_stateGroup, in_state);
        }
    }

    /// <summary>Call AkSoundEngine.SetSwitch with equivalent parameters, and SoundBank name as switchGroup.</summary>
    public void SetSwitch(AkSwitchReference switchRef, GameObject target)
    {
        SetSwitch(switchRef.GroupID, switchRef.ID, target);
    }

    /// <summary>Call AkSoundEngine.SetSwitch with equivalent parameters, and SoundBank name as switchGroup.</summary>
    public void SetSwitch(uint switchGroupID, uint switchID, GameObject target)
    {
        if (target == null)
        {
            target = gameObject;
        }

        if (switchGroupID > 0 && switchID > 0)
        {
            AkSoundEngine.SetSwitch(switchGroupID, switchID, target);
        }
    }

    /// <summary>Call AkSoundEngine.SetSwitch with same parameters.</summary>
    public void SetSwitch(string switchGroup, string switchState, GameObject target)
    {
        if (target == null)
        {
            target = gameObject;
        }

        AkSoundEngine.SetSwitch(switchGroup, switchState, target);
    }

    /// <summary>Call AK GetSwitch with same parameters.</summary>
    public uint GetSwitch(uint switchGroupID, GameObject target)
    {
        if (target == null)
        {
            target = gameObject;
        }

        // get to check state
        uint state;
        AKRESULT result = AkSoundEngine.GetSwitch(switchGroupID, target, out state);
        if (result != AKRESULT.AK_Success)
        {
            Debug.LogWarning("SoundManager: cannot find switch state (" + result + ")", this);
        }
        return state;
    }

    /// <summary>Return PostMusicEvent with ID from akEvent.
    /// Will check whether it can get reschedule info.</summary>
    public uint PostMusicEvent(AkEventReference akEvent, GameObject gameObject)
    {
        return PostMusicEvent(akEvent.ID, gameObject);
    }

    /// <summary>Call AK PostEvent with flags for music event.</summary>
    public uint PostMusicEvent(uint eventID, GameObject gameObject)
    {
        if (eventID == 0)
            return 0;

        // post event with flags
        return AkSoundEngine.PostEvent(eventID, gameObject, (uint)AkCallbackType.AK_Marker, OnMusicCallback);
    }

    /// <summary>Retrieve Music information.</summary>
    private void OnMusicCallback(object in_cookie, AkCallbackType in_type, object in_info)
    {
        if ((in_type & AkCallbackType.AK_Marker) != 0)
        {
            AkCallbackManager.AkMarkerCallbackInfo markerCallback = (AkCallbackManager.AkMarkerCallbackInfo)in_info;
            MusicTitleID = markerCallback.strLabel;
        }
    }

    /// <summary>Return PostEvent with ID from akEvent.
    /// Will check whether it can get reschedule info.</summary>
    public uint PostEvent(AkEventReference akEvent, GameObject gameObject)
    {
        return PostEvent(akEvent.ID, gameObject);
    }

    /// <summary>Call AK PostEvent with name string.</summary>
    public uint PostEvent(string eventName, GameObject gameObject)
    {
        if (string.IsNullOrEmpty(eventName))
            return 0;

        // post event with flags
        return AkSoundEngine.PostEvent(eventName, gameObject);
    }

    /// <summary>Call AK PostEvent with ID number.</summary>
    public uint PostEvent(uint eventID, GameObject gameObject)
    {
        if (eventID == 0)
            return 0;

        // post event with flags
        return AkSoundEngine.PostEvent(eventID, gameObject);
    }

    /// <summary>Return AkSoundEngine function ExecuteActionOnEvent with the same parameters.</summary>
    public AKRESULT StopEvent(uint eventID, GameObject gameObject, int transitionDuration = 0, AkCurveInterpolation interpolation = AkCurveInterpolation.AkCurveInterpolation_Linear)
    {
        if (eventID == 0)
            return AKRESULT.AK_IDNotFound;

        return AkSoundEngine.ExecuteActionOnEvent(eventID, AkActionOnEventType.AkActionOnEventType_Stop,
            gameObject, transitionDuration, interpolation);
    }

    /// <summary>Return AkSoundEngine function ExecuteActionOnEvent with the same parameters.</summary>
    public AKRESULT StopEvent(string eventName, GameObject gameObject, int transitionDuration = 0, AkCurveInterpolation interpolation = AkCurveInterpolation.AkCurveInterpolation_Linear)
    {
        if (string.IsNullOrEmpty(eventName))
            return AKRESULT.AK_IDNotFound;

        return AkSoundEngine.ExecuteActionOnEvent(eventName, AkActionOnEventType.AkActionOnEventType_Stop,
            gameObject, transitionDuration, interpolation);
    }

    /// <summary>Return PostSubtitleEvent with eventID.</summary>
    public uint PostSubtitleEvent(string eventName, GameObject gameObject)
    {
        if (_lockSubtitle)
        {
            return 0;
        }
        if (string.IsNullOrEmpty(eventName))
            return 0;

        uint posting = AkSoundEngine.PostEvent(eventName, gameObject, (uint)(AkCallbackType.AK_Marker | AkCallbackType.AK_EndOfEvent), OnSubtitleCallback);
        if (posting != 0)
        {
            SubtitlesCount++;
            GameEventManager.DialogStart(gameObject);
        }
        return posting;
    }

    /// <summary>Return PostSubtitleEvent with eventID.</summary>
    public uint PostSubtitleEvent(uint eventID, GameObject gameObject)
    {
        if (_lockSubtitle)
        {
            return 0;
        }
        if (eventID == 0)
        {
            // Nothing to play;
            return 0;
        }
        // post event with flags
        uint posting = AkSoundEngine.PostEvent(eventID, gameObject, 587202599u, OnSubtitleCallback);
        if (posting != 0)
        {
            SubtitlesCount++;
            GameEventManager.DialogStart(gameObject);
        }
        return posting;
    }

    /// <summary>On subtitle post event callback.</summary>
    private void OnSubtitleCallback(object in_cookie, AkCallbackType in_type, object in_info)
    {
        if ((in_type & AkCallbackType.AK_Marker) != 0)
        {
            AkCallbackManager.AkMarkerCallbackInfo markerInfo = (AkCallbackManager.AkMarkerCallbackInfo)in_info;
            SubtitlesManager.Instance.PostSubtitle(LocalizationManager.Instance.GetText(markerInfo.strLabel));
        }
        if ((in_type & AkCallbackType.AK_EndOfEvent) != 0)
        {
            SubtitlesCount--;
            if (SubtitlesCount <= 0)
            {
                SubtitlesManager.Instance.StopSubtitle();
            }
            GameEventManager.DialogEnd();
        }
    }

    /// <summary>Call AK PostSpawnEvent with same parameters.</summary>
    public AkSpawnEvent PostSpawnEvent(uint eventID, Vector3 position)
    {
        if (eventID == 0)
            return null;

        return AkSpawnEvent.PostSpawnEvent(eventID, position, 1f);
    }

    /// <summary>Sets the value of RTPC.</summary>
    public AKRESULT SetRTPC(uint rtpcID, float value, GameObject target = null, int duration = 0, AkCurveInterpolation interpolation = AkCurveInterpolation.AkCurveInterpolation_Linear)
    {
        return AkSoundEngine.SetRTPCValue(rtpcID, value, target, duration, interpolation);
    }

    /// <summary>Gets the value of RTPC on a GameObject. Returns 0 if error.</summary>
    public float GetRTPC(uint rtpcID, GameObject target = null)
    {
        float value = 0f;
        int valueType = (target == null) ? 1 : 2; // 0: no value, 1: global (target parameter ignored), or 2: game object specific - see AkSoundEngine documentation on AK::SoundEngine::GetRTPCValue
        AKRESULT result = AkSoundEngine.GetRTPCValue(rtpcID, target, 0, out value, ref valueType);
        if (result == AKRESULT.AK_Success)
        {
            return value;
        }
        Debug.LogWarning("SoundManager: cannot find RTPC", this);
        return 0f;
    }

    /// <summary>Use DontDestroyOnLoad.</summary>
    public override bool IsDontDestroyOnLoad()
    {
        return true;
    }

    public GameObject AkOneShotPrefab;

    bool _ccm = false;
}
