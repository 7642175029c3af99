// The host's part: Unity would load the first scene of the build and run the player loop. Scenes are not
// assets here, so the scene builders (Scenes.cs) create the objects the game's code reads, then frames run.
// Options: --frames N (how many frames to run, 1200 by default); --press CONTROL@FRAME (the gamepad presses
// that button, an InControl InputControlType such as Action1, on that frame; may be repeated); --touch NAME@FRAME
// (the player enters the trigger of the object NAME on that frame, a contact the stand-in physics does not detect).
using System;
using System.Collections.Generic;
using System.Linq;
using InControl;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        int frames = 1200;
        var presses = new List<KeyValuePair<int, InputControlType>>();
        var touches = new List<KeyValuePair<int, string>>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
            else if (args[i] == "--press" && i + 1 < args.Length)
            {
                string[] p = args[++i].Split('@');
                presses.Add(new KeyValuePair<int, InputControlType>(int.Parse(p[1]), (InputControlType)Enum.Parse(typeof(InputControlType), p[0], true)));
            }
            else if (args[i] == "--touch" && i + 1 < args.Length)
            {
                string[] p = args[++i].Split('@');
                touches.Add(new KeyValuePair<int, string>(int.Parse(p[1]), p[0]));
            }
        }

        Engine.Reset();
        Scenes.Register();
        // The app's DLC as the store lists it: released, not owned, so the main menu offers to buy it.
        SteamStandIn.Dlc.Add(new KeyValuePair<AppId_t, string>(new AppId_t(567810), "One More Fight"));
        var pad = new InputDevice("Gamepad");
        InputManager.AttachDevice(pad);
        // What the log follows of the game's own boot chain, once the menu scene's objects are up.
        var watches = new List<KeyValuePair<string, Func<bool>>>();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("[host] scene " + scene.name + " loaded (" + mode + ")");
            if (scene.name == "LoadingScene")
                UnityEngine.Object.FindObjectOfType<UILoadScene>().NewState.AddListener(state => Log("loading screen: " + state));
            if (scene.name != "ScenesMenu") return;
            UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(() => Console.WriteLine("[host] frame " + Time.frameCount + ": global save loaded, " + UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Length + " game slot(s)"));
            watches.Add(new KeyValuePair<string, Func<bool>>("settings ready", () => SettingsManager.Instance.IsReady));
            watches.Add(new KeyValuePair<string, Func<bool>>("localisation loaded", () => UnitySingleton<LocalizationManager>.IsAvailable()));
            watches.Add(new KeyValuePair<string, Func<bool>>("pawn state data prepared", () => PawnStateFactory.prepareDictInfoDone));
            watches.Add(new KeyValuePair<string, Func<bool>>("social manager up (Steam stand-in)", () => UnitySingleton<SocialManager>.IsAvailable() && SteamManager.Initialized));
        };

        // What the log follows of a level: its game states, pause, the pawns' falls, the shots fired, and (in the loop)
        // the boss's patterns and the pawns' HP.
        GameEventManager.OnChangeGameState += (previous, next) => Log("game state " + next);
        bool paused = false;
        GameEventManager.OnGamePause += pause => { if (pause != paused) Log((paused = pause) ? "game paused" : "game resumed"); };
        GameEventManager.OnDeadPawn += pawn => Log(pawn.name + " is down" + (pawn.IsEnemy() ? ": the fight is over" : ""));
        GameEventManager.OnUltimateGameOver += () => Log("game over");
        GameEventManager.OnChangeGameSubState += sub => { if (sub == GameSubState.EndScreen) Log("end screen"); };
        GameEventManager.OnProjectileActivated += (shot, active) => { if (active) Log(shot.owner.name + " fires " + shot.name); };
        AIBehaviorPattern pattern = null;
        var hps = new Dictionary<Pawn, float>();

        SceneManager.LoadScene("SplashScreens");
        UIMenuGroup shown = null;
        for (int f = 1; f <= frames && !Engine.QuitRequested; f++)
        {
            foreach (var p in presses)
            {
                if (p.Key == f) pad.SetControl(p.Value, true);
                if (p.Key + 1 == f) pad.SetControl(p.Value, false);
            }
            foreach (var t in touches.Where(t => t.Key == f))
            {
                Console.WriteLine("[host] frame " + f + ": the player touches " + t.Value);
                GameObject.Find(t.Value)?.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Player")?.GetComponent<Collider>());
            }
            Engine.Step();
            if (UnitySingleton<PawnManager>.IsAvailable())
            {
                var boss = PawnManager.Instance.GetBossPawn(GameState.Arena);
                if (boss != null && boss.aiPawnController.currentPlayedPattern != pattern)
                {
                    pattern = boss.aiPawnController.currentPlayedPattern;
                    if (pattern != null) Log(boss.name + " starts pattern " + pattern.patternName);
                }
                foreach (Pawn pawn in new Pawn[] { PawnManager.Instance.GetPlayerPawn(GameState.Arena), boss })
                {
                    if (pawn == null || hps.TryGetValue(pawn, out float hp) && hp == pawn.damageable.hp) continue;
                    hps[pawn] = pawn.damageable.hp;
                    Log(pawn.name + " HP " + pawn.damageable.hp + "/" + pawn.damageable.maxHP);
                }
            }
            foreach (var w in watches.Where(w => w.Value()).ToList())
            {
                Console.WriteLine("[host] frame " + f + ": " + w.Key);
                watches.Remove(w);
            }
            var current = UIMenuGroup._currentGroup;
            if (shown != null && shown.CurrentMenuState != UIMenuGroup.MenuState.Open)
            {
                Log("menu " + shown.name + " closed");
                shown = null;
            }
            if (current != null && current != shown && current.CurrentMenuState == UIMenuGroup.MenuState.Open)
            {
                shown = current;
                var buttons = current.GetComponentsInChildren<Button>().Select(b => b.name).ToArray();
                var popup = current.GetComponent<UIPopup>();
                Console.WriteLine("[host] frame " + f + ": menu " + current.name + " open" + (buttons.Length > 0 ? ", buttons: " + string.Join(", ", buttons) : "")
                    + (popup != null ? ": " + popup._titleText.text + ", " + popup._messageText.text : ""));
            }
        }
        Console.WriteLine("[host] stopped after " + Time.frameCount + " frames" + (Engine.QuitRequested ? " (quit)" : ""));
        return 0;
    }

    static void Log(string what) => Console.WriteLine("[host] frame " + Time.frameCount + ": " + what);
}
