/*
 * Tests the boot flow from the splash scene, with scenes registered through `Scenes.Register` and
 * a virtual gamepad pressing buttons frame by frame. One test checks that the splash keeps the
 * loaded menu scene inactive until `Close` is called. The other walks the first run through the
 * launch options, title and press-any-button menus to the main menu, checking that only New Game
 * is shown and the first-time flag is cleared.
 */
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BootTests : World
    {
        [Fact]
        public void SplashHoldsScenesMenuLoadedUntilClosedThenActivatesIt()
        {
            Scenes.Register();
            SceneManager.LoadScene("SplashScreens");
            Engine.Step();
            var splash = Object.FindObjectOfType<SplashScreen>();

            // `CanSkip` becomes true within 60 steps, and a further 30 steps show that waiting
            // alone never leaves the splash scene.
            Assert.True(Engine.RunUntil(() => splash.CanSkip, 60));
            Engine.Run(30);
            Assert.Equal("SplashScreens", SceneManager.GetActiveScene().name);

            splash.Close();
            // After `Close`, two steps are enough to activate ScenesMenu.
            Engine.Run(2);
            Assert.Equal("ScenesMenu", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// A menu is open only when it is the current group and has fully reached the Open state,
        /// not while it is still opening.
        /// </summary>
        static bool IsOpen(string menu) => UIMenuGroup._currentGroup != null && UIMenuGroup._currentGroup.name == menu
            && UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open;

        /// <summary>
        /// The button is held for one step and released for one, so the press and the release each
        /// fall in their own frame.
        /// </summary>
        static void Press(InputDevice pad)
        {
            pad.SetControl(InputControlType.Action1, true);
            Engine.Step();
            pad.SetControl(InputControlType.Action1, false);
            Engine.Step();
        }

        [Fact]
        public void FirstRunGoesFromSplashThroughLaunchOptionsTitleAndPressAnyButtonToTheMainMenu()
        {
            Scenes.Register();
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            SceneManager.LoadScene("SplashScreens");

            Assert.True(Engine.RunUntil(() => IsOpen("LaunchOptions"), 900));
            Press(pad);
            Assert.True(Engine.RunUntil(() => IsOpen("Title"), 300));
            Assert.True(Engine.RunUntil(() => IsOpen("PressAnyButton"), 600));
            Press(pad);
            Assert.True(Engine.RunUntil(() => IsOpen("MainMenu"), 300));

            var main = Object.FindObjectOfType<MainMenu>();
            // On a first run there is no save to continue, so only the New Game button is active.
            Assert.True(main._newGameButton.activeSelf);
            Assert.False(main._continueButton.activeSelf);
            Assert.False(SettingsManager.Instance.Data._firstTime);
        }
    }
}
