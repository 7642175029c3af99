/*
 * Keeps the player's saved progress and the run in progress in one singleton that reports itself
 * as kept across scene loads, and moves between scenes by way of a loading scene. Init subscribes
 * to game events and asks the save manager for the global data. When that load finishes, or when
 * no save exists, callbacks queued through GlobalGameManagerReady run once. Story, practice,
 * speedrun and test starts each fill _currentGameMode and _currentGameData before asking
 * GameEventManager for the level's scene. Finishing a level or run writes unlocks, statistics,
 * rankings and speedrun records into _globalGameData and calls Save. LoadingCoroutine steps
 * LoadingState through LoadingLevel, BuildingLevel and LevelReady, and LoadingPercent reports
 * progress from the scene load or from loading threads that other code registers by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine.SceneManagement;
using System.IO.Compression;

public class GlobalGameManager : UnitySingleton<GlobalGameManager>
{
    #region Properties

    /// <summary>
    /// Written only through the GlobalGameState property, so GameStateChanged fires on every real
    /// change.
    /// </summary>
    private GlobalGameState _gameState;
    private GlobalGameDataInfo _globalGameData;
    /// <summary>
    /// Set by SelectGameSlot and kept until another slot is selected. StartPractice, StartSpeedrun
    /// and LoadTestLevel do not clear it.
    /// </summary>
    private GameSlotInfo _currentGameSlot;
    /// <summary>
    /// For story play Continue points this at the slot's own _gameData, so progress written here
    /// lands in the slot and is persisted by Save. Practice, speedrun and test runs get a fresh
    /// object that belongs to no slot.
    /// </summary>
    private GameDataInfo _currentGameData;
    private GameMode _currentGameMode;
    /// <summary>
    /// Starts at LevelReady so that Continue, which requires this state, works before any load has
    /// run.
    /// </summary>
    private LoadingState _loadingState = LoadingState.LevelReady;

    public LevelsData _levels;
    /// <summary>
    /// Built by Load from the rankings file, keyed by ending and then difficulty. Only the Story or
    /// the StoryAvenger section is used, chosen by a build flag.
    /// </summary>
    public Dictionary<GameEnding, Dictionary<GameDifficulty, ScoreReference>> _storyScoreReferences;
    /// <summary>
    /// Built by Load from the Practice section of the rankings file, keyed by the level ID given in
    /// that file.
    /// </summary>
    public Dictionary<string, Dictionary<GameDifficulty, ScoreReference>> _practiceScoreReferences;

    [NonSerialized]
    public EngagementPopupType PopupType;
    private bool alreadyGoingToEngagementScreen = false;
    private GUIStyle guiStyle;
    private bool _isGlobalGameManagerReady;
    public GameObject _globalPrefab;

    /// <summary>
    /// Read by CheckDLCBossStates, which returns true only when this is set and the purchase
    /// feedback has not yet been recorded.
    /// </summary>
    [NonSerialized]
    public bool oneMoreFightBoughtDuringSession;
    /// <summary>
    /// Reset at the start of each Update, so a frame that changes both fullscreen and resolution
    /// starts only one cursor reset.
    /// </summary>
    private bool _triggered;
    /// <summary>
    /// Last seen settings values. The initial false and zero vector make the first Update start a
    /// cursor reset whenever the stored settings differ from these defaults.
    /// </summary>
    private bool _fullscreen;
    private Vector2 _resolution;
    /// <summary>
    /// Starts true. LoadingCoroutine refuses to reach LevelReady while this is false.
    /// </summary>
    private bool _lastFocus = true;
    /// <summary>
    /// Non-null only from the start of the target scene load until it has activated. LoadingPercent
    /// reads it during LoadingLevel.
    /// </summary>
    private AsyncOperation _loadingOperation;
    /// <summary>
    /// Sound pause state captured when focus is lost, so regaining focus does not unpause audio
    /// that was already paused before.
    /// </summary>
    private bool _previousPause;
    public string userCountryCode = string.Empty;

    [NonSerialized]
    public bool enterButtonIsCross = true;
    /// <summary>
    /// Named progress entries weighted by estimated time. LoadingCoroutine clears the entries
    /// before and again at scene activation, and Dictionary.Add throws if a name is registered
    /// twice between clears.
    /// </summary>
    private Dictionary<string, LoadingThreadData> _loadingThreads = new Dictionary<string, LoadingThreadData>();

    #endregion

    #region Events

    public event Action<GlobalGameState> GameStateChanged;
    public event Action<LoadingState, LoadingState> LoadingStateChanged;
    public event Action OnAllSlotsLoaded;
    public event Action<GameSlotInfo> OnSlotLoaded;
    public event Action OnRequestEngagementScreen;
    public event Action OnGlobalGameManagerReloaded;
    /// <summary>
    /// One-shot queue. It is set to null after it fires, so each callback runs at most once.
    /// </summary>
    private event Action OnGlobalGameManagerReady;
    public event Action<int> OnSlotSelected;
    public event Action<int> OnSlotDeleted;

    #endregion

    #region MonoBehaviour Methods
    
    /// <summary>
    /// Static, so it can still be read during teardown after the instance is gone.
    /// </summary>
    private static bool _isClosing = false;
    
    #endregion

    #region Getter / Setter

    public GlobalGameState GlobalGameState
    {
        get { return _gameState; }
        // Assigns first and then fires, so listeners receive the new value and read the same value
        // back from the property.
        protected set
        {
            if (_gameState != value)
            {
                _gameState = value;
                if (GameStateChanged != null)
                {
                    GameStateChanged(_gameState);
                }
            }
        }
    }

    public LoadingState LoadingState
    {
        get { return _loadingState; }
        // Fires before the field is assigned. Listeners get the old and the new state as
        // arguments, but reading LoadingState inside the handler still returns the old state.
        protected set
        {
            if (_loadingState != value)
            {
                if (LoadingStateChanged != null)
                {
                    LoadingStateChanged(_loadingState, value);
                }
                _loadingState = value;
            }
        }
    }

    public GlobalGameDataInfo GlobalGameData
    {
        get
        {
            return _globalGameData;
        }
    }

    public GameSlotInfo CurrentGameSlot
    {
        get
        {
            return _currentGameSlot;
        }
    }

    public GameDataInfo CurrentGameData
    {
        get
        {
            return _currentGameData;
        }
    }

    public GameMode CurrentGameMode
    {
        get
        {
            return _currentGameMode;
        }
    }

    /// <summary>
    /// Runs the callback at once if loading already finished. Otherwise it is queued and runs when
    /// GlobalGameManagerReady or GlobalGameManagerReloaded fires.
    /// </summary>
    public void GlobalGameManagerReady(Action callback)
    {
        if (_isGlobalGameManagerReady)
        {
            callback();
        }
        else
        {
            OnGlobalGameManagerReady += callback;
        }
    }

    /// <summary>
    /// Each new thread starts at 0 percent and counts toward ThreadsProgress with estimatedTime as
    /// its weight.
    /// </summary>
    public void AddLoadingThread(string name, float estimatedTime)
    {
        _loadingThreads.Add(name, new LoadingThreadData(estimatedTime));
    }

    /// <summary>
    /// Unknown names are ignored. A caller reporting 1f still leaves 0.9, so the BuildingLevel wait
    /// in LoadingCoroutine keeps looping until CloseLoadingThread runs.
    /// </summary>
    public void UpdateLoadingThread(string name, float percent)
    {
        if (_loadingThreads.ContainsKey(name))
        {
            _loadingThreads[name].percent = Mathf.Min(percent, 0.9f); // No te pases del 90% para obligar a cerrarlo manualmente
        }
    }

    /// <summary>
    /// This is the only way a thread reaches 1. Unknown names are ignored.
    /// </summary>
    public void CloseLoadingThread(string name)
    {
        if (_loadingThreads.ContainsKey(name))
        {
            _loadingThreads[name].percent = 1;
        }
    }

    public bool IsLevelReady
    {
        get { return GlobalGameState == GlobalGameState.Level; }
    }
    
    #endregion
    
    #region Initialize

    /// <summary>
    /// The handlers are subscribed before Load, because Load can finish and fire readiness
    /// synchronously when no save file exists. The initial GlobalGameState comes from whether the
    /// menu is the active scene.
    /// </summary>
    public override void
        Init()
    {
        base.Init();
        GameEventManager.OnRequestChangeGameState += OnRequestChangeGameState;
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnChangeGameSubState += OnChangeGameSubState;
        GameEventManager.OnChangeScene += OnSceneChanged;
        Load();
        // Detaching makes this a root object, which Unity requires for an object kept across scene
        // loads.
        transform.parent = null;
        GlobalGameState = Helper.IsGameInMainMenu() ? GlobalGameState.MainMenu : GlobalGameState.Level;
        CheckPS4LoggedUser();
        CheckEnterButtonAssignment();
        ResetVSync();
        StartCoroutine(PawnStateFactory.PrepareInfoDict());
    }

    /// <summary>
    /// Mirrors Load but fires the reloaded path. The ready flag is cleared first, so callbacks
    /// registered while the file loads are queued rather than run against stale data. Score
    /// references are not rebuilt.
    /// </summary>
    public void Reload()
    {
        _isGlobalGameManagerReady = false;
        NORRELIAFileInfo norreLiaFileInfo = UnitySingleton<SaveManager>.Instance.FileFactory.CreateGlobalGameData();
        if (UnitySingleton<SaveManager>.Instance.Exist(norreLiaFileInfo))
        {
            // The callback is attached before Load is requested, so it is in place whether the
            // save manager completes at once or later.
            norreLiaFileInfo.LoadedCallback += delegate(object loadedData)
            {
                _globalGameData = (loadedData as GlobalGameDataInfo);
                ReloadAllGameSlot();
            };
            UnitySingleton<SaveManager>.Instance.Load(norreLiaFileInfo);
        }
        else
        {
            // With no save file, fresh data is used, and demo builds get every practice level
            // unlocked before readiness is signalled.
            _globalGameData = new GlobalGameDataInfo();
            if (Tweakables.instance.buildParameters.IsBuildDemo())
            {
                UnlockAllPracticeLevels();
            }
            GlobalGameManagerReloaded();
        }
    }

    /// <summary>
    /// Unsubscribes from GameEventManager's events so they stop calling into a destroyed instance.
    /// </summary>
    private void OnDestroy()
    {
        GameEventManager.OnRequestChangeGameState -= OnRequestChangeGameState;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnChangeGameSubState -= OnChangeGameSubState;
        GameEventManager.OnChangeScene -= OnSceneChanged;
    }
    
    private void CheckEnterButtonAssignment()
    {
        
    }

    private void CheckPS4LoggedUser()
    {
        
    }

    private void ResetVSync()
    {
    }
    
    #endregion
    
    #region Update
    /// <summary>
    /// Polls the graphics settings every frame and restarts the cursor lock once when fullscreen or
    /// the preferred resolution changes.
    /// </summary>
    private void Update()
    {
        _triggered = false;
        if (_fullscreen != SettingsManager.Instance.Data._graphicsSettings.FullScreen)
        {
            StartCoroutine(ResetCursorLockStateNextFrame());
            _fullscreen = SettingsManager.Instance.Data._graphicsSettings.FullScreen;
            _triggered = true;
        }
        if (_resolution != SettingsManager.Instance.Data._graphicsSettings.PreferredResolution)
        {
            if (!_triggered)
            {
                StartCoroutine(ResetCursorLockStateNextFrame());
            }
            _resolution = SettingsManager.Instance.Data._graphicsSettings.PreferredResolution;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        OnChangeFocus(focus);
    }
    #endregion
    
    #region Game Events

    /// <summary>
    /// Releases the cursor for one frame and then confines it again, so confinement is reapplied
    /// after the display change has taken effect.
    /// </summary>
    private IEnumerator ResetCursorLockStateNextFrame()
    {
        Cursor.lockState = CursorLockMode.None;
        yield return null;
        Cursor.lockState = CursorLockMode.Confined;
    }

    /// <summary>
    /// Records resume points only for a selected slot in non-demo builds, and only for path states
    /// and the four named states. Each recorded change is saved at once, so Continue resumes from
    /// the last recorded state.
    /// </summary>
    private void OnRequestChangeGameState(GameState state)
    {
        if (_currentGameSlot != null && !Tweakables.instance.buildParameters.IsBuildDemo())
        {
            if (GameManager.IsGameStatePath(state) || state == GameState.Arena || state == GameState.Outro || state == GameState.WingEndingCutscene || state == GameState.FreeWorldPart2)
            {
                _currentGameSlot._gameData._currentGameState = state;
                Save();
            }
        }
    }

    private void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
    }

    private void OnChangeGameSubState(GameSubState gameSubState)
    {
    }

    /// <summary>
    /// Stops any running iTween tweens so they do not keep acting on objects from the scene being
    /// left.
    /// </summary>
    private void OnSceneChanged()
    {
        if (iTween.Count() > 0)
        {
            iTween.Stop();
        }
        ResetVSync();
    }
    #endregion

    #region Game Management

    /// <summary>
    /// Notifies scene listeners before switching state, then loads the menu scene through the
    /// loading scene.
    /// </summary>
    public void GoToMainMenu()
    {
        GameEventManager.NotifyOnChangeScene();
        GlobalGameState = GlobalGameState.MainMenu;
        StartCoroutine(LoadingCoroutine("ScenesMenu"));
    }

    public void GoToEngagementScreen(EngagementPopupType popupType)
    {
    }

    public void GoToSpeedrunFinalScreen()
    {
        GameEventManager.NotifyOnChangeScene();
        StartCoroutine(LoadingCoroutine("EndSpeedrunMenu"));
    }

    /// <summary>
    /// Practice is refused here because StartPractice handles it. The slot id reuses the current
    /// slot index, or 0 when none is set (-1). Story starts at the first level's own start state,
    /// and other modes start in Arena.
    /// </summary>
    public void NewGame(GameMode mode, GameDifficulty difficulty)
    {
        if (mode == GameMode.Practice)
        {
            return;
        }
        LevelDescription levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels.GetFirst();
        GameSlotInfo gameSlotInfo = new GameSlotInfo();
        gameSlotInfo._id = ((_globalGameData._currentGameSlot != -1) ? _globalGameData._currentGameSlot : 0);
        gameSlotInfo._gameData._currentLevel = levelDescription.ID;
        gameSlotInfo._gameData._currentGameState = ((mode == GameMode.Story) ? levelDescription.startGameState : GameState.Arena);
        gameSlotInfo._gameData._gameDifficulty = difficulty;
        gameSlotInfo._gameData._gameMode = mode;
        // Selecting before AddSlot makes this the current slot. AddSlot then stores it under its
        // id, replacing any slot already there.
        SelectGameSlot(gameSlotInfo);
        AddSlot(gameSlotInfo);
        // Continue does nothing unless LoadingState is LevelReady, so a new game requested during
        // a load creates the slot without changing scene.
        Continue();
    }

    /// <summary>
    /// Requires a selected slot whose level exists and no load in progress. Otherwise nothing
    /// happens.
    /// </summary>
    public void Continue()
    {
        if (_currentGameSlot != null && _levels.Exist(_currentGameSlot._gameData._currentLevel) && LoadingState == LoadingState.LevelReady)
        {
            _currentGameMode = _currentGameSlot._gameData._gameMode;
            // Shares the slot's data object instead of copying it, so later writes to
            // _currentGameData update the slot.
            _currentGameData = _currentGameSlot._gameData;
            LevelDescription levelDescription = _levels[_currentGameSlot._gameData._currentLevel];
            GameEventManager.ChangeScene(levelDescription._sceneName);
        }
    }

    // This method check the status of the downloadable content of the bossrush
    // If the dlc is downloaded, it unlock the bosses
    public bool CheckDLCBossStates(DLCState currentState)
    {
        // The return variable is used to notify the gameplaymenu that we have bought the DLC in this session.
        // bought the DLC during menu gamplay
        bool returnvar = false;

        // Any state other than INSTALLED changes nothing and returns false.
        if (currentState == DLCState.INSTALLED)
        {
            // The recorded feedback entry makes this true at most once per global data, and only
            // when the purchase happened this session.
            if (!GlobalGameData.uiFeedbacks.IsUIFeedbackAlreadyAdded("DLCBOUGHT") && oneMoreFightBoughtDuringSession)
            {
                returnvar = true;
                GlobalGameData.uiFeedbacks.TryToAddUIFeedback("DLCBOUGHT");
            }

            // Unlocks the first bonus boss at Medium with no statistics.
            if (!GlobalGameData._unlockedLevels.ContainsKey("AVENGER"))
            {
                GlobalGameData.RecordBoss("AVENGER", GameDifficulty.Medium, null);
            }

            if (!GlobalGameData._unlockedLevels.ContainsKey("BERNARD"))
            {
                // The second bonus boss needs recorded statistics for the first at Medium or Hard.
                // This method does not save, so callers must call Save.
                if (GlobalGameData._unlockedLevels[("AVENGER")]._statistics.ContainsKey(GameDifficulty.Medium) || GlobalGameData._unlockedLevels[("AVENGER")]._statistics.ContainsKey(GameDifficulty.Hard))
                {
                    GlobalGameData.RecordBoss("BERNARD", GameDifficulty.Medium, null);
                    GlobalGameData.uiFeedbacks.TryToAddUIFeedback("BERNARD");
                }
            }
        }
        return returnvar;
    }

    /// <summary>
    /// An unknown level ID yields no description, and nothing happens. The run data is fresh and
    /// tied to no slot.
    /// </summary>
    public void StartPractice(string levelID, GameDifficulty difficulty)
    {
        LevelDescription levelDescription;
        if ((levelDescription = _levels[levelID]) != null)
        {
            _currentGameMode = GameMode.Practice;
            _currentGameData = new GameDataInfo();
            _currentGameData._currentGameState = GameState.Arena;
            _currentGameData._currentLevel = levelID;
            _currentGameData._gameDifficulty = difficulty;
            _currentGameData._gameMode = GameMode.Practice;
            // Copies the stored best for this difficulty as it was before the run, or stores null
            // when none exists. FinishPracticeLevel may replace the stored value afterwards.
            if (_globalGameData._unlockedLevels.ContainsKey(levelID))
            {
                if (_globalGameData._unlockedLevels[levelID]._statistics.ContainsKey(difficulty))
                {
                    _globalGameData._unlockedLevels[levelID]._lastStatisticsBeforeNewPractice = new Statistics(_globalGameData._unlockedLevels[levelID]._statistics[difficulty]);
                }
                else
                {
                    _globalGameData._unlockedLevels[levelID]._lastStatisticsBeforeNewPractice = null;
                }
            }
            GameEventManager.ChangeScene(levelDescription._sceneName);
        }
    }

    /// <summary>
    /// Always starts at the first level in Arena at the chosen difficulty.
    /// </summary>
    public void StartSpeedrun(GameDifficulty difficulty)
    {
        LevelDescription levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels.GetFirst();
        if (levelDescription != null)
        {
            _currentGameMode = GameMode.Speedrun;
            _currentGameData = new GameDataInfo();
            _currentGameData._currentGameState = GameState.Arena;
            _currentGameData._currentLevel = levelDescription.ID;
            _currentGameData._gameDifficulty = difficulty;
            _currentGameData._gameMode = GameMode.Speedrun;
            GameEventManager.ChangeScene(levelDescription._sceneName);
        }
    }

    /// <summary>
    /// Uses the scene name as the level ID, mode None and Medium difficulty. The game state is left
    /// at GameDataInfo's default.
    /// </summary>
    public void LoadTestLevel(string level)
    {
        _currentGameMode = GameMode.None;
        _currentGameData = new GameDataInfo();
        _currentGameData._currentLevel = level;
        _currentGameData._gameDifficulty = GameDifficulty.Medium;
        GameEventManager.ChangeScene(level);
    }

    /// <summary>
    /// A null scene name is ignored. Otherwise the state switches to Level before the loading
    /// coroutine starts.
    /// </summary>
    public void LoadLevel(string level)
    {
        if (level != null)
        {
            GlobalGameState = GlobalGameState.Level;
            StartCoroutine(LoadingCoroutine(level));
        }
    }

    /// <summary>
    /// Acts only for a practice run on an unlocked level. The first finish at a difficulty stores
    /// the run as is.
    /// </summary>
    public void FinishPracticeLevel()
    {
        if (CurrentGameMode == GameMode.Practice && CurrentGameData != null && _globalGameData._unlockedLevels.ContainsKey(CurrentGameData._currentLevel))
        {
            if (_globalGameData._unlockedLevels[CurrentGameData._currentLevel]._statistics.ContainsKey(CurrentGameData._gameDifficulty))
            {
                // An existing record is replaced by Statistics.Min of the run and the stored
                // value. The bonus boss check runs only on this path, where a record already
                // existed.
                Statistics storedStatistics = _globalGameData._unlockedLevels[CurrentGameData._currentLevel]._statistics[CurrentGameData._gameDifficulty];
                _globalGameData._unlockedLevels[CurrentGameData._currentLevel]._statistics[CurrentGameData._gameDifficulty] = Statistics.Min(CurrentGameData._currentStatistics, storedStatistics);
                CheckDLCBossStates(UnitySingleton<SocialManager>.Instance.GetBernardDLCState());
            }
            else
            {
                _globalGameData._unlockedLevels[CurrentGameData._currentLevel]._statistics.Add(CurrentGameData._gameDifficulty, CurrentGameData._currentStatistics);
            }
            Save();
        }
    }

    /// <summary>
    /// Walks the level list with GetFirst and GetNext until the description converts to false, and
    /// unlocks each practice-available level at Medium with no statistics.
    /// </summary>
    public void UnlockAllPracticeLevels()
    {
        LevelDescription levelDescription = _levels.GetFirst();
        while ((bool)levelDescription)
        {
            if (levelDescription._practiceAvailable)
            {
                _globalGameData.RecordBoss(levelDescription.ID, GameDifficulty.Medium, null);
            }
            levelDescription = _levels.GetNext(levelDescription.ID);
        }
    }

    // Returns true if the player has beaten story with any ending, then sets in variable bestRanking the best Ranking obtained with any difficulty
    public bool HasFinishedStory(out GameRanking.Rank bestRanking, bool furiAndFurierOnly = true)
    {       
        // Checks the first two endings (indices 0 and 1) at Medium and Hard, and at Easy only when
        // furiAndFurierOnly is false. Ranks are compared by their integer values, starting from
        // NONE.
        bestRanking = GameRanking.Rank.NONE;
        if (_globalGameData._bestRanking != null)
        {
            for (int i = 0; i < 2; i++)
            {         
                if(!furiAndFurierOnly && _globalGameData._bestRanking[i][(int)GameDifficulty.Easy] != null) // write it as this way for the cases where we introduce more difficulties. We don't necesarily need to start with Easy
                {
                    // Example: a Medium rank with value 2 for ending 0 and a Hard rank with value
                    // 3 for ending 1 leave bestRanking at 3.
                    bestRanking = (GameRanking.Rank)Mathf.Max((int)bestRanking, (int)_globalGameData._bestRanking[i][(int)GameDifficulty.Easy].globalRank);
                }
                if(_globalGameData._bestRanking[i][(int)GameDifficulty.Medium] != null)
                {
                    bestRanking = (GameRanking.Rank)Mathf.Max((int)bestRanking, (int)_globalGameData._bestRanking[i][(int)GameDifficulty.Medium].globalRank);
                }
                if(_globalGameData._bestRanking[i][(int)GameDifficulty.Hard] != null)
                {
                    bestRanking = (GameRanking.Rank)Mathf.Max((int)bestRanking, (int)_globalGameData._bestRanking[i][(int)GameDifficulty.Hard].globalRank);
                }
            }
        }
        return bestRanking != GameRanking.Rank.NONE;
    }

    /// <summary>
    /// Only the Medium record counts. Both outputs stay -1 when no such record exists.
    /// </summary>
    public bool HasFinishedSpeedrun(out float bestTime, out int bestHits)
    {
        bestTime = -1;
        bestHits = -1;
        if (_globalGameData._bestSpeedrun != null && _globalGameData._bestSpeedrun.ContainsKey(GameDifficulty.Medium))
        {
            bestTime = _globalGameData._bestSpeedrun[GameDifficulty.Medium].TotalTime;
            bestHits = _globalGameData._bestSpeedrun[GameDifficulty.Medium].TotalHits;
            return true;
        }
        return false;
    }

    public void RecordBoss(string level, GameDifficulty gameDifficulty, Statistics statistics)
    {
        _globalGameData.RecordBoss(level, gameDifficulty, statistics);
    }

    /// <summary>
    /// Marks the finished level unlocked at Medium. In speedrun mode, the session time, hits and KO
    /// from GameManager replace this level's entry in the run data.
    /// </summary>
    public void GoToNextLevel()
    {
        _globalGameData.RecordBoss(_currentGameData._currentLevel, GameDifficulty.Medium, null);
        if (CurrentGameMode == GameMode.Speedrun && GameManager.IsAvailable())
        {
            Statistics statistics = new Statistics();
            statistics._time = UnitySingleton<GameManager>.Instance.SessionTime;
            statistics._hits = UnitySingleton<GameManager>.Instance.BossHits;
            statistics._KO = UnitySingleton<GameManager>.Instance.BossKO;
            _currentGameData._currentSpeedrunData.ReplaceStatistics(_currentGameData._currentLevel, statistics);
        }
        // The inner loop skips levels that are not speedrun-available, in speedrun mode only. The
        // outer loop skips AVENGER and BERNARD in every mode. Example: if the next level is
        // AVENGER, the outer loop repeats from AVENGER.
        LevelDescription levelDescription = _levels[_currentGameData._currentLevel];
        do
        {
            do
            {
                levelDescription = _levels.GetNext(levelDescription.ID);
            }
            while (levelDescription != null && (CurrentGameMode == GameMode.Speedrun && !levelDescription._speedrunAvailable));
        }
        while (levelDescription != null && (levelDescription.ID == "AVENGER" || levelDescription.ID == "BERNARD"));
        if (levelDescription != null)
        {
            // Story resumes at the level's own start state and other modes at Arena. Because story
            // data is the slot's data, the Save that follows persists the new level.
            _currentGameData._currentGameState = ((_currentGameData._gameMode != GameMode.Story) ? GameState.Arena : levelDescription.startGameState);
            _currentGameData._currentTime = 0;
            _currentGameData._currentLevel = levelDescription.ID;
            Save();
            GameEventManager.ChangeScene(levelDescription._sceneName);
        }
        else if (CurrentGameMode == GameMode.Speedrun)
        {
            GoToSpeedrunFinalScreen();
        }
        else
        {
            GoToMainMenu();
        }
    }

    /// <summary>
    /// The speedrun branch of FinishStory records the result under the Rebel ending. Scores are
    /// reported next, and the menu is then told to open the rankings.
    /// </summary>
    public void FinishSpeedrun()
    {
        FinishStory(GameEnding.Rebel);
        TryToReportEndSpeedRunScores();
        FirstMenu._openRanking = true;
    }

    /// <summary>
    /// A Wing ending with a slot resets the slot to LAW with fresh statistics, saves and returns,
    /// so no ranking is recorded. A Wing ending without a slot falls through.
    /// </summary>
    public void FinishStory(GameEnding ending)
    {
        if (ending == GameEnding.Wing)
        {
            if (_currentGameSlot != null)
            {
                _currentGameSlot._gameData._currentLevel = "LAW";
                _currentGameSlot._gameData._currentGameState = _levels["LAW"].startGameState;
                _currentGameSlot._gameData._currentStatistics = new Statistics();
                _currentGameSlot._gameData._difficultyChanged = false;
                _currentGameSlot._gameData._currentTime = 0;
                Save();
                return;
            }
        }
        else if (_currentGameData._gameDifficulty != GameDifficulty.Easy && _globalGameData.bestGameEndDifficulty != GameDifficulty.Hard)
        {
            _globalGameData.bestGameEndDifficulty = _currentGameData._gameDifficulty;
        }
        // Runs where the difficulty was changed record no ranking or speedrun result and send no
        // FinishRun event.
        if (!_currentGameData._difficultyChanged)
        {
            if (_currentGameMode == GameMode.Story)
            {
                // One ranking is kept per ending and difficulty. GameRanking.BestOf merges a new
                // result with an existing one.
                GameRanking gameRanking = new GameRanking(_currentGameData._currentStatistics, ending, _currentGameData._gameDifficulty);
                if (_globalGameData._bestRanking[((int)ending)][((int)_currentGameData._gameDifficulty)] == null)
                {
                    _globalGameData._bestRanking[((int)ending)][((int)_currentGameData._gameDifficulty)] = gameRanking;
                }
                else
                {
                    _globalGameData._bestRanking[((int)ending)][((int)_currentGameData._gameDifficulty)] = GameRanking.BestOf(_globalGameData._bestRanking[((int)ending)][((int)_currentGameData._gameDifficulty)], gameRanking);
                }
                // The first story finish above Easy unlocks speedrun, queues three UI feedback
                // entries and rechecks the bonus bosses.
                if (_currentGameData._gameDifficulty != GameDifficulty.Easy && !_globalGameData._speedrunUnlocked)
                {
                    _globalGameData._speedrunUnlocked = true;
                    _globalGameData.uiFeedbacks.TryToAddUIFeedback("RANKING");
                    _globalGameData.uiFeedbacks.TryToAddUIFeedback("HARD");
                    _globalGameData.uiFeedbacks.TryToAddUIFeedback("SPEEDRUN");
                    CheckDLCBossStates(UnitySingleton<SocialManager>.Instance.GetBernardDLCState());
                }
                GameEventManager.FinishRun(_currentGameMode, ending, _currentGameData._gameDifficulty, gameRanking, new Statistics(_currentGameData._currentStatistics), null);
            }
            else if (_currentGameMode == GameMode.Speedrun)
            {
                // Only difficulties at or above Medium in enum order keep a speedrun record.
                if (_currentGameData._gameDifficulty >= GameDifficulty.Medium)
                {
                    if (!GlobalGameData._bestSpeedrun.ContainsKey(_currentGameData._gameDifficulty))
                    {
                        // A copy is stored, so later changes to the current run data cannot alter
                        // the record.
                        GlobalGameData._bestSpeedrun.Add(_currentGameData._gameDifficulty, _currentGameData._currentSpeedrunData.ToCopy());
                    }
                    else
                    {
                        GlobalGameData._bestSpeedrun[_currentGameData._gameDifficulty] = GlobalSpeedrunData.BestSpeedrun(GlobalGameData._bestSpeedrun[_currentGameData._gameDifficulty], _currentGameData._currentSpeedrunData);
                    }
                }
                GameEventManager.FinishRun(GameMode.Speedrun, ending, _currentGameData._gameDifficulty, null, new Statistics(_currentGameData._currentStatistics), _currentGameData._currentSpeedrunData.ToCopy());
            }
        }
        // A Rebel story finish starts the slot over at LAW with fresh statistics.
        if (_currentGameSlot != null && _currentGameMode == GameMode.Story && ending == GameEnding.Rebel)
        {
            _currentGameSlot._gameData._currentLevel = "LAW";
            _currentGameSlot._gameData._currentGameState = ((CurrentGameMode == GameMode.Story) ? _levels["LAW"].startGameState : GameState.Arena);
            _currentGameSlot._gameData._currentStatistics = new Statistics();
            // Medium or Hard with no change becomes Hard, Easy becomes Medium, and anything else
            // is kept. Example: Medium changed mid-run stays Medium.
            _currentGameSlot._gameData._gameDifficulty = ((_currentGameSlot._gameData._gameDifficulty >= GameDifficulty.Medium && !_currentGameSlot._gameData._difficultyChanged) ? GameDifficulty.Hard : ((_currentGameSlot._gameData._gameDifficulty != GameDifficulty.Easy) ? _currentGameSlot._gameData._gameDifficulty : GameDifficulty.Medium));
            _currentGameSlot._gameData._difficultyChanged = false;
            _currentGameSlot._gameData._currentTime = 0;
        }
        // Saves on every path that reaches here, whether or not a ranking was recorded.
        Save();
    }

    public void TryToReportEndSpeedRunScores()
    {
        this.ReportEndSpeedRunScores();
    }

    private void OnGotUserCountryCode(bool success)
    {
    }

    /// <summary>
    /// Time is divided by the social manager's multiplier and truncated to long. Hits are sent as
    /// they are. Both reports are asynchronous, and their result is not checked here.
    /// </summary>
    public void ReportEndSpeedRunScores()
    {
        UnitySingleton<SocialManager>.Instance.AsyncReportScore((long)(_currentGameData._currentSpeedrunData.TotalTime / UnitySingleton<SocialManager>.Instance.GetTimeMultiplierForSeconds()), RankingsMenu.GetLeaderboardID(RankType.TIMES));
        UnitySingleton<SocialManager>.Instance.AsyncReportScore((long)_currentGameData._currentSpeedrunData.TotalHits, RankingsMenu.GetLeaderboardID(RankType.HITS));
    }

    public void AskUserToSignIntoPSN()
    {
    }

    public void OnScoreReportPSNDialogConfirmed()
    {
        TryToReportEndSpeedRunScores();
    }

    #endregion

    #region Save

    /// <summary>
    /// Readiness is signalled from the load callback or, with no save, at once. In the no-save case
    /// that happens before the score references below are built, so ready callbacks must not rely
    /// on them.
    /// </summary>
    private void Load()
    {
        NORRELIAFileInfo norreLiaFileInfo = UnitySingleton<SaveManager>.Instance.FileFactory.CreateGlobalGameData();
        if (UnitySingleton<SaveManager>.Instance.Exist(norreLiaFileInfo))
        {
            norreLiaFileInfo.LoadedCallback += delegate(object loadedData)
            {
                _globalGameData = (loadedData as GlobalGameDataInfo);
                LoadAllGameSlot();
            };
            UnitySingleton<SaveManager>.Instance.Load(norreLiaFileInfo);
        }
        else
        {
            _globalGameData = new GlobalGameDataInfo();
            if (Tweakables.instance.buildParameters.IsBuildDemo())
            {
                UnlockAllPracticeLevels();
            }
            GlobalGameManagerReady();
        }
        _storyScoreReferences = new Dictionary<GameEnding, Dictionary<GameDifficulty, ScoreReference>>();
        _practiceScoreReferences = new Dictionary<string, Dictionary<GameDifficulty, ScoreReference>>();
        string scoringsDirectoryPath = "Data/";
        string scoringsFileName = "rankings";
        // The file nests mode, then submode, then difficulty, then grade, then fields. A value
        // that is not a dictionary throws InvalidCastException in the casts below.
        Dictionary<string, object> scoringObject = Helper.LoadDictionaryFromFile(scoringsDirectoryPath + scoringsFileName);
        foreach (KeyValuePair<string, object> scoringObjectPair in scoringObject)
        {
            Dictionary<string, object> modeRankingDict = (Dictionary<string, object>)scoringObjectPair.Value;
            foreach (KeyValuePair<string, object> modeRankingDictPair in modeRankingDict)
            {
                Dictionary<string, object> submodeRankingDict = (Dictionary<string, object>)modeRankingDictPair.Value;
                Dictionary<GameDifficulty, ScoreReference> difficultyReferences = LoadSubmodeRanking(submodeRankingDict);
                // Exactly one of the Story or StoryAvenger sections is read, depending on
                // includeAvengerInStory. Other top-level keys are ignored except Practice. A
                // repeated ending or level key throws in Add.
                if ((scoringObjectPair.Key.Equals("Story") && !Tweakables.instance.buildParameters.includeAvengerInStory) || (scoringObjectPair.Key.Equals("StoryAvenger") && Tweakables.instance.buildParameters.includeAvengerInStory))
                {
                    if (modeRankingDictPair.Key.Equals("Invasion"))
                    {
                        _storyScoreReferences.Add(GameEnding.Invasion, difficultyReferences);
                    }
                    else if (modeRankingDictPair.Key.Equals("Rebel"))
                    {
                        _storyScoreReferences.Add(GameEnding.Rebel, difficultyReferences);
                    }
                    else
                    {
                        Debug.LogWarning("Unknown submode name in story mode while loading rankings.");
                    }
                }
                else if (scoringObjectPair.Key.Equals("Practice"))
                {
                    _practiceScoreReferences.Add(modeRankingDictPair.Key, difficultyReferences);
                }
            }
        }
    }

    /// <summary>
    /// Only Medium and Hard are kept. Any other key, including Easy, logs a warning and is dropped.
    /// Example: keys Easy, Medium and Hard give one warning and two entries.
    /// </summary>
    private Dictionary<GameDifficulty, ScoreReference> LoadSubmodeRanking(Dictionary<string, object> submodeRankingDict)
    {
        Dictionary<GameDifficulty, ScoreReference> difficultyReferences = new Dictionary<GameDifficulty, ScoreReference>();
        foreach (KeyValuePair<string, object> submodeRankingDictPair in submodeRankingDict)
        {
            ScoreReference scoreReference = LoadRankingScoreReference((Dictionary<string, object>)submodeRankingDictPair.Value);
            GameDifficulty difficulty = GameDifficulty.Easy;
            if (submodeRankingDictPair.Key.Equals("Medium"))
            {
                difficulty = GameDifficulty.Medium;
            }
            else if (submodeRankingDictPair.Key.Equals("Hard"))
            {
                difficulty = GameDifficulty.Hard;
            }
            else
            {
                Debug.LogWarning("Warning: difficulty " + submodeRankingDictPair.Key + " specified in excel rankings is incorrect.");
            }
            if (difficulty != GameDifficulty.Easy)
            {
                difficultyReferences.Add(difficulty, scoreReference);
            }
        }

        return difficultyReferences;
    }

    /// <summary>
    /// Reads the four grade thresholds s, a, b and c. A missing grade logs a warning and leaves
    /// that field at its default.
    /// </summary>
    private ScoreReference LoadRankingScoreReference(Dictionary<string, object> rankingScoreReferenceDict)
    {
        ScoreReference scoreReference = new ScoreReference();
        if (rankingScoreReferenceDict.ContainsKey("s"))
        {
            scoreReference._sGrade = LoadRankingStatistics((Dictionary<string, object>)rankingScoreReferenceDict["s"]);
        }
        else
        {
            Debug.LogWarning("Could not find score reference for rank s during loading.");
        }
        if (rankingScoreReferenceDict.ContainsKey("a"))
        {
            scoreReference._aGrade = LoadRankingStatistics((Dictionary<string, object>)rankingScoreReferenceDict["a"]);
        }
        else
        {
            Debug.LogWarning("Could not find score reference for rank a during loading.");
        }
        if (rankingScoreReferenceDict.ContainsKey("b"))
        {
            scoreReference._bGrade = LoadRankingStatistics((Dictionary<string, object>)rankingScoreReferenceDict["b"]);
        }
        else
        {
            Debug.LogWarning("Could not find score reference for rank b during loading.");
        }
        if (rankingScoreReferenceDict.ContainsKey("c"))
        {
            scoreReference._cGrade = LoadRankingStatistics((Dictionary<string, object>)rankingScoreReferenceDict["c"]);
        }
        else
        {
            Debug.LogWarning("Could not find score reference for rank c during loading.");
        }

        return scoreReference;
    }

    /// <summary>
    /// Time in seconds is 3600·h + 60·m + s + 0.001·ms. Example: h 0, m 2, s 5 and ms 250 give
    /// 125.25. A missing field logs a warning and adds nothing.
    /// </summary>
    private Statistics LoadRankingStatistics(Dictionary<string, object> rankingStatisticsDict)
    {
        Statistics statistics = new Statistics();
        statistics._time = 0f;

        if (rankingStatisticsDict.ContainsKey("h"))
        {
            statistics._time += 3600f * Helper.GetInt(rankingStatisticsDict["h"]);
        }
        else
        {
            Debug.LogWarning("Field hours not found while loading rankings.");
        }

        if (rankingStatisticsDict.ContainsKey("m"))
        {
            statistics._time += 60f * Helper.GetInt(rankingStatisticsDict["m"]);
        }
        else
        {
            Debug.LogWarning("Field minutes not found while loading rankings.");
        }

        if (rankingStatisticsDict.ContainsKey("s"))
        {
            statistics._time += Helper.GetInt(rankingStatisticsDict["s"]);
        }
        else
        {
            Debug.LogWarning("Field seconds not found while loading rankings.");
        }

        if (rankingStatisticsDict.ContainsKey("ms"))
        {
            statistics._time += 0.001f * Helper.GetInt(rankingStatisticsDict["ms"]);
        }
        else
        {
            Debug.LogWarning("Field ms not found while loading rankings.");
        }

        if (rankingStatisticsDict.ContainsKey("ko"))
        {
            statistics._KO = Helper.GetInt(rankingStatisticsDict["ko"]);
        }
        else
        {
            Debug.LogWarning("Field ko not found while loading rankings.");
        }

        if (rankingStatisticsDict.ContainsKey("hits"))
        {
            statistics._hits = Helper.GetInt(rankingStatisticsDict["hits"]);
        }
        else
        {
            Debug.LogWarning("Field hits not found while loading rankings.");
        }

        return statistics;
    }

    /// <summary>
    /// The as cast yields null when the loaded object is not GlobalGameDataInfo. Fresh data
    /// replaces it then, so callers never see null.
    /// </summary>
    private void LoadAllGameSlot()
    {
        if (_globalGameData == null)
        {
            _globalGameData = new GlobalGameDataInfo();
        }
        GlobalGameManagerReady();
    }

    private void ReloadAllGameSlot()
    {
        if (_globalGameData == null)
        {
            _globalGameData = new GlobalGameDataInfo();
        }
        GlobalGameManagerReloaded();
    }

    /// <summary>
    /// Sets the flag before firing, so callbacks registered from inside a handler run at once.
    /// Queued callbacks are then cleared so none runs twice.
    /// </summary>
    private void GlobalGameManagerReady()
    {
        _isGlobalGameManagerReady = true;
        if (OnAllSlotsLoaded != null)
        {
            OnAllSlotsLoaded();
        }
        if (OnGlobalGameManagerReady != null)
        {
            OnGlobalGameManagerReady();
        }
        OnGlobalGameManagerReady = null;
    }

    /// <summary>
    /// Same sequence as GlobalGameManagerReady, with OnGlobalGameManagerReloaded fired between the
    /// slot and the ready notifications.
    /// </summary>
    private void GlobalGameManagerReloaded()
    {
        _isGlobalGameManagerReady = true;
        if (OnAllSlotsLoaded != null)
        {
            OnAllSlotsLoaded();
        }
        if (OnGlobalGameManagerReloaded != null)
        {
            OnGlobalGameManagerReloaded();
        }
        if (OnGlobalGameManagerReady != null)
        {
            OnGlobalGameManagerReady();
        }
        OnGlobalGameManagerReady = null;
    }

    /// <summary>
    /// Registers the id before storing the slot, replacing any earlier slot with the same id. It
    /// does not save.
    /// </summary>
    private void AddSlot(GameSlotInfo slot)
    {
        if (slot != null)
        {
            GlobalGameData.AddGameSlot(slot._id);
            GlobalGameData.GameSlots[slot._id] = slot;
            if (OnSlotLoaded != null)
            {
                OnSlotLoaded(slot);
            }
        }
    }

    /// <summary>
    /// Only a non-negative index that is registered in AllGameSlot is selected.
    /// </summary>
    public void SelectCurrentSlot()
    {
        if (GlobalGameData._currentGameSlot >= 0 && _globalGameData.AllGameSlot.Contains(GlobalGameData._currentGameSlot))
        {
            SelectGameSlot(GlobalGameData.GameSlots[GlobalGameData._currentGameSlot]);
        }
    }

    /// <summary>
    /// A null slot clears the current slot but leaves the stored index unchanged and fires no
    /// event.
    /// </summary>
    public void SelectGameSlot(GameSlotInfo gameSlot)
    {
        _currentGameSlot = gameSlot;
        if (_currentGameSlot != null)
        {
            GlobalGameData._currentGameSlot = gameSlot._id;
            if (OnSlotSelected != null)
            {
                OnSlotSelected(gameSlot._id);
            }
        }
    }

    public bool IsFreeSlot(int id)
    {
        return !GlobalGameData.AllGameSlot.Contains(id);
    }

    /// <summary>
    /// A missing or null slot yields a new empty slot carrying the id. That slot is not registered
    /// or stored.
    /// </summary>
    public GameSlotInfo GetGameSlot(int id)
    {
        GameSlotInfo gameSlotInfo = null;
        if (GlobalGameData.AllGameSlot.Contains(id))
        {
            gameSlotInfo = GlobalGameData.GameSlots[id];
        }
        if (gameSlotInfo == null)
        {
            gameSlotInfo = new GameSlotInfo();
            gameSlotInfo._id = id;
        }
        return gameSlotInfo;
    }

    /// <summary>
    /// Writes the whole global data object in one file, which includes the slots that AddSlot
    /// stores in it.
    /// </summary>
    public void Save()
    {
        NORRELIAFileInfo norreLiaFileInfo = UnitySingleton<SaveManager>.Instance.FileFactory.CreateGlobalGameData();
        norreLiaFileInfo._data = _globalGameData;
        UnitySingleton<SaveManager>.Instance.Save(norreLiaFileInfo);
    }

    public void DeleteGameSlot(GameSlotInfo gameSlot)
    {
        DeleteGameSlot(gameSlot._id);
    }

    /// <summary>
    /// Removes the slot, notifies listeners and saves, in that order.
    /// </summary>
    public void DeleteGameSlot(int i)
    {
        GlobalGameData.RemoveGameSlot(i);
        if (OnSlotDeleted != null)
        {
            OnSlotDeleted(i);
        }
        Save();
    }

    /// <summary>
    /// Returns the average of thread percents weighted by estimated time. Example: A (est 2, 0.9)
    /// and B (est 1, 1) give (1.8 + 1) / 3 ≈ 0.93. No threads, or a total of zero, gives 1, so the
    /// build wait passes at once.
    /// </summary>
    private float ThreadsProgress()
    {
        if (_loadingThreads.Count == 0)
        {
            return 1f;
        }
        float totalEstimatedTime = 0f;
        float weightedProgress = 0f;
        foreach (KeyValuePair<string, LoadingThreadData> loadingThread in _loadingThreads)
        {
            totalEstimatedTime += loadingThread.Value.estimatedTime;
            weightedProgress += loadingThread.Value.percent * loadingThread.Value.estimatedTime;
        }
        if (totalEstimatedTime == 0f)
        {
            return 1f;
        }
        return weightedProgress / totalEstimatedTime;
    }

    /// <summary>
    /// While the scene is held from activating, the operation's own progress is used, and it stalls
    /// near 0.9. Once activation is allowed, the value is 1. With no operation, it is 0.
    /// </summary>
    public float LoadingPercent()
    {
        switch (LoadingState)
        {
            case LoadingState.Unloading:
                return ThreadsProgress();
            case LoadingState.LoadingLevel:
                return (_loadingOperation != null) ? ((!_loadingOperation.allowSceneActivation) ? _loadingOperation.progress : 1f) : 0f;
            case LoadingState.BuildingLevel:
                return ThreadsProgress();
            default:
                return 1f;
        }
    }

    /// <summary>
    /// Loads LoadingScene first, so the old scene is replaced before the target loads. The time
    /// scale is reset to 1 and thread entries are cleared before the target load starts.
    /// </summary>
    private IEnumerator LoadingCoroutine(string scene)
    {
        GameEventManager.ClearGameReset();
        AsyncOperation loadingOp = SceneManager.LoadSceneAsync("LoadingScene");
        yield return loadingOp;
        Time.timeScale = 1;
        _loadingThreads.Clear();
        LoadingState = LoadingState.LoadingLevel;
        _loadingOperation = SceneManager.LoadSceneAsync(scene);
        // Holding activation lets the target load in the background. Unity stops progress at 0.9
        // until activation is allowed, which is what the loop waits for.
        _loadingOperation.allowSceneActivation = false;
        while (_loadingOperation.progress < 0.9f)
        {
            yield return null;
        }
        _loadingOperation.allowSceneActivation = true;
        // Clearing again here discards entries made while the loading scene ran. Threads the new
        // scene registers while it activates drive the BuildingLevel wait below.
        _loadingThreads.Clear();
        yield return null;
        yield return _loadingOperation;
        LoadingState = LoadingState.BuildingLevel;
        _loadingOperation = null;
        // Waits until every thread has been closed, then waits for the window to regain focus
        // before declaring the level ready.
        do
        {
            yield return new WaitForEndOfFrame();
        }
        while (ThreadsProgress() < 1f);
        while (!_lastFocus)
        {
            yield return new WaitForEndOfFrame();
        }
        LoadingState = LoadingState.LevelReady;        
    }   

    /// <summary>
    /// Records and announces each video only the first time. It does not save.
    /// </summary>
    public void WatchHowToVideo(string video)
    {
        if (!GlobalGameData._homeworkList.Contains(video))
        {
            GlobalGameData._homeworkList.Add(video);
            GameEventManager.WatchNewHowToVideo(video);
        }
    }

    #endregion
    
    public override bool IsDontDestroyOnLoad()
    {
        return true;
    }

    /// <summary>
    /// Repeated notifications for the same focus state are ignored. Example: if the player paused
    /// the sound before the window lost focus, regaining focus leaves it paused.
    /// </summary>
    private void OnChangeFocus(bool focus)
    {
        if (focus == _lastFocus)
        {
            return;
        }
        if (!focus)
        {
            // Defaults to false when no sound manager exists, so regaining focus then unpauses
            // nothing.
            _previousPause = false;
            if (UnitySingleton<SoundManager>.IsAvailable())
            {
                _previousPause = UnitySingleton<SoundManager>.Instance.Pause;
                UnitySingleton<SoundManager>.Instance.Pause = true;
            }
            if (UnitySingleton<DebugMenuGUI>.IsAvailable() && UnitySingleton<DebugMenuGUI>.Instance.enabled)
            {
                UnitySingleton<DebugMenuGUI>.Instance.Close();
            }
        }
        else
        {
            if (UnitySingleton<SoundManager>.IsAvailable() && !_previousPause)
            {
                UnitySingleton<SoundManager>.Instance.Pause = false;
            }
            CheckPS4LoggedUser();
            // Confines the cursor again, because confinement does not hold while the window is
            // unfocused.
            Cursor.lockState = CursorLockMode.Confined;
        }
        _lastFocus = focus;
        GameEventManager.GameFocusChange(focus);
    }

    private void OnApplicationQuit()
    {
        _isClosing = true;
    }

    public static bool IsClosing { get { return _isClosing; }}
    
    /// <summary>
    /// Holds the weight and progress of one loading entry. Percent runs from 0 to 1, and only
    /// CloseLoadingThread sets it above 0.9.
    /// </summary>
    private class LoadingThreadData
    {
        public float estimatedTime;
        public float percent;

        public LoadingThreadData(float estimatedTime)
        {
            this.estimatedTime = estimatedTime;
            percent = 0;
        }
    }
}
