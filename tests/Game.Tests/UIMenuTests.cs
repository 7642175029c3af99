/*
 * Drives the game's menus through the event system and its input module the way a player would,
 * pressing keys or pad buttons and stepping frames. It then checks the resulting selection, open
 * state, time scale and saved settings. Small builders put selection counters, menu groups, a life
 * bar, a debug menu and a boss gauge together from bare objects, each kept inactive until its
 * fields are set. The MenuScene tests instead open the real main menu and walk through it with
 * button sequences.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using InControl;
using Xunit;

namespace Game.Tests
{
    public class UIMenuTests : World
    {
        // The event system with the game's input module, as the menu scenes hold it.
        static GameObject EventSystemObject() => new GameObject("EventSystem", typeof(EventSystem), typeof(TGBInputModule), typeof(GUIInputModuleActionAdapter));

        // Presses a key for a frame, as a player would; the input module turns it into the menu's events.
        static void Press(InControl.Key key)
        {
            // The key is held two frames so the input module sees it down. It is then released for
            // one frame, so the next Press reads as a fresh press and not as a held key.
            InControl.InputManager.SetKey(key, true);
            Engine.Run(2);
            InControl.InputManager.SetKey(key, false);
            Engine.Run(1);
        }

        static SelectionCounter Counter(string name, Vector3 position, bool loop, string[] values)
        {
            // The object stays inactive while the fields are filled, so the counter wakes with its
            // values, arrows and events in place; both arrows share one Text.
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = position;
            var arrow = new GameObject("Arrow").AddComponent<Text>();
            var counter = go.AddComponent<SelectionCounter>();
            counter._values = values;
            counter._canLoop = loop;
            counter._leftArrow = counter._rightArrow = arrow;
            // The events are created here because the tests add listeners to them.
            counter.OnIndexChanged = new SelectionCounter.SelectionCounterIndex();
            counter.OnLabelChanged = new SelectionCounter.SelectionCounterLabel();
            go.SetActive(true);
            return counter;
        }

        [Fact]
        public void SelectionCounterPicksValuesSidewaysAndNavigatesUpAndDown()
        {
            EventSystemObject();
            var quality = Counter("Quality", Vector3.zero, true, new[] { "Low", "Medium", "High" });
            // VSync is placed 50 units below Quality, so pressing Down from Quality moves the
            // selection to it.
            var vsync = Counter("VSync", new Vector3(0f, -50f, 0f), false, new[] { "Off", "On" });
            var labels = new List<string>();
            quality.OnLabelChanged.AddListener(labels.Add);
            EventSystem.current.SetSelectedGameObject(quality.gameObject);

            // Quality loops. Left from the first value wraps to "High", then Right from the last
            // value wraps back to "Low", which gives the two recorded labels.
            Press(InControl.Key.LeftArrow);
            Press(InControl.Key.RightArrow);
            Assert.Equal(new[] { "High", "Low" }, labels);

            Press(InControl.Key.DownArrow);
            Assert.Same(vsync.gameObject, EventSystem.current.currentSelectedGameObject);
            // VSync does not loop. The first Right goes from "Off" to "On", and the second stays
            // there instead of wrapping.
            Press(InControl.Key.RightArrow);
            Press(InControl.Key.RightArrow);
            Assert.Equal("On", vsync.CurrentLabel);
        }

        [Fact]
        public void PlayerLifeBarSpreadsItsValueOverTenBlocks()
        {
            var bar = new GameObject("LifeBar");
            bar.SetActive(false);
            // One material handed to all ten blocks; the last assertion checks that it is left at
            // 0.
            var material = new Material(Shader.Find("UI/LifeBar"));
            var blocks = new List<UILifeBlock>();
            for (int i = 0; i < 10; i++)
            {
                var go = new GameObject("Block" + i);
                go.transform.SetParent(bar.transform);
                var block = go.AddComponent<UILifeBlock>();
                block.lifeBarMaterial = material;
                block.instantBarImage = new GameObject("Instant").AddComponent<Image>();
                blocks.Add(block);
            }
            var player = bar.AddComponent<UILifeBarPlayer>();
            bar.SetActive(true);

            // Each block covers a tenth of the value. With 0.37, block 2 (0.2 to 0.3) is full at
            // 1, and block 3 (0.3 to 0.4) holds (0.37 − 0.3) / 0.1 = 0.7. Block 4 lies wholly past
            // the value and reads −0.1.
            player.instantBarValue = 0.37f;
            Engine.Run(2);

            float Progress(int i) => blocks[i].instantBarImage.material.GetFloat("_Progress");
            Assert.Equal(1f, Progress(2));
            Assert.Equal(0.7f, Progress(3), 3);
            Assert.Equal(-0.1f, Progress(4));
            // The shared material still reads 0, so the per-block values went into each image's
            // own material and not into the shared one.
            Assert.Equal(0f, material.GetFloat("_Progress"));
        }

        static UIAutoMenuGroup Menu(string name, out Button first)
        {
            // The menu is left inactive: Open activates it, and after switching menus the test
            // checks that the closed one is inactive again.
            var go = new GameObject(name);
            go.SetActive(false);
            var menu = go.AddComponent<UIAutoMenuGroup>();
            var button = new GameObject(name + "Button");
            button.transform.SetParent(go.transform);
            first = button.AddComponent<Button>();
            menu._firstSelectable = first;
            return menu;
        }

        [Fact]
        public void MenuOpensAndItsButtonOpensTheNextMenuOnSubmit()
        {
            EventSystemObject();
            var main = Menu("MainMenu", out var newGame);
            var difficulty = Menu("DifficultyMenu", out var normal);
            // Submitting New Game closes the main menu and opens the difficulty menu, which
            // records main as the group to go back to.
            newGame.onClick.AddListener(() => main.CloseAndOpen(difficulty));

            main.Open();
            Engine.Run(2);
            Assert.Equal(UIMenuGroup.MenuState.Open, main.CurrentMenuState);
            Assert.Same(main, UIMenuGroup._currentGroup);
            Assert.Same(newGame.gameObject, EventSystem.current.currentSelectedGameObject);

            // The input module reads Return as submit and clicks the selected New Game button.
            Press(InControl.Key.Return);
            Engine.Run(2);

            Assert.False(main.gameObject.activeSelf);
            Assert.Equal(UIMenuGroup.MenuState.Open, difficulty.CurrentMenuState);
            Assert.Same(main, difficulty.LastGroup);
            Assert.Same(normal.gameObject, EventSystem.current.currentSelectedGameObject);
        }

        [Fact]
        public void TheHudTimePickedInTheGameOptionsIsSavedOnTheWayBack()
        {
            // From here the real menu scene is used, and each Press call sends its buttons to the
            // pad in order.
            var pad = MenuScene.OpenMainMenu();
            // Down then Action1 on the main menu opens Options; on Options, two Downs then Action1
            // open Game.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Options"), 120));
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Game"), 120));

            // Two Downs reach the Time row and Right changes its value. Action2 then backs out to
            // Options.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.DPadRight);
            Assert.Equal("Time", EventSystem.current.currentSelectedGameObject.name);
            MenuScene.Press(pad, InputControlType.Action2);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Options"), 120));

            // Reloading the settings and waiting until they are ready shows the change was written
            // out, not only held in memory.
            SettingsManager.Instance.Reload();
            Assert.True(Engine.RunUntil(() => SettingsManager.Instance.IsReady, 60));
            Assert.Equal(SettingsManager.GraphicDuelsSettings.TimeMode.Walkthrough, SettingsManager.Instance.Data._graphicsSettings.DisplayTime);
            Assert.True(SettingsManager.Instance.Data._graphicsSettings.DisplayHits);
        }

        static T Part<T>(GameObject parent) where T : Component
        {
            // Each part is a child object named after its type.
            var go = new GameObject(typeof(T).Name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        // The debug menu as a level holds it: its menu group, its canvas, the command row prefab and the D-pad module.
        static DebugMenuGUI DebugMenu()
        {
            var events = EventSystemObject();
            // The D-pad module is added disabled, and the menu receives it through
            // currentDPadModule.
            var dpad = events.AddComponent<DebugDPadMapInput>();
            dpad.enabled = false;
            var assets = new GameObject("Assets");
            // The row template sits under an inactive parent, so the template itself never wakes;
            // the menu fills debugCommandParent with rows made from it.
            assets.SetActive(false);
            var row = new GameObject("DebugCommand", typeof(RectTransform));
            row.transform.SetParent(assets.transform);
            var prefab = row.AddComponent<DebugCommandGUI>();
            prefab.commandNameText = Part<Text>(row);
            prefab.activableText = Part<Text>(row);
            prefab.keyboardShortcutText = Part<Text>(row);
            prefab.focusImage = Part<Image>(row);
            prefab.bindableImage = Part<Image>(row);

            var menu = new GameObject("DebugMenu");
            // The menu stays inactive until every reference is set. One frame then runs so its
            // start-up work is done before the test uses it.
            menu.SetActive(false);
            menu.AddComponent<UIAutoMenuGroup>();
            var debugMenu = menu.AddComponent<DebugMenuGUI>();
            var canvas = Part<Canvas>(menu);
            debugMenu.debugCommandParent = Part<RectTransform>(canvas.gameObject);
            debugMenu.debugCommandPrefab = row;
            debugMenu.eventSystem = events.GetComponent<EventSystem>();
            debugMenu.currentDPadModule = dpad;
            debugMenu.scrollBar = Part<Scrollbar>(menu);
            menu.SetActive(true);
            Engine.Run(1);
            return debugMenu;
        }

        [Fact]
        public void DebugMenuOpensOnItsFirstCommandAndWrapsUpToTheLastRow()
        {
            var debugMenu = DebugMenu();
            debugMenu.Open();
            Engine.Run(2);
            // Opening selects the row with index 0 and stops time, as TimeManager.timeScale reads
            // 0.
            var first = EventSystem.current.currentSelectedGameObject.GetComponent<DebugCommandGUI>();
            Assert.Equal(0, first.index);
            Assert.Equal(0f, TimeManager.timeScale);

            // Up from the first row wraps to the last one, whose index is childCount − 1, and that
            // row is shown.
            Press(InControl.Key.UpArrow);
            var last = EventSystem.current.currentSelectedGameObject.GetComponent<DebugCommandGUI>();
            Assert.Equal(debugMenu.debugCommandParent.childCount - 1, last.index);
            Assert.True(last.show);
            // Apart from lines starting "Log: ", nothing may have been logged, so any warning or
            // error raised during the wrap fails the test.
            Assert.Equal("", string.Join("\n", Log.Where(l => !l.StartsWith("Log: "))));
        }

        [Fact]
        public void DebugMenuClosesAndGivesBackTheTimeScaleItFound()
        {
            var debugMenu = DebugMenu();
            debugMenu.Open();
            Engine.Run(2);

            debugMenu.Close();
            Engine.Run(2);

            Assert.False(debugMenu.enabled);
            // The scale is back to 1, the value it held before the menu opened.
            Assert.Equal(1f, TimeManager.timeScale);
        }

        [Fact]
        public void DebugMenuOpenedInALevelWithBothBumpersClosesWithThemAndGivesBackTheTimeScale()
        {
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(false);
            // Both bumpers held for a single step toggle the menu. The 30 steps that follow let
            // the toggle take effect before the next press.
            void Bumpers()
            {
                pad.SetControl(InputControlType.LeftBumper, true);
                pad.SetControl(InputControlType.RightBumper, true);
                Engine.Step();
                pad.SetControl(InputControlType.LeftBumper, false);
                pad.SetControl(InputControlType.RightBumper, false);
                Engine.Run(30);
            }

            Bumpers();
            Assert.True(DebugMenuGUI.Instance.enabled);
            Assert.Equal(0f, TimeManager.timeScale);

            Bumpers();
            Assert.False(DebugMenuGUI.Instance.enabled);
            Assert.Equal(1f, TimeManager.timeScale);
        }

        [Fact]
        public void BackFromOptionsReturnsToTheMainMenuAndItsSelectionUnlessOptionsAreUnbackable()
        {
            var pad = MenuScene.OpenMainMenu();
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Options"), 120));
            var options = UIMenuGroup._currentGroup;

            // With _unbackable set, Action2 is ignored and Options stays open.
            options._unbackable = true;
            MenuScene.Press(pad, InputControlType.Action2);
            Assert.Equal(UIMenuGroup.MenuState.Open, options.CurrentMenuState);

            options._unbackable = false;
            MenuScene.Press(pad, InputControlType.Action2);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("MainMenu"), 120));
            Assert.False(options.gameObject.activeSelf);
            // Going back puts the main menu's selection on the Options button that opened the
            // submenu.
            Assert.Equal("Options", EventSystem.current.currentSelectedGameObject.name);
        }

        [Fact]
        public void QuitAsksThePopupAndQuitsOnlyOnOk()
        {
            var pad = MenuScene.OpenMainMenu();
            // Two Downs select Quit, and Action1 opens the confirmation popup.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PopUp"), 120));
            Assert.Equal("Quit the game?", Object.FindObjectOfType<UIPopup>()._messageText.text);

            // Action2 cancels: the main menu returns with Quit selected and no quit requested.
            MenuScene.Press(pad, InputControlType.Action2);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("MainMenu"), 120));
            Assert.False(Engine.QuitRequested);
            Assert.Equal("Quit", EventSystem.current.currentSelectedGameObject.name);

            MenuScene.Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PopUp"), 120));
            // Action1 on the popup confirms, and only then is a quit requested.
            MenuScene.Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => Engine.QuitRequested, 120));
        }

        [Fact]
        public void BossGaugeDropsAtOnceAndItsSecondBarTrailsDown()
        {
            var go = new GameObject("BossHealthGauge");
            go.SetActive(false);
            var gauge = go.AddComponent<DoubleGauge>();
            gauge.main = Part<Image>(go);
            gauge.second = Part<Image>(go);
            go.SetActive(true);
            Engine.Run(1);

            // The main bar takes the new value at once, without a frame passing. The second bar
            // follows over the next frames.
            gauge.AnimateGauge(0.4f, 1f);
            Assert.Equal(0.4f, gauge.main.rectTransform.localScale.x);
            Engine.Run(6);
            // Six steps in, the second bar lies strictly between the old value of 1 and the new
            // value of 0.4.
            Assert.InRange(gauge.second.rectTransform.localScale.x, 0.41f, 0.99f);
            Engine.RunFor(1f);
            Assert.Equal(0.4f, gauge.second.rectTransform.localScale.x);
        }
    }
}
