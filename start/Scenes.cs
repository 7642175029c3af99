// The objects of the scenes the start loads, as the scene assets held them.
using System.IO;
using System.Linq;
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

    /// <summary>ScenesMenu: the global manager with its levels, the event system, and the first menus.</summary>
    public static void ScenesMenu()
    {
        var ggm = new GameObject("GlobalGameManager");
        ggm.SetActive(false);
        ggm.AddComponent<GlobalGameManager>()._levels = Resources.Load<LevelsData>("Levels/LevelsData");
        ggm.SetActive(true);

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
        firstMenu._rankingMenu = Menu(first, "Ranking");
        var loadGame = Menu(first, "LoadGame");
        loadGame.gameObject.AddComponent<LoadGameMenu>()._slotsLayout = Child(loadGame.gameObject, "Slots");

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
        mainMenu._practiceButton = Button(main, "Practice");
        mainMenu._speedrunButton = Button(main, "Speedrun", mainMenu.OpenSpeedrunMenu);
        mainMenu._rankingButton = Button(main, "Ranking", () => main.CloseAndOpen(firstMenu._rankingMenu));
        mainMenu._creditsButton = Button(main, "Credits");
        mainMenu._extraDLC = Button(main, "ExtraDLC", mainMenu.OpenDLCMenu);
        Button(main, "Options");
        Button(main, "Quit", mainMenu.ExitGame);
        Button(difficulty, "Walk", mainMenu.OnWalkSelected);
        difficulty._firstSelectable = Button(difficulty, "Fury", mainMenu.OnFurySelected).GetComponent<Button>();
        difficulty.GetComponent<DifficultyMenu>()._furier = Button(difficulty, "Furier", mainMenu.OnFurierSelected).GetComponent<Button>();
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
    static UIMenuGroup Menu(GameObject parent, string name)
    {
        var go = Child(parent, name);
        go.SetActive(false);
        var animator = go.AddComponent<Animator>();
        animator.AddState("Closed");
        animator.AddState("Opening", ScriptableObject.CreateInstance<UIMenuStateOpen>()).length = 0.25f;
        animator.AddState("Opened");
        animator.AddState("Closing", ScriptableObject.CreateInstance<UIMenuStateClose>()).length = 0.25f;
        animator.AddTransition("Closed", "Opening", "Open");
        animator.AddTransition("Opening", "Opened");
        animator.AddTransition("Opened", "Closing", "Close");
        animator.AddTransition("Closing", "Closed");
        return go.AddComponent<UIAnimatorMenuGroup>();
    }

    // A button of a menu, with the call its click makes, as the scene set its On Click list.
    static GameObject Button(UIMenuGroup menu, string name, UnityEngine.Events.UnityAction onClick = null)
    {
        var go = Child(menu.gameObject, name);
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }
}
