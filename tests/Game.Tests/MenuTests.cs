/*
 * Drives the menu scene the way a player would, with a virtual pad. MenuScene loads the scene, can
 * seed the save data once the global manager is ready, and takes the pad through the launch
 * screens to the main menu. The tests then step through the main menu, practice, load game, slot
 * deletion, sound banks and New Game Plus. They check which UIMenuGroup is open, what the event
 * system has selected, the global game state and the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InControl;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The start's menu scene, brought up to its main menu as a player does with the pad.</summary>
    static class MenuScene
    {
        /// <summary>
        /// A menu counts as open only while it is the current group and its state is Open, so waits
        /// also cover its opening transition.
        /// </summary>
        public static bool IsOpen(string menu) => UIMenuGroup._currentGroup != null && UIMenuGroup._currentGroup.name == menu
            && UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open;

        /// <summary>
        /// Each button is held for one step and released for one step, in order, so every button
        /// gives exactly one press and the next one starts from a released pad.
        /// </summary>
        public static void Press(InputDevice pad, params InputControlType[] buttons)
        {
            foreach (var button in buttons)
            {
                pad.SetControl(button, true);
                Engine.Step();
                pad.SetControl(button, false);
                Engine.Step();
            }
        }

        /// <summary>Loads ScenesMenu (its save as <paramref name="save"/> leaves it once loaded) and goes on to the main menu.</summary>
        public static InputDevice OpenMainMenu(Action<GlobalGameDataInfo> save = null)
        {
            Scenes.Register();
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            // The hook runs on scene load and waits for the global manager to be ready, so the
            // save callback edits the data that the menus later show.
            if (save != null)
                SceneManager.sceneLoaded += (scene, mode) => GlobalGameManager.Instance.GlobalGameManagerReady(() => save(GlobalGameManager.Instance.GlobalGameData));
            SceneManager.LoadScene("ScenesMenu");
            // The launch options, the press-any-button screen and the main menu are each confirmed
            // with Action1 and given a step limit; RunUntil returns false if the limit passes
            // first.
            Assert.True(Engine.RunUntil(() => IsOpen("LaunchOptions"), 300));
            Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => IsOpen("PressAnyButton"), 600));
            Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => IsOpen("MainMenu"), 300));
            return pad;
        }
    }

    public class MenuTests : World
    {
        [Fact]
        public void TitleMenuPassesFirstLaunchToItsAnimatorWhenOpened()
        {
            var go = new GameObject("Title");
            // The object stays inactive while the components are added, so TitleMenu first runs on
            // activation, after FirstLaunch has been set.
            go.SetActive(false);
            var animator = go.AddComponent<Animator>();
            go.AddComponent<TitleMenu>().FirstLaunch = true;

            go.SetActive(true);

            Assert.True(animator.GetBool("FirstLaunch"));
        }

        // A save that shows every button of the main menu, with the app's DLC listed (not owned).
        static void Everything(GlobalGameDataInfo data)
        {
            // Three bosses are recorded at Medium, only LAW with statistics, and a Medium best
            // speedrun is stored with speedrun unlocked; this fills the practice, speedrun and
            // ranking entries.
            data.RecordBoss("LAW", GameDifficulty.Medium, new Statistics());
            data.RecordBoss("MOTHERSHIP", GameDifficulty.Medium, null);
            data.RecordBoss("AVENGER", GameDifficulty.Medium, null);
            data._bestSpeedrun[GameDifficulty.Medium] = new GlobalSpeedrunData();
            data._speedrunUnlocked = true;
            // Each slot is added and then replaced with a fresh GameSlotInfo; slot 1's _id of 1 is
            // what the load menu and the delete test look for, and slot 0 starts as the current
            // one.
            data.AddGameSlot(0);
            data.GameSlots[0] = new GameSlotInfo();
            data.GameSlots[0]._gameData._currentLevel = "LAW";
            data.AddGameSlot(1);
            data.GameSlots[1] = new GameSlotInfo { _id = 1 };
            data.GameSlots[1]._gameData._currentLevel = "MOTHERSHIP";
            data._currentGameSlot = 0;
        }

        [Fact]
        public void EachMainMenuButtonOpensItsMenuAndBackReturnsToIt()
        {
            // Listing one DLC with Steam makes the main menu show its BuyDLC button.
            SteamStandIn.Dlc.Add(new KeyValuePair<AppId_t, string>(new AppId_t(567810), "DLC"));
            var pad = MenuScene.OpenMainMenu(Everything);
            var menus = new[] { "LoadGame", "PracticeDifficulty", "Speedrun", "Ranking", "Credits", "BuyDLC", "Options" };
            MenuScene.Press(pad, InputControlType.DPadDown); // from Continue to New game

            foreach (var menu in menus)
            {
                // Each pass moves one button down from the last one opened and selects it; Back
                // has to return selection to that button, or the next step down would land on the
                // wrong menu.
                MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
                Assert.True(Engine.RunUntil(() => MenuScene.IsOpen(menu), 120), menu);
                MenuScene.Press(pad, InputControlType.Action2);
                Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("MainMenu"), 120), menu);
            }

            // Once the seven menus have been opened, selection is on Options, the last button.
            Assert.Equal("Options", EventSystem.current.currentSelectedGameObject.name);
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void PracticeListsAViewForEachUnlockedPracticeLevelAtTheChosenDifficultyAndStartsThePickedOne()
        {
            var pad = MenuScene.OpenMainMenu(Everything);
            // The practice button is selected directly instead of being reached by moving the
            // selection.
            EventSystem.current.SetSelectedGameObject(Object.FindObjectOfType<MainMenu>()._practiceButton);

            MenuScene.Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PracticeDifficulty"), 120));
            // One step down in the difficulty menu followed by a select picks Hard, which every
            // level view then carries.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PracticeLevels"), 120));

            // The views are sorted by sibling index so the check follows their order in the list
            // rather than the order in which they were found.
            var views = Object.FindObjectsOfType<LevelView>().OrderBy(v => v.transform.GetSiblingIndex()).ToArray();
            Assert.Equal(new[] { "LAW", "MOTHERSHIP" }, views.Select(v => v._levelID));
            Assert.All(views, v => Assert.Equal(GameDifficulty.Hard, v._gameDifficulty));
            // The first view, LAW, starts out selected, so the next select starts that level.
            Assert.Same(views[0].gameObject, EventSystem.current.currentSelectedGameObject);

            MenuScene.Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 60));
            Assert.Equal(GameMode.Practice, GlobalGameManager.Instance.CurrentGameMode);
            Assert.Equal("LAW", GlobalGameManager.Instance.CurrentGameData._currentLevel);
            Assert.Equal(GameDifficulty.Hard, GlobalGameManager.Instance.CurrentGameData._gameDifficulty);
        }

        [Fact]
        public void ASlotPickedInLoadGameContinuesItsStory()
        {
            var pad = MenuScene.OpenMainMenu(Everything);
            // Two steps down from Continue, through New game, reach Load game.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("LoadGame"), 120));
            // The first slot view is an instantiated prefab, hence its "(Clone)" name.
            Assert.Equal("GameSlot(Clone)", EventSystem.current.currentSelectedGameObject.name);

            MenuScene.Press(pad, InputControlType.DPadDown);
            // The second view shows slot 1 as "1. Mothership", and selecting it makes slot 1 the
            // current slot.
            Assert.Equal("1. Mothership", EventSystem.current.currentSelectedGameObject.GetComponent<GameSlotView>()._currentLevel.text);
            MenuScene.Press(pad, InputControlType.Action1);

            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 60));
            Assert.Equal(1, GlobalGameManager.Instance.CurrentGameSlot._id);
            Assert.Equal("MOTHERSHIP", GlobalGameManager.Instance.CurrentGameData._currentLevel);
            // Comparing against an empty string puts every logged exception into the failure
            // message.
            Assert.Equal("", string.Join("\n", Log.Where(l => l.StartsWith("Exception"))));
        }

        [Fact]
        public void DeleteInLoadGameAsksThePopupThenDeletesTheSlotLeavingTheOtherCurrentAndGoesBackWithTheLast()
        {
            var pad = MenuScene.OpenMainMenu(Everything);
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("LoadGame"), 120));
            // Action3 on the selected slot asks the popup, and Action1 confirms it.
            void Delete()
            {
                MenuScene.Press(pad, InputControlType.Action3);
                Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PopUp"), 120));
                MenuScene.Press(pad, InputControlType.Action1);
            }

            Delete();
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("LoadGame"), 120));
            Engine.Run(2);
            // Only slot 1 is left after the first delete; it becomes the current slot and its view
            // takes the selection.
            Assert.Equal(new[] { 1 }, GlobalGameManager.Instance.GlobalGameData.AllGameSlot);
            Assert.Equal(1, GlobalGameManager.Instance.CurrentGameSlot._id);
            Assert.Equal(1, EventSystem.current.currentSelectedGameObject.GetComponent<GameSlotView>().info._id);

            Delete();
            // Deleting the last slot leaves the load menu and goes back to the main menu.
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("MainMenu"), 120));
            // After the global data is reloaded the slot list is still empty.
            GlobalGameManager.Instance.Reload();
            Assert.Empty(GlobalGameManager.Instance.GlobalGameData.AllGameSlot);
            Assert.Equal("", string.Join("\n", Log.Where(l => l.StartsWith("Exception"))));
        }

        [Fact]
        public void MenuSceneSoundManagerLoadsItsBanksAndStaysAcrossScenes()
        {
            Scenes.Register();
            SceneManager.LoadScene("ScenesMenu");
            Engine.Step();
            var sound = Object.FindObjectOfType<SoundManager>();

            // One step after both managers are ready is allowed before the main and menu banks are
            // checked in the sound engine.
            Assert.True(Engine.RunUntil(() => sound.IsReady && SettingsManager.Instance.IsReady, 120));
            Engine.Step();
            Assert.True(AkSoundEngine.IsBankLoaded(sound.mainBank.name) && AkSoundEngine.IsBankLoaded(sound.menuBank.name));

            SceneManager.LoadScene("DioramaScene");
            Engine.Run(2);
            // After the next scene loads, the same SoundManager is still there and no second one
            // has been added.
            Assert.Same(sound, Object.FindObjectsOfType<SoundManager>().Single());
            Assert.Equal("", string.Join("\n", Log.Where(l => l.StartsWith("Exception"))));
        }

        [Fact]
        public void NewGamePlusFromTheMainMenuStartsANewGamePlusRunNotASpeedrun()
        {
            MenuScene.OpenMainMenu(Everything);

            // NewGamePlus is called directly rather than through a button press.
            Object.FindObjectOfType<MainMenu>().NewGamePlus();

            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 60));
            Assert.Equal(GameMode.NewGamePlus, GlobalGameManager.Instance.CurrentGameMode);
            Assert.Equal(GameMode.NewGamePlus, GlobalGameManager.Instance.CurrentGameData._gameMode);
            Assert.Equal(GameDifficulty.Medium, GlobalGameManager.Instance.CurrentGameData._gameDifficulty);
        }
    }
}
