/*
 * Runs the flow of a single level. It tracks a game state for the current stage (path, intro,
 * arena, outro, cutscenes) and a sub state (loading, transition, paused, unfocused, in-game
 * sequence, waiting for the fight to end), and the guarded setters raise a GameEventManager event
 * only when a value really changes. Init and Start subscribe to global events, and the level
 * becomes playable once the loading state reaches LevelReady, when LevelReadyCoroutine picks the
 * first state, fades in and starts the chrono. Enemy deaths lead through Update, WaitAndEndFight
 * and EndFight to LevelEnd or an Outro request. Boss and combat figures are current totals minus
 * start snapshots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Reached elsewhere as UnitySingleton&lt;GameManager&gt;.Instance, which OnGoToNextGameState also
/// uses to call LevelEnd.
/// </summary>
public class GameManager : UnitySingleton<GameManager>
{
    /// <summary>
    /// Used by LevelReadyCoroutine in Story mode, or when there is no game data and the mode is
    /// neither Practice nor Speedrun. DebugRestartLevel also writes it into the saved game data
    /// before continuing.
    /// </summary>
    public GameState initialGameState = GameState.Arena;

    #region Time Control Variables

    // Game state
    private GameState _gameState;
    /// <summary>
    /// ResetVariables writes this field directly, so a reset raises no sub state change event.
    /// </summary>
    private GameSubState _gameSubState;

    // To allow other managers know when the current game state info is fully loaded
    public bool isLevelReadyCoroutineInProgress;


    // Close combat control variables
    private bool closeCombatModeOn_;

    //Combat2D control variables
    private bool _combat2DOn;

    // Combat 2D general reference
    public Transform combat2dReference { get; set; }

    /// <summary>
    /// Like combat2dReference, this stays null when Init finds no object with the matching tag.
    /// </summary>
    public Transform cameraArenaReference { get; set; }

    //Freeze Projectiles
    private bool _frozenProjectiles;

    // Keep track of the last hit
    private float _lastHitTime = float.PositiveInfinity;

    // Debug flag
    public bool testGameFlow;

    #endregion Time Control Variables

    #region Event Variables
    // Event
    public event System.Action LevelReady;
    #endregion Event Variables

    #region Boss Battle Variables

    /// <summary>
    /// Created by LevelReadyCoroutine. GameTime falls back to saved statistics or 0 while it is
    /// missing.
    /// </summary>
    private Chrono _gameChrono;
    /// <summary>
    /// Both start times treat 0 as "not yet set" in OnChangeGameState. For example, entering Arena
    /// at GameTime 42 sets both to 42, and at GameTime 100 BossTime is 58.
    /// </summary>
    private float _startBossTime;
    private float _startSessionTime;

    /// <summary>
    /// Taken only in Start, so BossHits and BossKO count from level start and survive resets.
    /// </summary>
    private int _startHits;
    private int _startKo;

    /// <summary>
    /// Taken in Start and again by ResetVariables while in Arena, so CombatHits and CombatKO
    /// restart after each reset. Example: 10 hits at start and 14 at a reset give BossHits 4 and
    /// CombatHits 0.
    /// </summary>
    private int _startCombatHits;
    private int _startCombatKo;
    #endregion Boss Time Variables

    #region Coroutines Variables

    /// <summary>
    /// Non-null while DelayState is running. OnRequestChangeGameState drops new requests while it
    /// is set, and EndOfCutscene does not start while it is set.
    /// </summary>
    private IEnumerator _changeStateCoroutine;
    /// <summary>
    /// Kept so EndFightImmediately can stop the pending 2.5 second wait before ending the fight
    /// itself.
    /// </summary>
    private IEnumerator WaitEndFightCoroutine;

    #endregion Coroutines Variables

    #region Properties
    // Game state
    public GameState gameState
    {
        get
        {
            return _gameState;
        }

        set
        {
            // Assigning the current value raises nothing.
            if (value != _gameState)
            {
                GameState previousGameState = _gameState;

                // The field is updated before both events, so handlers that read gameState already
                // see the new state. PreChangeGameState is always raised before ChangeGameState.
                _gameState = value;

                //Raise the global event of a game state change
                GameEventManager.PreChangeGameState(previousGameState, _gameState);

                //Raise the global event of a game state change
                GameEventManager.ChangeGameState(previousGameState, _gameState);
            }
        }
    }

    /// <summary>
    /// Hold the sub state to restore when leaving pause or regaining focus. ResetVariables puts
    /// both back to Normal.
    /// </summary>
    private GameSubState prePauseGameSubState { get; set; }
    private GameSubState preUnfocusedGameSubState { get; set; }

    // GameSubState
    public GameSubState gameSubState
    {
        get
        {
            return _gameSubState;
        }

        set
        {
            if (value != _gameSubState)
            {
                _gameSubState = value;

                //Raise the global event of a game sub state change
                GameEventManager.ChangeGameSubState(_gameSubState);
            }
        }
    }

    // Returns true if a in-game sequence or a transition is going on, false otherwise
    public bool isInIngameSequenceSubstate
    {
        // Also true while paused or unfocused out of an in-game sequence. It looks only one level
        // back through the saved sub states.
        get { return (gameSubState == GameSubState.InGameSequence) || (gameSubState == GameSubState.Paused && prePauseGameSubState == GameSubState.InGameSequence) || (gameSubState == GameSubState.NotFocused && preUnfocusedGameSubState == GameSubState.InGameSequence); }
    }

    public bool IsLevelReady
    {
        // True for every sub state other than Loading, including Transition and Paused.
        get { return gameSubState != GameSubState.Loading; }
    }

    // Close Combat
    // Use to know if close combat is on
    public bool closeCombatModeOn
    {
        get
        {
            return closeCombatModeOn_;
        }
        set
        {
            // ResetVariables and EndFight write closeCombatModeOn_ directly, so those changes
            // raise no CloseCombatModeChange event.
            if (value != closeCombatModeOn_)
            {
                closeCombatModeOn_ = value;

                // Raise event
                GameEventManager.CloseCombatModeChange(closeCombatModeOn_);
            }
        }
    }

    // Combat2D
    // Use to know if combat 2D is on
    public bool combat2DOn
    {
        get
        {
            return _combat2DOn;
        }
        set
        {
            // Unlike close combat, every shown write after Init goes through this setter, except
            // ResetVariables.
            if (value != _combat2DOn)
            {
                _combat2DOn = value;
                // Raise event
                GameEventManager.Combat2DModeChange(_combat2DOn);
            }
        }
    }

    // Freeze Projectiles
    // Use to know if projectiles are frozen
    public bool frozenProjectiles
    {
        get
        {
            return _frozenProjectiles;
        }
        set
        {
            // Written only through this setter, by EndFight and Reset, so each change raises
            // FreezeProjectiles.
            if (value != _frozenProjectiles)
            {
                _frozenProjectiles = value;
                // Raise event
                GameEventManager.FreezeProjectiles(_frozenProjectiles);
            }
        }
    }

    // Returns if the end game flow can be started and that conditions are okay
    private bool shouldEndGame
    {
        // Set by OnDeadPawn and read by Update, which starts the end of the fight only in Arena.
        // EndFight, Reset and ResetVariables clear it.
        get;
        set;
    }

    // Return true if we need to trigger next game state, false otherwise
    private bool shouldTriggerNextGameState
    {
        // Set by OnCutsceneEnd and consumed in Update, so the move to the next state happens
        // during a frame update and not inside the event callback.
        get;
        set;
    }

    // Returns if the end game flow has been started or is in progress
    private bool endGameTriggered
    {
        // Set by EndFight. While it is true, OnDeadPawn and Update cannot start another end of the
        // fight. Reset and ResetVariables clear it.
        get;
        set;
    }

    // Level Time (seconds)
    public float GameTime
    {
        get {
            // Prefers the live chrono, then the saved statistics time, then 0. Before
            // LevelReadyCoroutine creates the chrono, it therefore reports the saved time.
            if(_gameChrono)
                return _gameChrono.GetTime();
            else if(UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentStatistics != null)
                return UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentStatistics._time;
            else
                return 0;
        }
    }

    // Boss battle time
    public float BossTime
    {
        get {
            // Elapsed time since _startBossTime on the same clock as GameTime.
            return GameTime - _startBossTime;
        }
    }
    // Level completion time from arrived to arena
    public float SessionTime
    {
        get {
            // Same subtraction as BossTime, but from the session start. LevelReadyCoroutine and
            // OnChangeGameState set that start when the arena is reached.
            return GameTime - _startSessionTime;
        }
    }
    // Boss battle time excluding the last hits
    public float LasHitTime
    {
        get {
            // Stays PositiveInfinity until OnBossLastHit or EndFight stores BossTime. Pause and
            // focus handling check for that value to decide whether to touch the chrono.
            return _lastHitTime;
        }
    }

    public int BossHits
    {
        get {
            // Hits taken since the snapshot in Start. For example, 25 current hits minus 10 at
            // start gives 15.
            return UnitySingleton<ScoreManager>.Instance._currentStatistics._hits - _startHits;
        }
    }

    public int BossKO
    {
        get {
            return UnitySingleton<ScoreManager>.Instance._currentStatistics._KO - _startKo;
        }
    }

    public int CombatHits
    {
        get
        {
            // Same subtraction against the combat snapshot, which ResetVariables refreshes in
            // Arena.
            return UnitySingleton<ScoreManager>.Instance._currentStatistics._hits - _startCombatHits;
        }
    }

    public int CombatKO
    {
        get
        {
            return UnitySingleton<ScoreManager>.Instance._currentStatistics._KO - _startCombatKo;
        }
    }

    /// <summary>
    /// Used only when there is no CurrentGameData. The setter then stores the new difficulty here
    /// instead.
    /// </summary>
    public GameDifficulty _defaultDifficulty = GameDifficulty.Medium;
    public GameDifficulty CurrentDifficulty
    {
        get
        {
            if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null)
                return UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty;
            else
                return _defaultDifficulty;
        }
        set
        {
            // Compares against the effective difficulty, the saved one or the default, so setting
            // an equal value neither raises the event nor reloads.
            GameDifficulty oldDifficulty = CurrentDifficulty;
            if (value != oldDifficulty)
            {
                if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null)
                {
                    UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty = value;
                    // Marks the saved data so the change is recorded alongside the new value.
                    UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._difficultyChanged = true;
                }
                else
                {
                    _defaultDifficulty = value;
                }

                // Listeners are told before the reload starts.
                if (OnDifficultyChanged != null)
                    OnDifficultyChanged(value);

                // Every real change reloads the active scene by name. The lookup of the current
                // level below reads _levels only when game data exists.
                GlobalGameManager gm = UnitySingleton<GlobalGameManager>.Instance;
                {
                    //Restart level to apply new difficulty
                    LevelDescription currentLevel = gm.CurrentGameData != null ? gm._levels[gm.CurrentGameData._currentLevel] : default(LevelDescription);
                    // Any difficulty change reloads the active scene. The level lookup above
                    // is skipped when there is no CurrentGameData.
                    gm.LoadLevel(SceneManager.GetActiveScene().name);
                }
            }
        }
    }
    /// <summary>
    /// Raised by the CurrentDifficulty setter with the new value, only on an actual change.
    /// </summary>
    public event System.Action<GameDifficulty> OnDifficultyChanged;
    #endregion

    // ****************************************************************************

    #region UNITY METHODS

    // This function is called when the object is initialized
    public override void Init()
    {
        // Only logs; initialisation still continues in the main menu.
        if (Helper.IsGameInMainMenu())
        {
            Debug.LogError("GameManager Instantiated in Main Menu, please report this issue!");
        }

        UnitySingleton<HealProjectileOptionsManager>.Instance.IsDontDestroyOnLoad();
        UnitySingleton<PawnsCollisionManager>.Instance.IsDontDestroyOnLoad();
        UnitySingleton<PMDialogsQueue>.Instance.IsDontDestroyOnLoad();
        // Sound stays paused until LevelReadyCoroutine unpauses it.
        UnitySingleton<SoundManager>.Instance.Pause = true;
        UnitySingleton<SoundManager>.Instance.StartLevel();

        // ResetVariables sets _gameSubState to Normal without an event. The Normal branch below
        // then matches the field and raises nothing, while the Loading branch raises a change.
        ResetVariables();

        //Check if the global state is ready (eg the party have been spawned so all player pawn are created and spawned)
        if (UnitySingleton<GlobalGameManager>.Instance.LoadingState != LoadingState.LevelReady)
        {
            // We don't know if the time scale should be 0. The central issue of this is that before this point,
            // players pawns aren't spawned and the PMDialogEffect can't play the dialog if the time scale isn't 0
            TimeManager.timeScale = 0;
            // LevelReadyCoroutine later restores time scale 1 and leaves Loading after its
            // fade-in.
            gameSubState = GameSubState.Loading;
        }
        else
        {
            gameSubState = GameSubState.Normal;
        }

        // Make the game manager listen to the global game manager state
        UnitySingleton<GlobalGameManager>.Instance.LoadingStateChanged += OnLoadingStateChanged;

        // Retrieve the reference used to initiate combat 2D rotations
        GameObject combat2DReferenceObject = GameObject.FindGameObjectWithTag(NORRELIAStrings.tagCombat2DReference);
        // Both references are optional; without a tagged object the property keeps its current
        // value.
        if (combat2DReferenceObject)
            combat2dReference = combat2DReferenceObject.transform;

        GameObject cameraArenaReferenceObject = GameObject.FindGameObjectWithTag(NORRELIAStrings.tagCameraArenaReference);
        if (cameraArenaReferenceObject)
            cameraArenaReference = cameraArenaReferenceObject.transform;

        // Base initialisation runs after this object has set itself up.
        base.Init();
    }

    /// <summary>
    /// Subscribes to every event that OnDestroy unsubscribes, so the two lists must be kept in
    /// step.
    /// </summary>
    void Start()
    {
        // Register to events
        GameEventManager.OnDeadPawn += OnDeadPawn;
        GameEventManager.OnRequestCloseCombatOff += OnRequestCloseCombatOff;

        // Game State Management
        GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
        GameEventManager.OnInGameSequenceEnd += OnInGameSequenceEnd;

        GameEventManager.OnGamePause += OnGamePause;
        GameEventManager.OnFocusChange += OnFocusChange;
        GameEventManager.OnPadConnectedChange += OnPadConnectedChange;

        GameEventManager.OnRequestChangeGameState += OnRequestChangeGameState;
        GameEventManager.OnGoToNextGameState += OnGoToNextGameState;
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnCutsceneEnd += OnCutsceneEnd;

        GameEventManager.OnChangeGameState += OnChangeGameState;

        // Both game over events are counted the same way by OnKO.
        GameEventManager.OnGameOverNotCCM += OnKO;
        GameEventManager.OnTriggerGameOver += OnKO;

        GameEventManager.OnBossLastHit += OnBossLastHit;

        // Covers the case where loading had already finished. The LoadingStateChanged subscription
        // from Init reacts only to later changes.
        if (UnitySingleton<GlobalGameManager>.Instance.LoadingState == LoadingState.LevelReady)
        {
            OnLevelReady();
        }

        // Baselines for BossHits, BossKO, CombatHits and CombatKO, taken from the current
        // ScoreManager totals.
        _startHits = UnitySingleton<ScoreManager>.Instance._currentStatistics._hits;
        _startKo = UnitySingleton<ScoreManager>.Instance._currentStatistics._KO;

        _startCombatHits = UnitySingleton<ScoreManager>.Instance._currentStatistics._hits;
        _startCombatKo = UnitySingleton<ScoreManager>.Instance._currentStatistics._KO;

        MovingPlatformManager.Init();
    }

    /// <summary>
    /// Removes every handler that Start and Init added so a destroyed manager gets no more
    /// callbacks.
    /// </summary>
    void OnDestroy()
    {
        // Unregister
        GameEventManager.OnDeadPawn -= OnDeadPawn;
        GameEventManager.OnRequestCloseCombatOff -= OnRequestCloseCombatOff;

        GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
        GameEventManager.OnInGameSequenceEnd -= OnInGameSequenceEnd;

        GameEventManager.OnGamePause -= OnGamePause;
        GameEventManager.OnFocusChange -= OnFocusChange;
        GameEventManager.OnPadConnectedChange -= OnPadConnectedChange;

        GameEventManager.OnRequestChangeGameState -= OnRequestChangeGameState;
        GameEventManager.OnGoToNextGameState -= OnGoToNextGameState;
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnCutsceneEnd  -= OnCutsceneEnd;

        GameEventManager.OnChangeGameState -= OnChangeGameState;

        GameEventManager.OnGameOverNotCCM -= OnKO;
        GameEventManager.OnTriggerGameOver -= OnKO;

        GameEventManager.OnBossLastHit -= OnBossLastHit;

        // Checks availability before touching the other singletons, which may already be gone when
        // this object is destroyed.
        if(UnitySingleton<GlobalGameManager>.IsAvailable())
        {
            UnitySingleton<GlobalGameManager>.Instance.LoadingStateChanged -= OnLoadingStateChanged;
        }

        if(UnitySingleton<SoundManager>.IsAvailable())
        {
            UnitySingleton<SoundManager>.Instance.ResetAllSound();
            UnitySingleton<SoundManager>.Instance.StopLevel();
        }

        // Stop every coroutine so all actions are stopped and variables are reset
        StopAllCoroutines();
    }

    #endregion UNITY METHODS

    // ****************************************************************************

    #region Private Methods
    // Called on start and reset
    private void ResetVariables()
    {
        // Reset essential variables
        prePauseGameSubState = GameSubState.Normal;
        // These defaults mean a later unpause or refocus restores Normal.
        preUnfocusedGameSubState = GameSubState.Normal;
        _gameSubState = GameSubState.Normal;

        // On levels flagged noArenaCombat, close combat is left as it is, because
        // OnChangeGameState forces it on in Arena.
        if(!UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat)
        {
            closeCombatModeOn_ = false;
        }

        _combat2DOn = false;
        shouldEndGame = false;
        shouldTriggerNextGameState = false;
        endGameTriggered = false;

        // Reset complete time
        _lastHitTime = float.PositiveInfinity;

        // A reset in Arena restarts boss timing from now. Other states keep their boss start.
        if (gameState == GameState.Arena)
        {
            _startBossTime = GameTime;
        }

        // Restart chrono
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice)
        {
            // Practice resets count hits and KO from zero.
            UnitySingleton<ScoreManager>.Instance._currentStatistics._KO = 0;
            UnitySingleton<ScoreManager>.Instance._currentStatistics._hits = 0;
            // The replacement chrono is given GameTime. Destroy is deferred to the end of the
            // frame, so that still reads the old chrono's time.
            if (_gameChrono != null)
            {
                Destroy(_gameChrono);
                _gameChrono = Chrono.GetChrono(gameObject, float.PositiveInfinity, Chrono.ChronoMode.Once, GameTime, true); ;
            }
        }

        if(gameState == GameState.Arena)
        {
            // Refreshing the combat baseline after the counters are zeroed above makes CombatHits
            // start from 0 in Practice.
            _startCombatHits = UnitySingleton<ScoreManager>.Instance._currentStatistics._hits;
            _startCombatKo = UnitySingleton<ScoreManager>.Instance._currentStatistics._KO;
        }
    }

    /// <summary>
    /// Raised through GameEventManager.GameReset, which DelayReset calls while the screen is black.
    /// </summary>
    private void OnGameReset()
    {
        ResetVariables();
    }
    #endregion

    #region Debug Methods
    /// <summary>
    /// With an active save slot and data, it rewinds the saved state to initialGameState and
    /// continues. Otherwise it reloads the active scene by name.
    /// </summary>
    public void DebugRestartLevel()
    {
        UnitySingleton<SoundManager>.Instance.ResetAllSound();

        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null)
        {
            UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentGameState = initialGameState;
            UnitySingleton<GlobalGameManager>.Instance.Continue();
        }
        else
        {
            UnitySingleton<GlobalGameManager>.Instance.LoadLevel(SceneManager.GetActiveScene().name);
        }
    }
    #endregion Debug methods

    #region Coroutines
    /// <summary>
    /// Handles this manager's own ChangeGameState event, raised by the gameState setter.
    /// </summary>
    private void OnChangeGameState(GameState previous, GameState current)
    {
        if(current == GameState.Arena)
        {
            if (UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat)
            {
                // Forces close combat on through the setter, which raises CloseCombatModeChange.
                closeCombatModeOn = true;
            }

            // When the previous state is None, as on the first assignment from
            // LevelReadyCoroutine, the arena freeze is skipped because that coroutine manages its
            // own fade and time scale.
            if(previous != GameState.None)
            {
                StartCoroutine(FreezeTimeOnArenaStart());
            }

            // 0 marks an unset start. For example, arriving at GameTime 42 with both starts at 0
            // sets both to 42, while a start already set is kept.
            if (_startBossTime == 0)
            {
                _startBossTime = GameTime;
            }
            if (_startSessionTime == 0)
            {
                _startSessionTime = GameTime;
            }
        }
    }

    /// <summary>
    /// Holds time at 0 for half of the configured fade-in, in real seconds, so 1 second gives 0.5.
    /// Afterwards it restores 1 unless the game was paused or lost focus in the meantime.
    /// </summary>
    private IEnumerator FreezeTimeOnArenaStart()
    {
        TimeManager.timeScale = 0;
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(Tweakables.instance.gameStateSettings._fadeIn * 0.5f));
        TimeManager.timeScale = gameSubState == GameSubState.Paused || gameSubState == GameSubState.NotFocused ? 0f : 1f;
    }

    /// <summary>
    /// Close combat is switched off and any pending end-of-cutscene coroutine is stopped, even if
    /// the request itself is dropped.
    /// </summary>
    private void OnRequestChangeGameState(GameState newGameState)
    {
        closeCombatModeOn = false;
        if (EOCCoroutine != null)
        {
            StopCoroutine(EOCCoroutine);
            EOCCoroutine = null;
        }

        // Only one transition runs at a time. Requests made during one are ignored, not queued.
        if (_changeStateCoroutine == null)
        {
            gameSubState = GameSubState.Transition;
            _changeStateCoroutine = DelayState(newGameState);
            StartCoroutine(_changeStateCoroutine);
        }
    }

    /// <summary>
    /// Waits for the fade-out, switches state, then returns the sub state to Normal. Wait times are
    /// in real seconds, so they are unaffected by time scale.
    /// </summary>
    private IEnumerator DelayState(GameState newGameState)
    {
        //Wait for the fade out fill the camera with one full color
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(Tweakables.instance.gameStateSettings._fadeOut));
        // IsCutscene is read before the switch here, so the extra hold on black follows the
        // outgoing state.
        if (IsCutscene)
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(Tweakables.instance.gameStateSettings._stayToBlack));
        yield return Yielders.EndOfFrame;

        ApplyNewGameState(newGameState);
        // Read after ApplyNewGameState, so this wait follows the incoming state.
        if (IsCutscene)
        {
            yield return CoroutineUtil.WaitForRealSeconds(CutsceneHandler.GetCutscenePlayDelay());
            yield return Yielders.EndOfFrame;
        }

        // Ends the Transition sub state set by OnRequestChangeGameState, whether or not
        // ApplyNewGameState found the state.
        gameSubState = GameSubState.Normal;
        yield return Yielders.EndOfFrame;

        // Cleared only after one more frame, so requests arriving until then are still ignored.
        _changeStateCoroutine = null;
    }

    /// <summary>
    /// The state changes only if a GameStateHandler in the scene has a matching activeGameState.
    /// Otherwise gameState is left as it was and a warning is logged.
    /// </summary>
    private void ApplyNewGameState(GameState newGameState)
    {
        bool foundGameState = false;
        // FindObjectsOfType returns only active objects, so handlers on inactive objects cannot be
        // matched.
        GameStateHandler[] gameStates = FindObjectsOfType(typeof(GameStateHandler)) as GameStateHandler[];
        foreach (GameStateHandler gameStateHandler in gameStates)
        {
            if (gameStateHandler.activeGameState == newGameState)
            {
                gameState = newGameState;
                foundGameState = true;
                break;
            }
        }

        if (!foundGameState)
            Debug.LogWarning("Requested game state " + newGameState + " not found in current scene");
    }

    /// <summary>
    /// WingEndingCutscene ends the story and returns to the main menu. A next state of None ends
    /// the level, and anything else is requested through GameEventManager.
    /// </summary>
    private void OnGoToNextGameState()
    {
        GameState nextGameState = GetNextGameState(gameState);

        if (gameState == GameState.WingEndingCutscene)
        {
            UnitySingleton<GlobalGameManager>.Instance.FinishStory(GameEnding.Wing);
            UnitySingleton<GlobalGameManager>.Instance.GoToMainMenu();
            return;
        }

        if (nextGameState == GameState.None)
        {
            UnitySingleton<GameManager>.Instance.LevelEnd();
        }
        else
        {
            GameEventManager.RequestChangeGameState(nextGameState);
        }
    }

    /// <summary>
    /// Maps each state to the one after it. Without a Mothership or Wing boss, a run goes
    /// GameIntro, Path, Intro, Arena, Outro, PostCombatPath, then None, which ends the level.
    /// States with no case, such as EndGameRanking, also yield None.
    /// </summary>
    private GameState GetNextGameState(GameState currentGameState)
    {
        AIPawn bossPawn = UnitySingleton<PawnManager>.Instance.GetSceneBossPawn();

        GameState nextGameState = GameState.None;
        switch (currentGameState)
        {
            case GameState.GameIntro:
                nextGameState = GameState.Path;
                break;
            case GameState.None:
                nextGameState = GameState.Path;
                break;
            // Path, Intro and Outro read bossPawn.pawnName, so they need GetSceneBossPawn to
            // return a pawn.
            case GameState.Path:
                if (string.Equals(bossPawn.pawnName, CharacterName.Wing.ToString()))
                {
                    nextGameState = GameState.WingBridgeCutscene;
                }
                else
                {
                    nextGameState = GameState.Intro;
                }
                break;
            case GameState.WingBridgePath:
                nextGameState = GameState.Intro;
                break;
            case GameState.Intro:
                // A Mothership boss inserts MothershipChoice and MothershipCutsceneRebel before
                // Arena, and after Outro goes to EndGameRanking.
                if (string.Equals(bossPawn.pawnName, CharacterName.Mothership.ToString()))
                {
                    nextGameState = GameState.MothershipChoice;
                }
                else
                {
                    nextGameState = GameState.Arena;
                }
                break;
            case GameState.Arena:
                nextGameState = GameState.Outro;
                break;
            case GameState.Outro:
                if (string.Equals(bossPawn.pawnName, CharacterName.Mothership.ToString()))
                {
                    nextGameState = GameState.EndGameRanking;
                }
                else if (Tweakables.instance.buildParameters.includeAvengerInStory && string.Equals(bossPawn.pawnName, CharacterName.Avenger.ToString()))
                {
                    nextGameState = GameState.None;
                }
                else
                {
                    nextGameState = GameState.PostCombatPath;
                }
                break;
            case GameState.PostCombatPath:
                nextGameState = GameState.None;
                break;
            case GameState.WingBridgeCutscene:
                nextGameState = GameState.WingBridgePath;
                break;
            case GameState.FreeWorldPart1:
                nextGameState = GameState.FreeWorldPart2;
                break;
            case GameState.FreeWorldPart2:
                if (Tweakables.instance.buildParameters.includeAvengerInStory)
                {
                    nextGameState = GameState.None;
                }
                else
                {
                    nextGameState = GameState.FreeWorldCutsceneTakeOff;
                }
                break;
            case GameState.FreeWorldCutsceneTakeOff:
                // nextGameState starts as None, so this case yields None whatever the flag is.
                if (Tweakables.instance.buildParameters.includeAvengerInStory)
                {
                    nextGameState = GameState.None;
                }
                break;
            case GameState.FreeWorldCutsceneVoice:
                nextGameState = GameState.FreeWorldPart2;
                break;
            case GameState.MothershipChoice:
                nextGameState = GameState.MothershipCutsceneRebel;
                break;
            case GameState.MothershipCutsceneRebel:
                nextGameState = GameState.Arena;
                break;
            case GameState.MothershipCutsceneInvasion:
                nextGameState = GameState.EndGameRanking;
                break;
            case GameState.LastGateCutscene_Obsolete:
                nextGameState = GameState.PostCombatPath;
                break;
        }
        return nextGameState;
    }

    // Triggers next game state
    public void OnCutsceneEnd()
    {
        // In WingEndingCutscene the flag is not set, so the level stays where it is.
        if(gameState == GameState.WingEndingCutscene)
        {
            //Do not change level for the ending
            return;
        }
        shouldTriggerNextGameState = true;
    }
    #endregion Coroutines

    // ****************************************************************************

    #region Game Flow Methods

    // Update is called once per frame
    void Update()
    {
        // Starts the end of the fight once. WaitAndEndFight sets WaitingFightEnd before its first
        // yield, so the next frame fails this check.
        if (!endGameTriggered && shouldEndGame && gameState == GameState.Arena && (gameSubState != GameSubState.WaitingFightEnd) && (gameSubState != GameSubState.EndScreen))
        {
            WaitEndFightCoroutine = WaitAndEndFight();
            StartCoroutine(WaitEndFightCoroutine);
        }

        // We can't trigger a game level flow change directly because of the game manager and its child objects are destroyed
        // Triggering the flow change must be done here so that coroutines called end before the current level ends
        // This is easier to do this way in case the end flow is shortcut (Ex. Wing or Mothership dying)
        if (shouldTriggerNextGameState)
        {
            // The flag is cleared before the call, so a request made during OnGoToNextGameState is
            // kept for the next frame.
            shouldTriggerNextGameState = false;
            OnGoToNextGameState();
        }
    }

    // Pause
    private void OnGamePause(bool pause)
    {
        if (pause)
        {
            // Saves the current sub state so unpausing can restore it.
            prePauseGameSubState = gameSubState;
            gameSubState = GameSubState.Paused;

            // After the last hit is recorded, _lastHitTime is no longer infinite, so pause and
            // unpause leave the chrono as it is.
            if (_gameChrono != null && _lastHitTime == float.PositiveInfinity)
            {
                _gameChrono.Pause();
            }
        }
        else
        {
            // Make sure we exit pause only if we actually were in the pause state
            if (gameSubState == GameSubState.Paused)
            {
                gameSubState = prePauseGameSubState;
            }

            if (_gameChrono != null && _lastHitTime == float.PositiveInfinity)
            {
                _gameChrono.Unpause();
            }
        }
    }

    // On focus change when not in pause
    private void OnFocusChange(bool focus)
    {
        if (!focus)
        {
            // Saves the current sub state, which may be Paused, to restore on refocus.
            preUnfocusedGameSubState = gameSubState;
            gameSubState = GameSubState.NotFocused;
            // Pause game chrono if not in pause already
            if (_gameChrono != null && preUnfocusedGameSubState != GameSubState.Paused && _lastHitTime == float.PositiveInfinity)
            {
                _gameChrono.Pause();
            }
        }
        else
        {
            // Restores unconditionally, so regaining focus while paused returns to Paused and the
            // chrono stays paused.
            gameSubState = preUnfocusedGameSubState;
            // Unpause game chrono only if not in pause
            if (_gameChrono != null && gameSubState != GameSubState.Paused && _lastHitTime == float.PositiveInfinity)
            {
                _gameChrono.Unpause();
            }
        }
    }

    private void OnPadConnectedChange(bool connected)
    {
        if (!connected)
        {
        }
    }

    // In-Game sequence management
    private void OnInGameSequenceStart(GameSequenceType sequenceType)
    {
        // Replaces whatever sub state is current, including Paused.
        gameSubState = GameSubState.InGameSequence;
    }

    private void OnInGameSequenceEnd(GameSequenceType sequenceType)
    {
        // If the sequence ends while paused or unfocused, only the saved sub state is changed, so
        // resuming lands in Normal. EndScreen is left unchanged.
        if (gameSubState == GameSubState.Paused)
        {
            prePauseGameSubState = GameSubState.Normal;
        }
        else if (gameSubState == GameSubState.NotFocused)
        {
            preUnfocusedGameSubState = GameSubState.Normal;
        }
        else if(gameSubState != GameSubState.EndScreen)
        {
            gameSubState = GameSubState.Normal;
        }
    }

    private void OnRequestCloseCombatOff()
    {
        closeCombatModeOn = false;
    }

    /// <summary>
    /// Any enemy death sets the flag, not only the boss's. Update acts on it only in Arena, and the
    /// flag stays set until EndFight, Reset or ResetVariables clears it.
    /// </summary>
    private void OnDeadPawn(Pawn p)
    {
        if (!endGameTriggered && p.IsEnemy() && _gameSubState != GameSubState.WaitingFightEnd && _gameSubState != GameSubState.EndScreen)  // Boss Battle end
        {
            shouldEndGame = true;
        }
    }

    /// <summary>
    /// Only the transition into LevelReady starts the ready sequence.
    /// </summary>
    private void OnLoadingStateChanged(LoadingState previousState, LoadingState nextState)
    {
        if (nextState == LoadingState.LevelReady)
        {
            OnLevelReady();
        }
    }

    // Called when the global state is ready
    private void OnLevelReady()
    {
        StartCoroutine(LevelReadyCoroutine());
    }

    private IEnumerator LevelReadyCoroutine()
    {
        // Stays true until the end of the coroutine, after the chrono exists and LevelReady has
        // been raised.
        isLevelReadyCoroutineInProgress = true;

        yield return Yielders.EndOfFrame;

        // This line here may cause a lag the first time it's accessed.  Because this is not the
        // only part of this file that initializes the SoundManager singleton, we may want
        // to analyze the code more thoroughly at some point.
        UnitySingleton<SoundManager>.Instance.Pause = false;

        //Find game state
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode != GameMode.Story)
        {
            // With saved data outside Story mode, the level resumes at the saved game state.
            gameState = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentGameState;
        }
        //In practice on speedrun mode, go directly to arena
        else if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
        {
            // Practice and Speedrun without saved data start straight in Arena.
            gameState = GameState.Arena;
        }
        else
        {
            gameState = initialGameState;
        }

        // A cutscene as the first state replaces the configured black hold with the cutscene play
        // delay.
        float waitDuration = Tweakables.instance.gameStateSettings._loadingStayToBlack;
        if (IsGameStateCutscene(gameState))
            waitDuration = CutsceneHandler.GetCutscenePlayDelay();

        //Stay 0.5s to read feature message
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(waitDuration));

        //Fade in
        UnitySingleton<CameraFade>.Instance.FadeIn(Tweakables.instance.gameStateSettings._loadingFadeIn, Color.black, iTween.EaseType.linear);

        //Wait
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(Tweakables.instance.gameStateSettings._loadingFadeIn));

        // Moved from the top of the coroutine to here because the end of frame was adding a lag to the game start
        // showing the loading screen longer and longer with no reason
        TimeManager.timeScale = 1f;

        // Define game loading performed, time to start the game :)
        gameSubState = GameSubState.Normal;

        // Initiate chrono
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode != GameMode.Story)
        {
            // If current game state is arena, it means that character just arrived on the arena.
            if (gameState == GameState.Arena)
            {
                // Using the saved time as both starts makes BossTime and SessionTime begin at 0 on
                // the chrono started from that same time below.
                _startBossTime = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentStatistics._time;
                _startSessionTime = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentStatistics._time;
            }

            // Started from the saved time, so GameTime keeps running from where the save left off.
            _gameChrono = Chrono.GetChrono(gameObject, float.PositiveInfinity, Chrono.ChronoMode.Once, UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentStatistics._time, true);
        }
        else
        {
            // If current game state is arena, it means that character just arrived on the arena.
            if (gameState == GameState.Arena)
            {
                // Without saved data the chrono starts at 0, so the start snapshots do as well.
                _startBossTime = 0;
                _startSessionTime = 0;
            }

            _gameChrono = Chrono.GetChrono(gameObject, float.PositiveInfinity, Chrono.ChronoMode.Once, 0f, true);
        }

        // Call level ready event if eny listener.
        if (LevelReady != null)
        {
            // Raised after the sub state is Normal and the chrono exists, so IsLevelReady is
            // already true in listeners.
            LevelReady();
        }

        isLevelReadyCoroutineInProgress = false;
    }

    /// <summary>
    /// Records BossTime at the last hit. In Practice and Speedrun it also stops the chrono, which
    /// needs LevelReadyCoroutine to have created it.
    /// </summary>
    private void OnBossLastHit()
    {
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
        {
            _gameChrono.Pause();
        }

        _lastHitTime = BossTime;
    }

    // Wait before ending fight
    private IEnumerator WaitAndEndFight()
    {
        // Entering WaitingFightEnd at once stops Update and OnDeadPawn from starting the end again
        // during the wait.
        gameSubState = GameSubState.WaitingFightEnd;

        yield return Yielders.WaitForSeconds(2.5f);

        EndFight();

        // Cleared so EndFightImmediately does not stop a coroutine that has already finished.
        WaitEndFightCoroutine = null;
    }

    /// <summary>
    /// Stops a pending WaitAndEndFight first, so EndFight is not run a second time when that wait
    /// expires.
    /// </summary>
    public void EndFightImmediately()
    {
        if (gameSubState == GameSubState.WaitingFightEnd && WaitEndFightCoroutine != null)
        {
            StopCoroutine(WaitEndFightCoroutine);
            WaitEndFightCoroutine = null;
        }

        gameSubState = GameSubState.WaitingFightEnd;

        EndFight();
    }

    private void EndFight()
    {
        // Set first so Update and OnDeadPawn cannot start another end of the fight.
        endGameTriggered = true;

        // Without a recorded last hit, the fight time ends now. For example, a boss start at 42
        // and GameTime 100 give 58.
        if (_lastHitTime == float.PositiveInfinity)
        {
            _lastHitTime = BossTime;
        }

        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
        {
            _gameChrono.Pause();
        }

        shouldEndGame = false;

        // Writes the field directly, so no CloseCombatModeChange event is raised here, unlike the
        // two setters below.
        if(!UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat)
        {
            closeCombatModeOn_ = false;
        }

        combat2DOn = false;
        frozenProjectiles = false;

        // Update stats
        GameDataInfo gameData = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData;
        if (gameData != null)
        {
            // The boss record uses the last-hit time and the counts since Start, which are not
            // reset by level resets.
            Statistics fightStats = new Statistics();
            fightStats._time = LasHitTime;
            fightStats._hits = BossHits;
            fightStats._KO = BossKO;

            UnitySingleton<GlobalGameManager>.Instance.RecordBoss(gameData._currentLevel, gameData._gameDifficulty, fightStats);
        }

        // Practice and Speedrun finish immediately. Other modes go to the Outro state, whose next
        // state is chosen by GetNextGameState.
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
        {
            LevelEnd();
        }
        else
        {
            GameEventManager.RequestChangeGameState(GameState.Outro);
        }
    }

    public void LevelEnd()
    {
        // Needs the chrono that LevelReadyCoroutine creates.
        _gameChrono.Pause();
        gameSubState = GameSubState.GameOver;

        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Story)
        {
            UnitySingleton<GlobalGameManager>.Instance.GoToNextLevel();
        }
        else if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
        {
            UnitySingleton<EndLevelSpeedrun>.Instance.Open();
        }
        else if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice)
        {
            UnitySingleton<EndScreenPractice>.Instance.Open();
            UnitySingleton<GlobalGameManager>.Instance.Save();
        }
        else
        {
            // In modes other than Story, Speedrun and Practice, only the pause menu is enabled.
            UnitySingleton<PauseMenu>.Instance.enabled = true;
        }
    }

    public bool CanReset()
    {
        // Resets are allowed on path and free-world states, and in Arena only before an end of the
        // fight is pending.
        return _gameState == GameState.Path || (_gameState == GameState.Arena && !shouldEndGame) || 
            (_gameState == GameState.PostCombatPath || _gameState == GameState.FreeWorldPart1 || _gameState == GameState.FreeWorldPart2) ||
            (_gameState == GameState.WingBridgePath);
    }

    // Reset level
    public void Reset()
    {
        // When CanReset is false, nothing happens: no fade and no frozen FSMs.
        if (!CanReset())
            return;

        //Fade out + in
        UnitySingleton<CameraFade>.Instance.FadeOutIn(Tweakables.instance.gameStateSettings._resetFadeOut, Tweakables.instance.gameStateSettings._resetStayToBlack, Tweakables.instance.gameStateSettings._resetFadeIn, Color.black, iTween.EaseType.linear, iTween.EaseType.linear);

        // Prepare to freeze
        List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();

        // A snapshot of the FSM list, so the same set of FSMs that is disabled here is enabled
        // again in DelayReset.
        PlayMakerFSM[] fsms = PlayMakerFSM.FsmList.ToArray();
        foreach(PlayMakerFSM fsm in fsms)
        {
            fsmList.Add(fsm);
        }

        foreach (PlayMakerFSM fsm in fsmList)
        {
            fsm.enabled = false;
        }

        // Goes through the setter, so CloseCombatModeChange is raised. Levels flagged
        // noArenaCombat keep close combat on.
        if(!UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat)
        {
            closeCombatModeOn = false;
        }

        combat2DOn = false;
        frozenProjectiles = false;

        shouldEndGame = false;
        endGameTriggered = false;

        // The pause menu is disabled when it is available.
        if (UnitySingleton<PauseMenu>.IsAvailable())
        {
            UnitySingleton<PauseMenu>.Instance.enabled = false;
        }

        //Reset at middle of fadeout
        StartCoroutine(DelayReset(fsmList));
    }

    /// <summary>
    /// Waits the fade-out plus the black hold in real seconds, for example 0.3 + 0.2 = 0.5, so the
    /// reset happens while the screen is fully black.
    /// </summary>
    IEnumerator DelayReset(List<PlayMakerFSM> fsmList)
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(Tweakables.instance.gameStateSettings._resetFadeOut + Tweakables.instance.gameStateSettings._resetStayToBlack));

        // Raised before the FSMs are enabled again, so they resume on the reset state.
        // ResetVariables runs through OnGameReset.
        GameEventManager.GameReset();

        // Unfreeze
        foreach (PlayMakerFSM fsm in fsmList)
        {
            fsm.enabled = true;
        }

        // Reset camera paths
        CameraPathAnimator[] animators = FindObjectsOfType<CameraPathAnimator>();
        foreach(CameraPathAnimator animator in animators)
        {
            // Rewinds every active camera path to time 0 and stops it.
            animator.Stop();
            animator.animationTime = 0;
            animator.Seek(0);
        }
    }

    private void OnKO()
    {
        // Adds to the global KO count and broadcasts the new total, once per game over event.
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._totalKO++;
        GameEventManager.TotalKOIncrease(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._totalKO);
    }
    #endregion Game Flow Methods

    // ****************************************************************************

    #region Utility Methods

    private IEnumerator EOCCoroutine;

    /// <summary>
    /// Ignored while a state transition is running. The coroutine is stored so
    /// OnRequestChangeGameState can stop it.
    /// </summary>
    public void EndOfCutscene(float delay)
    {
        if(_changeStateCoroutine == null)
        {
            EOCCoroutine = EndOfCutsceneCoroutine(delay);
            StartCoroutine(EOCCoroutine);
        }
    }

    private IEnumerator EndOfCutsceneCoroutine(float delay)
    {
        // The camera fade is locked 5 seconds before the end. With a delay of 8, it locks after 3
        // seconds and ends 5 seconds later; with 3, it locks at once and ends after 3 seconds.
        float lockDelay = Mathf.Max(0, delay - 5f);
        yield return Yielders.WaitForSeconds(lockDelay);
        UnitySingleton<CameraFade>.Instance.LockAnimFade = true;
        yield return Yielders.WaitForSeconds(delay - lockDelay);

        // Outside a game scene, CutsceneEnd is not raised and LockAnimFade stays true.
        if(Helper.IsInGameScene())
        {
            GameEventManager.CutsceneEnd();
            UnitySingleton<CameraFade>.Instance.LockAnimFade = false;
        }
        EOCCoroutine = null;
    }

    public override bool IsDontDestroyOnLoad()
    {
        return false;
    }

    /// <summary>
    /// Used by IsCutscene, and so by DelayState's timing and LevelReadyCoroutine's first wait.
    /// </summary>
    public static bool IsGameStateCutscene(GameState gState)
    {
        return (gState == GameState.Intro || gState == GameState.Outro || gState == GameState.GameIntro || gState == GameState.WingBridgeCutscene || 
            gState == GameState.FreeWorldCutsceneVoice || gState == GameState.FreeWorldCutsceneTakeOff || gState == GameState.LastGateCutscene_Obsolete || 
            gState == GameState.MothershipCutsceneInvasion || gState == GameState.MothershipCutsceneRebel || gState == GameState.WingEndingCutscene);
    }

    public bool IsCutscene
    {
        get
        {
            return IsGameStateCutscene(gameState);
        }
    }

    public static bool IsGameStatePath(GameState gState)
    {
        return gState == GameState.Path || gState == GameState.PostCombatPath || gState == GameState.WingBridgePath;
    }

    public static bool IsGameStateFreeWordPath(GameState gState)
    {
        return gState == GameState.FreeWorldPart1 || gState == GameState.FreeWorldPart2;
    }

    #endregion Utility Methods
}
