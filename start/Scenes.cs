// The objects of the scenes the start loads, as the scene assets held them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The build's scene list, and the builders of the scenes the host creates.</summary>
    public static void Register()
    {
        Engine.BuildScenes.AddRange(BuildVersion.GetInstance().scenesList.Select(Path.GetFileNameWithoutExtension));
        Engine.SceneContents["SplashScreens"] = SplashScreens;
        Engine.SceneContents["ScenesMenu"] = ScenesMenu;
        Engine.SceneContents["DioramaScene"] = () => new GameObject("Diorama").tag = "Diorama";
        Engine.SceneContents["LoadingScene"] = LoadingScene;
        // Law's scene: the sword's own damage, three phases of a phase's own HP.
        Engine.SceneContents["Law"] = () => Law(EDamage.Light, 100, 100, 100);
        Engine.SceneContents["InGameUI"] = InGameUI;
    }

    /// <summary>SplashScreens: the splash object and its animator, whose splash states carry SplashScreenState.</summary>
    public static void SplashScreens()
    {
        var go = new GameObject("SplashScreen");
        go.AddComponent<SplashScreen>();
        var animator = go.AddComponent<Animator>();
        var last = ScriptableObject.CreateInstance<SplashScreenState>();
        last.lastScreen = true;
        var exit = ScriptableObject.CreateInstance<SplashScreenState>();
        exit.isExitState = true;
        exit.skipable = false;
        animator.AddState("Logo", ScriptableObject.CreateInstance<SplashScreenState>(), Logged("Logo")).length = 3f;
        animator.AddState("Studio", last, Logged("Studio")).length = 3f;
        animator.AddState("Exit", exit);
        animator.AddTransition("Logo", "Studio", "Skip");
        animator.AddTransition("Logo", "Studio");
        animator.AddTransition("Studio", "Exit", "Skip");
        animator.AddTransition("Studio", "Exit");
    }

    /// <summary>ScenesMenu: the global manager with its levels, the sound manager, the event system, the first menus, the
    /// main menu with its pad codes and the menus behind its buttons, and the popup.</summary>
    public static void ScenesMenu()
    {
        var ggm = new GameObject("GlobalGameManager");
        ggm.SetActive(false);
        ggm.AddComponent<GlobalGameManager>()._levels = Resources.Load<LevelsData>("Levels/LevelsData");
        ggm.SetActive(true);

        // The sound manager (kept across scenes) with its banks and the mix events it posts, which the code names nowhere: empty.
        var sound = new GameObject("SoundManager");
        sound.SetActive(false);
        var soundManager = sound.AddComponent<SoundManager>();
        soundManager.mainBank = new AkBankReference { name = "MC_MAIN_SOUNDBANK", ID = AK.BANKS.MC_MAIN_SOUNDBANK };
        soundManager.musicBank = new AkBankReference { name = "MUSIC_SOUNDBANK", ID = AK.BANKS.MUSIC_SOUNDBANK };
        soundManager.menuBank = new AkBankReference { name = "MENU_SOUNDBANK", ID = AK.BANKS.MENU_SOUNDBANK };
        soundManager._51Mix = new AkEventReference();
        soundManager._stereoSpeakersMix = new AkEventReference();
        soundManager._stereoHeadphonesMix = new AkEventReference();
        soundManager._tvMix = new AkEventReference();
        sound.SetActive(true);

        var events = new GameObject("EventSystem");
        events.AddComponent<EventSystem>();
        events.AddComponent<TGBInputModule>();
        events.AddComponent<GUIInputModuleActionAdapter>();

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var first = Child(canvas, "FirstMenu");
        first.SetActive(false);
        first.AddComponent<Image>();
        var firstMenu = first.AddComponent<FirstMenu>();
        var diorama = first.AddComponent<DioramaLoader>();
        diorama._levelsData = ggm.GetComponent<GlobalGameManager>()._levels;
        firstMenu._dioramaLoader = diorama;
        firstMenu._voiceLoading = Child(first, "VoiceLoading");
        firstMenu._uiVoiceLine = Child(first, "UIVoiceLine");
        firstMenu._uiVoiceLine.SetActive(false);
        firstMenu._launchOptionsMenu = Menu(first, "LaunchOptions");
        firstMenu._titleScreen = Menu(first, "Title");
        firstMenu._titleScreen.gameObject.AddComponent<TitleMenu>();
        firstMenu._timeOnTitle = 2f;
        firstMenu._pressAnyButton = Menu(first, "PressAnyButton");
        var ranking = Child(first, "Ranking");
        var rankings = ranking.AddComponent<RankingsMenu>(); // before its group, so that its Awake hears the first opening
        firstMenu._rankingMenu = Menu<UIAnimatorMenuGroup>(ranking);
        var loadGame = Menu(first, "LoadGame");
        var loadGameMenu = loadGame.gameObject.AddComponent<LoadGameMenu>();
        loadGameMenu._slotsLayout = Child(loadGame.gameObject, "Slots");
        loadGameMenu._uiScrollingHandler = ScrollingList(loadGame.gameObject, loadGameMenu._slotsLayout);

        var main = Menu(first, "MainMenu");
        firstMenu._mainMenu = main;
        var mainMenu = main.gameObject.AddComponent<MainMenu>();
        mainMenu._firstMenu = firstMenu;
        mainMenu._eventSystem = events.GetComponent<EventSystem>();
        mainMenu._grid = main.gameObject.AddComponent<GridLayoutGroup>();
        var difficulty = Menu(first, "Difficulty");
        difficulty.gameObject.AddComponent<DifficultyMenu>();
        mainMenu._difficultyMenu = difficulty;
        mainMenu._simpleDifficultyMenu = Menu(first, "SimpleDifficulty");
        mainMenu._speedrunMenu = Menu(first, "Speedrun");
        mainMenu._buyDLCMenu = Menu(first, "BuyDLC");
        mainMenu._continueButton = Button(main, "Continue", mainMenu.Continue);
        mainMenu._newGameButton = Button(main, "NewGame", mainMenu.NewGame);
        mainMenu._loadGameButton = Button(main, "LoadGame", () => main.CloseAndOpen(loadGame)).GetComponent<Button>();
        mainMenu._practiceButton = Button(main, "Practice", mainMenu.OpenPracticeMenu);
        mainMenu._speedrunButton = Button(main, "Speedrun", mainMenu.OpenSpeedrunMenu);
        mainMenu._rankingButton = Button(main, "Ranking", () => main.CloseAndOpen(firstMenu._rankingMenu));
        var credits = Menu(first, "Credits");
        mainMenu._creditsButton = Button(main, "Credits", () => main.CloseAndOpen(credits));
        mainMenu._extraDLC = Button(main, "ExtraDLC", mainMenu.OpenDLCMenu);
        var options = Menu(first, "Options");
        Button(main, "Options", () => main.CloseAndOpen(options));
        Button(main, "Quit", mainMenu.ExitGame);
        Button(difficulty, "Walk", mainMenu.OnWalkSelected);
        difficulty._firstSelectable = Button(difficulty, "Fury", mainMenu.OnFurySelected).GetComponent<Button>();
        difficulty.GetComponent<DifficultyMenu>()._furier = Button(difficulty, "Furier", mainMenu.OnFurierSelected).GetComponent<Button>();
        main.gameObject.AddComponent<MainMenuNORRELIACode>();
        main.gameObject.AddComponent<MainMenuDemoCode>();

        Popup(canvas);

        // The templates the menus clone: inactive here, so that only their clones take part.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        // Practice: the difficulty, then the list of the unlocked practice levels (a LevelView each).
        var practiceHandler = main.gameObject.AddComponent<PracticeMenuHandler>();
        mainMenu._practiceMenuHandler = practiceHandler;
        practiceHandler._selectDifficultyMenu = Menu(first, "PracticeDifficulty");
        practiceHandler._selectLevelMenu = Menu(first, "PracticeLevels");
        var practiceLevels = practiceHandler._selectLevelMenu.gameObject;
        var practice = practiceLevels.AddComponent<PracticeMenu>();
        practice._eventSystem = mainMenu._eventSystem;
        practice._titleText = Child(practiceLevels, "Title").AddComponent<UILocalizeText>();
        practice._difficultyText = Child(practiceLevels, "Difficulty").AddComponent<UILocalizeText>();
        practice._rewardMenu = Reward(first);
        practice._practiceList = practiceLevels.AddComponent<PracticeList>();
        practice._practiceList._root = Child(practiceLevels, "Levels").AddComponent<RectTransform>();
        practice._uiScrollingHandler = ScrollingList(practiceLevels, practice._practiceList._root.gameObject);
        var levelView = Child(prefabs, "LevelView").AddComponent<LevelView>();
        levelView.gameObject.AddComponent<Animator>();
        levelView._currentLevel = Child(levelView.gameObject, "Level").AddComponent<Text>();
        levelView._rankContainer = Child(levelView.gameObject, "Rank");
        levelView._rankValue = Child(levelView._rankContainer, "Value").AddComponent<Text>();
        levelView._statFastestRun = Child(levelView.gameObject, "FastestRun").AddComponent<Text>();
        levelView._statLessHits = Child(levelView.gameObject, "LessHits").AddComponent<Text>();
        levelView._neverDoneLabel = Child(levelView.gameObject, "NeverDone").AddComponent<Text>();
        levelView._vignette = Child(levelView.gameObject, "Vignette").AddComponent<Image>();
        levelView._toDetailsInputText = levelView._toSummaryInputText = ""; // as Unity leaves an unset string
        levelView._onClick = new UnityEngine.Events.UnityEvent();
        levelView._onClick.AddPersistentListener(SelectableSfx(levelView.gameObject).PlaySelectSFX); // a submit's select sound
        practice._practiceList._viewPrefab = levelView;
        var practiceDifficulty = practiceHandler._selectDifficultyMenu;
        UnityEngine.Events.UnityAction Pick(string level) => () => { practice.SetDifficulty(level); practiceDifficulty.CloseAndOpen(practiceHandler._selectLevelMenu); };
        practiceDifficulty._firstSelectable = Button(practiceDifficulty, "Medium", Pick("Medium")).GetComponent<Button>();
        Button(practiceDifficulty, "Hard", Pick("Hard"));

        var speedrun = mainMenu._speedrunMenu.gameObject.AddComponent<SpeedrunMenu>();
        speedrun._mainMenu = mainMenu;
        speedrun._startButton = InputElement(speedrun.gameObject, "Start");

        rankings.headerText = Child(ranking, "Header").AddComponent<Text>();
        rankings.criteriaText = Child(ranking, "Criteria").AddComponent<UILocalizeText>();
        rankings.loadingFeedback = Child(ranking, "Loading");
        rankings.rankViewGroup = Child(ranking, "Ranks").AddComponent<GridLayoutGroup>();
        ScrollingList(ranking, rankings.rankViewGroup.gameObject);
        firstMenu._rankingMenu._firstSelectable = Child(ranking, "Empty").AddComponent<Selectable>();
        // The score row the board clones: rank, player, value and flag, scrolled into view when selected.
        var rankView = Child(prefabs, "RankView").AddComponent<RectTransform>().gameObject.AddComponent<RankView>();
        rankView.gameObject.AddComponent<Animator>();
        rankView.gameObject.AddComponent<UIScrollingElement>();
        rankView._rankText = Child(rankView.gameObject, "Rank").AddComponent<Text>();
        rankView._playerNameText = Child(rankView.gameObject, "Player").AddComponent<Text>();
        rankView._valueText = Child(rankView.gameObject, "Value").AddComponent<Text>();
        rankView._flagImage = Child(rankView.gameObject, "Flag").AddComponent<Image>();
        rankView._onClick = new UnityEngine.Events.UnityEvent();
        rankings.rankViewPrefab = rankView.gameObject;

        // Options and the settings menus it opens (video, audio, game, controls), a row for each widget of the settings.
        var optionsMenu = options.gameObject.AddComponent<OptionsMenu>();
        var video = Menu(first, "Video");
        options._firstSelectable = Button(options, "Video", () => options.CloseAndOpen(video)).GetComponent<Button>();
        var videoSettings = SettingsMenu(video);
        videoSettings._resolutionSelection = Setting<ResolutionSelection>(video, "Resolution");
        videoSettings._resolutionSelection.RefreshRateSelection = Setting<RefreshRateSelection>(video, "RefreshRate");
        videoSettings._fullscreenSelection = Setting<FullScreenSelection>(video, "FullScreen", "Windowed", "Fullscreen");
        Setting<QualitySelection>(video, "Quality");
        Setting<ResolutionQualitySelection>(video, "ResolutionQuality");
        Setting<VSyncSelection>(video, "VSync", "Off", "On");
        SliderRow(video, "Brightness").gameObject.AddComponent<BrightnessSlider>();

        var audio = Menu(first, "Audio");
        Button(options, "Audio", () => options.CloseAndOpen(audio));
        var audioSettings = SettingsMenu(audio);
        foreach (var bus in new[] { new AkRTPCReference { name = "SFX_VOLUME", ID = AK.GAME_PARAMETERS.SFX_VOLUME },
            new AkRTPCReference { name = "MUSIC_VOLUME", ID = AK.GAME_PARAMETERS.MUSIC_VOLUME }, new AkRTPCReference { name = "VOICE_VOLUME", ID = AK.GAME_PARAMETERS.VOICE_VOLUME } })
        {
            var volume = SliderRow(audio, bus.name, 100f).gameObject.AddComponent<AudioVolumeSlider>(); // the settings keep volumes in percent
            volume.busSlider = volume.GetComponent<Slider>();
            volume.busReferences = bus;
        }
        Setting<MixSettingsHandler>(audio, "Mix", System.Enum.GetNames(typeof(SettingsManager.AudioDuelsSettings.MixSettings)));
        Setting<SubtitlesSelection>(audio, "Subtitles", "Off", "On");
        var voices = new[] { "English (US)", "French (France)" }; // the voice languages the settings start from
        Setting<VoicesLanguageHandler>(audio, "VoiceLanguage", voices)._languagesID = voices;

        var game = Menu(first, "Game");
        Button(options, "Game", () => options.CloseAndOpen(game));
        var gameSettings = SettingsMenu(game);
        Setting<LanguageSelection>(game, "Language");
        var hud = Setting<HUDSelection>(game, "HUD", "Off", "On");
        hud._timer = Setting<TimeSelection>(game, "Time", "No", "Walkthrough", "Session").GetComponent<SelectionCounter>();

        // The controls: the input settings and a row for each keyboard binding, whose defaults come back with the bindings'.
        optionsMenu._controlsMenu = options.gameObject.AddComponent<ControlsMenuHandler>();
        var controls = Menu<UIControlKeyboardMenuGroup>(Child(first, "Controls"));
        controls.bindingSelectionInputBlocker = Child(controls.gameObject, "BindingBlocker");
        optionsMenu._controlsMenu._pcControlsMenu = controls;
        Button(options, "Controls", optionsMenu.OpenControlsMenu);
        var controlsSettings = SettingsMenu(controls);
        controlsSettings.resetKeyboardBindings = true;
        Setting<PadVibrationSelection>(controls, "Vibration", "Off", "On");
        var layout = Setting<GamepadLayoutSelection>(controls, "GamepadLayout", System.Enum.GetNames(typeof(GamepadLayout)));
        layout._text = Child(layout.gameObject, "Text").AddComponent<Text>();
        layout._id = ""; // as Unity leaves an unset string
        Setting<ReticleModeSelection>(controls, "ReticleMode", System.Enum.GetNames(typeof(ReticleControlType)));
        Setting<UseReticleSelection>(controls, "UseReticle", "Off", "On");
        SliderRow(controls, "RadialSensitivity").gameObject.AddComponent<RadialSensitivitySlider>();
        for (var action = InputControlManager.EBindableMCAction.Up; action < InputControlManager.EBindableMCAction.Max; action++)
        {
            var binding = Button(controls, action.ToString()).AddComponent<UIPcInput>();
            binding.actionType = action;
            binding.inputLabel = Child(binding.gameObject, "Input").AddComponent<UILocalizeText>();
            binding.inputLabel._id = "";
            binding.GetComponent<Button>().onClick.AddListener(binding.OnClick);
        }
        foreach (var settings in new[] { videoSettings, audioSettings, gameSettings, controlsSettings })
        {
            settings._valuesToManage = settings.GetComponentsInChildren<Selectable>(true);
            settings._menu._firstSelectable = settings._valuesToManage[0];
        }

        // Credits: the group their lines are laid out in, the text they copy, and the empty group they clone.
        var creditsHandler = credits.gameObject.AddComponent<CreditsHandler>();
        credits.gameObject.AddComponent<CreditsMenu>().credits = creditsHandler;
        var scroll = Child(credits.gameObject, "Scroll").AddComponent<RectTransform>();
        creditsHandler.creditsGroup = Child(scroll.gameObject, "Lines").AddComponent<RectTransform>();
        creditsHandler.textReferenceGameObject = Child(credits.gameObject, "Text");
        creditsHandler.textReferenceGameObject.AddComponent<Text>();
        creditsHandler.textReferenceGameObject.AddComponent<ContentSizeFitter>();
        creditsHandler.emptySubgroupReference = Child(prefabs, "Subgroup").AddComponent<RectTransform>().gameObject;
        creditsHandler.emptySubgroupReference.AddComponent<CanvasGroup>();

        var buyDLC = mainMenu._buyDLCMenu.gameObject.AddComponent<BuyDLCMenu>();
        buyDLC._noOverlayText = Child(buyDLC.gameObject, "NoOverlayText");
        buyDLC._noOverlaySpace = Child(buyDLC.gameObject, "NoOverlaySpace");
        buyDLC._startButton = InputElement(buyDLC.gameObject, "Start");

        // Load game: the slot tile the menu clones for each saved slot.
        var slot = Child(prefabs, "GameSlot").AddComponent<GameSlotView>();
        slot.gameObject.AddComponent<Animator>();
        slot._descriptionView = Child(slot.gameObject, "Description");
        slot._emptySlotView = Child(slot.gameObject, "Empty");
        slot._currentLevel = Child(slot._descriptionView, "Level").AddComponent<Text>();
        slot._gameDifficulty = Child(slot._descriptionView, "Difficulty").AddComponent<Text>();
        slot._time = Child(slot._descriptionView, "Time").AddComponent<Text>();
        slot._stats = Child(slot._descriptionView, "Stats").AddComponent<Text>();
        slot._vignette = Child(slot._descriptionView, "Vignette").AddComponent<Image>();
        SelectableSfx(slot.gameObject);
        slot._onClick = new UnityEngine.Events.UnityEvent();
        slot._onClick.AddPersistentListener(slot.LoadSlot);
        slot._onDeleteClick = new UnityEngine.Events.UnityEvent();
        slot._onDeleteClick.AddPersistentListener(slot.DeleteSlot);
        loadGameMenu._slotViewPrefab = slot;
        loadGameMenu._mainMenu = mainMenu;
        first.SetActive(true);
    }

    // The host's log of the splash screens shown.
    class SplashLog : StateMachineBehaviour
    {
        public string screen;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) =>
            System.Console.WriteLine("[host] frame " + Time.frameCount + ": splash screen " + screen);
    }

    static StateMachineBehaviour Logged(string screen)
    {
        var log = ScriptableObject.CreateInstance<SplashLog>();
        log.screen = screen;
        return log;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A closed menu: an inactive group whose animator plays its open and close states.
    static UIMenuGroup Menu(GameObject parent, string name) => Menu<UIAnimatorMenuGroup>(Child(parent, name));

    // The same on the object, with the group of the game's type T after the components already there.
    static T Menu<T>(GameObject go) where T : UIAnimatorMenuGroup
    {
        go.SetActive(false);
        var animator = go.AddComponent<Animator>();
        animator.updateMode = AnimatorUpdateMode.UnscaledTime; // menus open and close while the game is paused
        animator.AddState("Closed");
        animator.AddState("Opening", ScriptableObject.CreateInstance<UIMenuStateOpen>()).length = 0.25f;
        animator.AddState("Opened");
        animator.AddState("Closing", ScriptableObject.CreateInstance<UIMenuStateClose>()).length = 0.25f;
        animator.AddTransition("Closed", "Opening", "Open");
        animator.AddTransition("Opening", "Opened");
        animator.AddTransition("Opened", "Closing", "Close");
        animator.AddTransition("Closing", "Closed");
        return go.AddComponent<T>();
    }

    // A row of a menu, under the one before, for the pad's navigation.
    static GameObject Row(UIMenuGroup menu, string name)
    {
        var go = Child(menu.gameObject, name);
        go.transform.localPosition = Vector3.down * 50f * go.transform.GetSiblingIndex();
        return go;
    }

    // A button of a menu, with the call its click makes, as the scene set its On Click list.
    static GameObject Button(UIMenuGroup menu, string name, UnityEngine.Events.UnityAction onClick = null)
    {
        var go = Row(menu, name);
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    // The manager of a settings menu, which restores its widgets' defaults (Delete, once the popup confirms).
    static SettingsMenuManager SettingsMenu(UIMenuGroup menu)
    {
        var manager = menu.gameObject.AddComponent<SettingsMenuManager>();
        manager._menu = menu;
        manager._defaultOptionsAvailable = true;
        return manager;
    }

    // A setting of a menu: a counter over its values (left and right pick), then the handler T that applies the setting.
    static T Setting<T>(UIMenuGroup menu, string name, params string[] values) where T : SelectionSettingsHandler
    {
        var counter = Row(menu, name).AddComponent<SelectionCounter>();
        counter._values = values;
        counter._leftArrow = Child(counter.gameObject, "Left").AddComponent<Text>();
        counter._rightArrow = Child(counter.gameObject, "Right").AddComponent<Text>();
        counter.OnIndexChanged = new SelectionCounter.SelectionCounterIndex();
        counter.OnLabelChanged = new SelectionCounter.SelectionCounterLabel();
        return counter.gameObject.AddComponent<T>();
    }

    // A slider of a menu, from 0 to its maximum (left and right move it by a tenth).
    static Slider SliderRow(UIMenuGroup menu, string name, float maxValue = 1f)
    {
        var slider = Row(menu, name).AddComponent<Slider>();
        slider.maxValue = maxValue;
        return slider;
    }

    // The list of a menu that scrolls its selected item into view: the selectable manager and the scroll view on the item's
    // grandparent, over the laid-out content.
    static UIScrollingHandler ScrollingList(GameObject view, GameObject content)
    {
        view.AddComponent<UISelectableManager>();
        view.AddComponent<RectTransform>();
        var rect = content.GetComponent<RectTransform>();
        view.AddComponent<ScrollRect>().content = rect != null ? rect : content.AddComponent<RectTransform>();
        if (content.GetComponent<GridLayoutGroup>() == null) content.AddComponent<GridLayoutGroup>();
        return view.AddComponent<UIScrollingHandler>();
    }

    // The sounds of a selectable, with the events it posts, which the code names nowhere: empty.
    static UISelectableSfx SelectableSfx(GameObject go)
    {
        var sfx = go.AddComponent<UISelectableSfx>();
        sfx._selectEvent = new AkEventReference();
        sfx._naviguationUpDownEvent = new AkEventReference();
        sfx._valueChangedEvent = new AkEventReference();
        return sfx;
    }

    // An input hint of a menu: its icon and its label.
    static UIMenuInputElement InputElement(GameObject parent, string name)
    {
        var element = Child(parent, name).AddComponent<UIMenuInputElement>();
        element.buttonImage = Child(element.gameObject, "Icon").AddComponent<Image>();
        element.text = Child(element.gameObject, "Label").AddComponent<Text>();
        return element;
    }

    // The popup that asks for confirmations, with its manager.
    static void Popup(GameObject canvas)
    {
        var popups = Child(canvas, "PopUps");
        var popupGroup = Menu(popups, "PopUp");
        var popup = popupGroup.gameObject.AddComponent<UIPopup>();
        popupGroup._firstSelectable = popup;
        popup._titleText = Child(popupGroup.gameObject, "Title").AddComponent<Text>();
        popup._messageText = Child(popupGroup.gameObject, "Message").AddComponent<Text>();
        popup._okInput = InputElement(popupGroup.gameObject, "Ok");
        popup._option1 = popup._okInput.gameObject;
        popup._cancelInput = InputElement(popupGroup.gameObject, "Cancel");
        popup._option2 = popup._cancelInput.gameObject;
        popups.AddComponent<UIPopupManager>()._popUp = popup;
    }

    /// <summary>LoadingScene: the loading screen, which follows the global manager's loading state, and its events.</summary>
    public static void LoadingScene()
    {
        var screen = new GameObject("LoadingScreen").AddComponent<UILoadScene>();
        screen.LoadingProgress = new UnityFloatEvent();
        screen.NewState = new UnityStringEvent();
    }

    /// <summary>
    /// Law, the first level: the game manager, the time manager, the handlers of the states the story goes through with
    /// their main cameras (the path, whose end the player touches, the intro cutscene, the arena, where the player
    /// enters 10 m from Law, the outro cutscene, and the path after the fight, whose end ends the level), the player,
    /// Law with its phases and behaviour trees, and the loader of InGameUI.
    /// The player's sword deals swordDamage, and Law goes through phases of these HP.
    /// </summary>
    public static void Law(EDamage swordDamage, params int[] phaseHps)
    {
        new GameObject("GameManager").AddComponent<GameManager>().initialGameState = GameState.Path;
        new GameObject("TimeManager").AddComponent<TimeManager>();
        new GameObject("PoolSceneProfile").AddComponent<PoolSceneProfile>().data = new PoolSceneProfileData[3];
        new GameObject("HUDLoader").AddComponent<HUDLoader>();
        var end = Child(State(GameState.Path), "PathEnd").AddComponent<GameStateTriggerHandler>();
        end.specificFromGameState = GameState.Path;
        end.gameStateToTrigger = GameState.Intro;
        Cutscene(GameState.Intro);
        LawPlayer(swordDamage);
        var arena = State(GameState.Arena);
        var start = Child(arena, "PlayerStart").AddComponent<GameStateStartPosition>();
        start.activeGameState = GameState.Arena;
        start.objectType = GameStateStartPosition.ObjectType.Player;
        start.transform.position = new Vector3(0f, 0f, -10f);
        LawBoss(arena, phaseHps);
        Cutscene(GameState.Outro);
        var levelEnd = Child(State(GameState.PostCombatPath), "PostCombatPathEnd").AddComponent<PlayMakerFSM>();
        levelEnd.Fsm.AddState("Wait").On("TRIGGER ENTER", "End");
        levelEnd.Fsm.AddState("End", new PMTriggerLevelEnd());
    }

    // A cutscene's state, whose camera's last shot ends it.
    static void Cutscene(GameState state)
    {
        var camera = State(state).transform.Find("MainCamera").gameObject.AddComponent<Animator>();
        camera.AddState("Shot").length = 3f;
        camera.AddState("LastShot", ScriptableObject.CreateInstance<CutsceneLastAnimStateSMB>()).length = 5f;
        camera.AddTransition("Shot", "LastShot");
    }

    // A game state's handler, with the state's main camera.
    static GameObject State(GameState state)
    {
        var go = new GameObject(state.ToString());
        go.AddComponent<GameStateHandler>().activeGameState = state;
        var camera = Child(go, "MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return go;
    }

    // A pawn's animator holds these states of its controller, each known by the hash HashManager holds for it.
    static Animator Model(GameObject pawn, params string[] states)
    {
        var model = Child(pawn, "Model");
        var animator = model.AddComponent<Animator>();
        foreach (var state in states) animator.AddState(state).fullPathHash = Animator.StringToHash(state);
        model.AddComponent<PawnAnimEventHandler>();
        model.AddComponent<PawnRootMotionController>();
        pawn.AddComponent<CharacterController>();
        pawn.AddComponent<NavMeshAgent>();
        pawn.AddComponent<ImpulseReceiver>();
        return animator;
    }

    static void LawPlayer(EDamage swordDamage)
    {
        var go = new GameObject("Player") { tag = "Player" };
        // Idle, the gun drawn, the sword drawn, prepared and swung, and a hit taken in any of them, back to idle.
        var states = new[] { "NormalIdle", "GunUnsheathe", "GunIdle", "SwordUnsheathe", "SwordIdle", "SwordAttackPrepare" };
        var animator = Model(go, states.Append("SReceiveHit").ToArray());
        var swing = animator.AddState("SwordAttack");
        swing.fullPathHash = swing.hash;
        foreach (var state in states.Append("SwordAttack")) animator.AddTransition(state, "SReceiveHit", "ReceiveHit");
        animator.AddTransition("SReceiveHit", "NormalIdle");
        animator.AddTransition("NormalIdle", "GunUnsheathe", "UnsheatheGun");
        animator.AddTransition("GunUnsheathe", "GunIdle");
        animator.AddTransition("GunIdle", "SwordAttackPrepare", "TSwordAttackPrepare");
        animator.AddTransition("NormalIdle", "SwordUnsheathe", "UnsheatheSword");
        animator.AddTransition("SwordUnsheathe", "SwordIdle");
        animator.AddTransition("SwordIdle", "SwordAttackPrepare", "TSwordAttackPrepare");
        animator.AddTransition("SwordIdle", "SwordAttack", "TSwordAttack");
        animator.AddTransition("SwordAttackPrepare", "SwordAttack", "TSwordAttack");
        animator.AddTransition("SwordAttack", "SwordIdle");
        // The swing's clip: the sword hits from a third of it to two thirds, with the first slash's hit properties.
        var hit = new HitProperties { type = HitProperties.EHitType.Sword, hitDamage = swordDamage, isKnockdown = true };
        var slash = ScriptableObject.CreateInstance<ScriptableHitProperties>();
        slash.name = "SwordAttack1";
        slash.hitProperties = hit;
        swing.clip = new AnimationClip { name = "SwordAttack1", events = new[] {
            new AnimationEvent { functionName = "OnSwordActiveBegin", objectReferenceParameter = slash, time = 0.33f },
            new AnimationEvent { functionName = "OnSwordActiveEnd", time = 0.66f } } };
        // The gun's muzzle bone, and the teleport effects of a fall.
        Child(animator.gameObject, "loc_GunMuzzle");
        var vfx = Child(go, "VFX");
        foreach (var name in new[] { "VFX_MC_Teleport_In", "VFX_MC_Teleport_Out" })
        {
            var teleport = Child(vfx, name).AddComponent<TimelineFXController>();
            teleport.VFXs = new TimelineFXController.TimelineVFX[0];
            teleport.SFXs = new TimelineFXController.TimelineSFX[0];
            teleport.AkSFXs = new TimelineFXController.TimelineAkSFX[0];
        }
        // Before the pawn: its RequireComponent would add a plain Damageable, which destroys the player at 0 HP.
        go.AddComponent<PawnDamageable>();
        go.AddComponent<PlayerPawn>().model = animator.gameObject;
        var controller = go.AddComponent<PlayerPawnController>();
        controller.dodgeIndicatorPrefab = DodgeIndicatorPrefab();
        controller.closeCombatTriggerIndicatorGo = new GameObject("CloseCombatTrigger");
        go.AddComponent<PlayerPawnStateController>();
        // The player's mass: the impulse of a slash at a target d metres away (100 d + 100, spent at the receiver's
        // recover speed) carries the player about d metres.
        go.GetComponent<ImpulseReceiver>().mass = 25f;
        var sword = Child(go, "SwordColliderTest");
        sword.AddComponent<HitResolver>().hitProperties = hit;
        sword.AddComponent<SwordCollisionsHandler>();
    }

    // The dodge indicator prefab: its quads and projectors, as DodgeIndicator finds them.
    static GameObject DodgeIndicatorPrefab()
    {
        var root = new GameObject("DodgeIndicator");
        foreach (var path in new[] { "Quads/QuadCircles/CircleGrey", "Quads/QuadCircles/CircleRed", "Quads/QuadCircles/CircleBlue", "Quads/QuadDodge",
            "Projectors/CircleGrey", "Projectors/CircleRed", "Projectors/CircleBlue", "Projectors/ProjDodge" })
        {
            GameObject parent = root;
            foreach (var name in path.Split('/'))
                parent = parent.transform.Find(name)?.gameObject ?? Child(parent, name);
            if (path.StartsWith("Quads")) parent.AddComponent<MeshRenderer>();
            else parent.AddComponent<Projector>().material = new Material(Shader.Find("Projector"));
        }
        root.AddComponent<DodgeIndicator>();
        return root;
    }

    static void LawBoss(GameObject arena, int[] phaseHps)
    {
        // The phases' pattern weights: each of Law's patterns in its data, alike.
        var data = Helper.LoadDictionaryFromFile(BossPhase.GetCharacterPatternsFilePath("Law"));
        var phases = ScriptableObject.CreateInstance<BossFightPhases>();
        phases.phases = new List<BossFightPhase>();
        foreach (int phaseHp in phaseHps)
        {
            var phase = new LawPhase();
            List<PatternWeight> Weights(BossPhase.EPatternType type) => phase.GetPatternsIds(type)
                .Where(id => data.ContainsKey(phase.GetPatternNameAlloc(type, id))).Select(id => new PatternWeight(id, 1)).ToList();
            phase.attackPatternsWeight = Weights(BossPhase.EPatternType.Attack);
            phase.gapCloserPatternsWeight = Weights(BossPhase.EPatternType.GapCloser);
            phase.idlePatternsWeight = Weights(BossPhase.EPatternType.Idle);
            phase.defensePatternsWeight = new List<PatternWeight>(); // the defenses are weighed per attack type, below
            phase.defensePatternsWeightList = Enumerable.Range(0, (int)BossPhase.EAttackType.Max)
                .Select(type => new PatternsWeightsList { patternsWeights = Weights(BossPhase.EPatternType.Defense) }).ToList();
            var container = ScriptableObject.CreateInstance<BossPhaseLawContainer>();
            container._normalBossPhase = container._closeModeBossPhase = phase;
            phases.phases.Add(new BossFightPhase(container) { phaseHp = phaseHp });
        }
        new GameObject("BossFightPhases").AddComponent<SetBossFightPhases>().bossFightPhases = phases;

        var go = Child(arena, "Law");
        go.tag = "Boss";
        // Idle, a knock-down (falling, lying on the ground, standing up), and the moves of Law's patterns: each entered from any of
        // these states by the special-pattern trigger with the move's id, its states one after the other back to idle,
        // a state named ...Idle looping until its end trigger.
        var moves = new Dictionary<NPCLawPawnController.ELawSpecialPattern, string[]> {
            [NPCLawPawnController.ELawSpecialPattern.BasicIdle] = new[] { "SLawBasicIdlestance1_idle" },
            [NPCLawPawnController.ELawSpecialPattern.Stance1GunShotBasic] = new[] {
                "SLawStance1GunShotBasicstance1_gunShot1Start", "SLawStance1GunShotBasicstance1_gunShot3Shot", "SLawStance1GunShotBasicstance1_gunShot4End" },
            [NPCLawPawnController.ELawSpecialPattern.GuardDefense] = new[] { "SLawGuardDefensestance1_guard2Idle", "SLawGuardEndstance1_guard3End" },
            [NPCLawPawnController.ELawSpecialPattern.Stance1BasicGapCloserForward] = new[] {
                "SLawStance1BasicGapCloserForwardstance1_gapBasicForward1Start", "SLawStance1BasicGapCloserForwardstance1_gapBasicForward2Idle" } };
        const string shot = "SLawStance1GunShotBasicstance1_gunShot3Shot";
        var animator = Model(go, new[] { "NormalIdle", "SGroundHit", "SGroundIdle", "SGroundStandUp" }.Concat(moves.Values.SelectMany(m => m)).Where(m => m != shot).ToArray());
        var shooting = animator.AddState(shot);
        shooting.fullPathHash = shooting.hash;
        foreach (var from in moves.Values.SelectMany(m => m).Prepend("NormalIdle"))
        {
            animator.AddTransition(from, "SGroundHit", "THitGround");
            foreach (var move in moves) animator.AddTransition(from, move.Value[0], "TSpecialPattern", "PSpecialPatternId", (int)move.Key);
        }
        animator.AddTransition("SGroundHit", "SGroundIdle");
        animator.AddTransition("SGroundIdle", "SGroundStandUp", "TGroundStandUp");
        animator.AddTransition("SGroundStandUp", "NormalIdle");
        foreach (var move in moves.Values)
            for (int i = 0; i < move.Length; i++)
                animator.AddTransition(move[i], i + 1 < move.Length ? move[i + 1] : "NormalIdle", move[i].EndsWith("idle", System.StringComparison.OrdinalIgnoreCase) ? "TEndAutomatizedLoop" : null);
        var model = animator.gameObject;
        // The shot's clip fires a bullet from the gun's muzzle towards the player.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var bullet = Child(prefabs, "LawBullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Projectile>();
        bullet.AddComponent<HitResolver>().hitProperties = new HitProperties { type = HitProperties.EHitType.Bullet, hitDamage = EDamage.Medium };
        bullet.AddComponent<ProjectileCollisionsHandler>();
        var info = ScriptableObject.CreateInstance<ProjectileInfo>();
        info.prefab = bullet;
        info.boneName = NORRELIAStrings.locatorGunMuzzle;
        info.faceMCAtStart = true;
        info.speed = 20f;
        info.lifeTime = 2f;
        Child(model, info.boneName);
        shooting.clip = new AnimationClip { name = "stance1_gunShot3Shot", events = new[] { new AnimationEvent { functionName = "FireProjectile", objectReferenceParameter = info, time = 0.5f } } };
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { shooting.clip } };
        model.AddComponent<ShootPatternEventHandler>();
        Child(model, "LeftHandLookController").AddComponent<HeadLookController>();
        foreach (var name in new[] { "VFX_Law_WeaponCharge_Gun", "VFX_Law_WeaponCharge_Stick" })
        {
            var charge = Child(model, name).AddComponent<VFXWeaponCharge>();
            charge.center = charge.gameObject;
            charge.innerGlowParticles = charge.outerGlowParticles = charge.collapsingParticles = charge.gameObject.AddComponent<ParticleSystem>();
        }
        Child(model, "VFX_Law_Stick").AddComponent<VFXLawStick>();
        var body = Child(model, "Body");
        body.AddComponent<GuardianRenderer>().affectedByInnerHighlight = new Renderer[] { body.AddComponent<SkinnedMeshRenderer>() };
        var pawn = go.AddComponent<AIPawn>();
        pawn.model = model;
        pawn.pawnName = "Law";
        go.AddComponent<NPCLawPawnController>();
        go.AddComponent<NPCLawPawnStateController>();
        go.AddComponent<PawnDamageable>();
        // Law's trees: the fight, and the check of its phase (which goes on while a knock-down's hit plays).
        go.AddComponent<BehaviorTree>().RootTask = LawFight();
        go.AddComponent<BehaviorTree>().RootTask = new ACheckBossFightPhase();
        foreach (var tree in go.GetComponents<BehaviorTree>()) tree.RestartWhenComplete = true;
    }

    // The fight: the first that runs of a hit's reaction, a defense against the player's slash, an attack of the
    // phase once the fight started (closing the gap first), and an idle of the phase.
    static Task LawFight()
    {
        var hit = new SharedObject { Name = "hitInfo" };
        var charge = new SharedFloat { Name = "incomingHitCharge" };
        var attackType = new SharedInt { Name = "attackType" };
        var defense = new SharedString { Name = "defensePattern" };
        var attack = new SharedString { Name = "attackPattern" };
        var gapCloser = new SharedString { Name = "gapCloserPattern" };
        var idle = new SharedString { Name = "idlePattern" };
        var precise = new SharedBool { Name = "usePreciseDestination" };
        var destination = new SharedVector3 { Name = "preciseDestination" };
        var min = new SharedFloat { Name = "minWishedDistance" };
        var max = new SharedFloat { Name = "maxWishedDistance" };
        return new Selector { children = {
            new Sequence { abortType = AbortType.LowerPriority, children = { new CIsHit { hitInfoRef = hit }, new APlayHit { hitInfo = hit } } },
            new Sequence { abortType = AbortType.LowerPriority, children = {
                new CIncomingSlash { incomingHitCharge = charge },
                new ASetAttackType { attackTypeReference = attackType, attackTypeValue = BossPhase.EAttackType.FrontSlash },
                new CPhaseShouldDefend { attackType = attackType },
                new OPhaseChooseDefensePattern { currentDefensePattern = defense, currentAttackType = attackType, children = {
                    new ODefensePatternSelectTask { defensePatternName = defense, children = { new AExecuteDefensePattern { defensePatternName = defense } } } } } } },
            new Sequence { children = {
                new CStartBossFight(),
                new OPhaseChooseAttackPattern { currentAttackPattern = attack, usePreciseDestination = precise, preciseDestination = destination,
                    minWishedDistanceVariable = min, maxWishedDistanceVariable = max, children = {
                    new CPhaseCanAttack(),
                    new Selector { children = {
                        new CDistanceFromPlayer { minDistance = min, maxDistance = max },
                        new OPhaseChooseGapCloserPattern { currentGapCloserPattern = gapCloser, usePreciseDestination = precise, preciseDestination = destination,
                            minWishedDistanceVariable = min, maxWishedDistanceVariable = max, children = {
                            new OGapCloserPatternSelectTask { gapCloserPatternName = gapCloser, children = {
                                new AExecuteGapCloserPattern { gapCloserPatternName = gapCloser, usePreciseDestination = precise, destination = destination,
                                    minWishedDistance = min, maxWishedDistance = max } } } } } } },
                    new OAttackPatternSelectTask { attackPatternName = attack, children = { new AExecuteAttackPattern { attackPatternName = attack } } } } } } },
            new OPhaseChooseIdlePattern { currentIdlePattern = idle, usePreciseDestination = precise, preciseDestination = destination,
                minWishedDistanceVariable = min, maxWishedDistanceVariable = max, children = {
                new OIdlePatternSelectTask { idlePatternName = idle, children = { new AExecuteIdlePattern { idlePatternName = idle } } } } } } };
    }

    /// <summary>
    /// InGameUI, which a level's HUDLoader loads over it: the input handler, the pause menu, the player's HUD, the
    /// game-over menu, the practice and speedrun end screens, and the event system they share.
    /// </summary>
    public static void InGameUI()
    {
        new GameObject("UIInputHandler").AddComponent<UIInputHandler>();
        // The debug stats, off until opened (the input handler looks them up).
        new GameObject("DebugStatsMenu").AddComponent<DebugStatsMenu>().enabled = false;
        var events = new GameObject("EventSystem");
        var eventSystem = events.AddComponent<EventSystem>();
        events.AddComponent<TGBInputModule>();
        events.AddComponent<GUIInputModuleActionAdapter>();
        var dpad = events.AddComponent<DebugDPadMapInput>();

        // The debug menu: a row for each debug command, made from the row prefab.
        var debug = HidingMenu<DebugMenuGUI>("DebugMenu");
        debug.eventSystem = eventSystem;
        debug.currentDPadModule = dpad;
        Child(debug.gameObject, "Canvas").AddComponent<Canvas>();
        debug.debugCommandParent = (RectTransform)Child(debug.gameObject, "Commands").AddComponent<RectTransform>();
        debug.scrollBar = Child(debug.gameObject, "ScrollBar").AddComponent<Scrollbar>();
        debug.debugCommandPrefab = new GameObject("DebugCommand", typeof(RectTransform));
        var row = debug.debugCommandPrefab.AddComponent<DebugCommandGUI>();
        row.commandNameText = Child(row.gameObject, "Name").AddComponent<Text>();
        row.activableText = Child(row.gameObject, "Activable").AddComponent<Text>();
        row.keyboardShortcutText = Child(row.gameObject, "Shortcut").AddComponent<Text>();
        row.focusImage = Child(row.gameObject, "Focus").AddComponent<Image>();
        row.bindableImage = Child(row.gameObject, "Bindable").AddComponent<Image>();

        var pause = new GameObject("Pause").AddComponent<PauseMenu>();
        pause.eventSystem = eventSystem;
        var canvas = Child(pause.gameObject, "Canvas");
        canvas.AddComponent<Canvas>();
        pause.menuPause = Menu(canvas, "PauseMenu");
        pause.menuControl = Menu(canvas, "Controls");
        pause.menuOptions = Menu(canvas, "Options");
        pause.ResumeButton = Button(pause.menuPause, "Resume", pause.Resume);
        pause.restartButton = Button(pause.menuPause, "Restart", pause.ConfirmRestart);
        Button(pause.menuPause, "MainMenu", pause.ConfirmGoToMainMenu);
        Button(pause.menuPause, "Quit", pause.ExitGame);
        pause.debugStateText = Child(canvas, "DebugState").AddComponent<Text>();
        pause.debugCommandDescriptionText = Child(canvas, "DebugCommands").AddComponent<Text>();

        var hud = new GameObject("PlayerGUI");
        hud.AddComponent<Canvas>();
        var gui = hud.AddComponent<PlayerGUI>();
        // The HUD's panel, shown in the arena only.
        var panel = Child(hud, "HUD");
        var shown = Child(hud, "GameStates");
        shown.SetActive(false);
        var states = shown.AddComponent<UIGameStateHandler>();
        states.playerGUIGameObject = panel;
        states.gameStateUIEnabled = 1 << (int)GameState.Arena;
        shown.SetActive(true);
        gui.playerMessageText = Child(panel, "Message").AddComponent<Text>();
        gui.grabInputArea = Child(panel, "GrabInput");
        gui.grabInputArea.AddComponent<Animator>();
        var sounds = gui.grabInputArea.AddComponent<GrabSFXHandler>();
        sounds._grabSuccessSFX = new AkEventReference();
        sounds._grabFailSFX = new AkEventReference();

        var gameOver = new GameObject("GameOver").AddComponent<GameOverMenu>();
        gameOver._eventSystem = eventSystem;
        canvas = Child(gameOver.gameObject, "Canvas");
        canvas.AddComponent<Canvas>();
        gameOver._menu = Menu(canvas, "GameOverMenu");
        gameOver._voice = gameOver._menu.gameObject.AddComponent<UIVoiceLineGameOver>();
        gameOver._buttons = Child(gameOver._menu.gameObject, "Buttons");
        Child(gameOver._buttons, "Restart").AddComponent<Button>().onClick.AddListener(gameOver.Restart);
        gameOver._difficultyMenuButton = Child(gameOver._buttons, "ChangeDifficulty");
        gameOver._difficultyMenuButton.AddComponent<Button>().onClick.AddListener(gameOver.OpenChangeDifficultyMenu);
        Child(gameOver._buttons, "MainMenu").AddComponent<Button>().onClick.AddListener(gameOver.ConfirmGoToMainMenu);
        gameOver._changeDifficultyMenu = Menu(canvas, "ChangeDifficulty");
        gameOver._changeDifficultyMenu.gameObject.AddComponent<DifficultyMenu>();
        gameOver._furiCanvasGroup = Child(canvas, "Furi").AddComponent<CanvasGroup>();
        gameOver._lineCanvasGroup = Child(canvas, "Line").AddComponent<CanvasGroup>();

        // The popup of the pause and game-over menus' confirmations, over them.
        var popupCanvas = new GameObject("PopUpCanvas");
        popupCanvas.AddComponent<Canvas>();
        Popup(popupCanvas);

        var practice = HidingMenu<EndScreenPractice>("EndScreenPractice");
        practice._eventSystem = eventSystem;
        practice._menu = EndMenu(practice);
        practice._rewardMenu = Reward(practice.gameObject);
        Wire(practice);
        var speedrun = HidingMenu<EndLevelSpeedrun>("EndLevelSpeedrun");
        speedrun._eventSystem = eventSystem;
        speedrun._menu = EndMenu(speedrun);
        Wire(speedrun);
    }

    // A practice reward's menu, with its artwork and the artwork's image (a serialized private field).
    static RewardMenu Reward(GameObject parent)
    {
        var reward = Menu(parent, "Reward").gameObject.AddComponent<RewardMenu>();
        reward._artwork = Child(reward.gameObject, "Artwork").AddComponent<RewardArtworkSimple>();
        typeof(RewardArtworkSimple).GetField("_img", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reward._artwork, reward._artwork.gameObject.AddComponent<Image>());
        return reward;
    }

    // A menu that hides itself once up (an end screen, the debug menu): an animated menu group, active at first.
    static T HidingMenu<T>(string name) where T : Component
    {
        var menu = Menu(new GameObject(name + "Canvas"), name);
        menu.gameObject.SetActive(true);
        return menu.gameObject.AddComponent<T>();
    }

    // An end screen's menu: its prompts, the first one selected when the menu shows.
    static GameObject EndMenu(Component screen)
    {
        var menu = Child(screen.gameObject, "Menu");
        Child(menu, "Continue");
        return menu;
    }

    // The texts and rank icons of a screen, each an object of its own under it.
    static void Wire(Component screen)
    {
        foreach (var f in screen.GetType().GetFields().Where(f => f.GetValue(screen) == null))
        {
            if (f.FieldType == typeof(Text)) f.SetValue(screen, Child(screen.gameObject, f.Name).AddComponent<Text>());
            else if (f.FieldType == typeof(RankIconManager))
            {
                var icons = Child(screen.gameObject, f.Name).AddComponent<RankIconManager>();
                f.SetValue(screen, icons);
                foreach (var rank in typeof(RankIconManager).GetFields().Where(r => r.FieldType == typeof(GameObject)))
                    rank.SetValue(icons, Child(icons.gameObject, rank.Name));
            }
        }
    }
}
