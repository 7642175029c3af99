/*
 * Checks the pause menu over an arena fight. Start toggles GameManager between Paused and Normal
 * and opens or closes PauseMenu. The Main menu entry goes through a confirmation popup: cancelling
 * it returns to the paused menu, and confirming it loads ScenesMenu. Presses are made with a
 * virtual pad and the engine is stepped after each one.
 */
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class PauseTests : World
    {
        [Fact]
        public void StartOpensThePauseMenuOverTheFightASecondPressResumesAndAThirdOpensItAgain()
        {
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(false);
            void PressStart()
            {
                pad.SetControl(InputControlType.Start, true);
                Engine.Step();
                pad.SetControl(InputControlType.Start, false);
                // Thirty steps after each release let the menu finish opening or closing before
                // its state is checked.
                Engine.Run(30);
            }

            PressStart();
            Assert.True(PauseMenu.Instance.enabled);
            Assert.Equal(GameSubState.Paused, GameManager.Instance.gameSubState);
            Assert.Equal("PauseMenu", UIMenuGroup._currentGroup.name);
            Assert.Equal(UIMenuGroup.MenuState.Open, UIMenuGroup._currentGroup.CurrentMenuState);

            PressStart();
            Assert.False(PauseMenu.Instance.enabled);
            Assert.Equal(GameSubState.Normal, GameManager.Instance.gameSubState);

            // Opened again, the menu's animator starts from its closed state and the menu stays open.
            PressStart();
            Assert.Equal(GameSubState.Paused, GameManager.Instance.gameSubState);
            Assert.Equal(UIMenuGroup.MenuState.Open, UIMenuGroup._currentGroup.CurrentMenuState);
        }
    

        [Fact]
        public void MainMenuFromThePauseAsksThePopupWhoseCancelGoesBackPausedAndWhoseOkLeavesTheLevelWithoutErrors()
        {
            Scenes.Register();
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            Arena.Practice(null, EDamage.Medium, 10);
            MenuScene.Press(pad, InputControlType.Start);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PauseMenu"), 60));

            // Two steps down and a select pick the Main menu entry, which asks for confirmation
            // through the popup.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PopUp"), 60));
            Assert.Equal("Main menu", Object.FindObjectOfType<UIPopup>()._titleText.text);

            // Action2 cancels the popup, so the game stays paused under the pause menu.
            MenuScene.Press(pad, InputControlType.Action2);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PauseMenu"), 60));
            Assert.Equal(GameSubState.Paused, GameManager.Instance.gameSubState);

            // Selection is still on the Main menu entry, so Action1 opens the popup again, and its
            // confirmation leaves for ScenesMenu.
            MenuScene.Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("PopUp"), 60));
            MenuScene.Press(pad, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "ScenesMenu", 300));
            // No log line mentions BossPhase while the level is left.
            Assert.DoesNotContain(Log, line => line.Contains("BossPhase"));
        }
    }
}
