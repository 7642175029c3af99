/*
 * Checks the path from devices to game actions, in which InControl devices feed
 * InputControlManager's sword, move and binding queries. It covers gamepad layouts read from
 * settings, keyboard rebinding both through the controls menu and directly, menu navigation
 * through the event system, pad vibration and the layout used under a French culture. Every test
 * changes a control and then steps the engine, because input state is only read on the step after
 * the change.
 */
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Action = InputControlManager.EBindableMCAction;

namespace Game.Tests
{
    public class InputTests : World
    {
        [Fact]
        public void PressedGamepadButtonReachesTheGameAction()
        {
            var pad = new XInputDevice();
            InputManager.AttachDevice(pad);
            var input = InputControlManager.Instance;
            Engine.Step();
            // A single step after the pad is attached is enough for the manager to treat the
            // gamepad as its current device.
            Assert.Equal(InputControlManager.EControlInputDeviceType.Gamepad, input.currentInputDeviceType);

            pad.SetControl(InputControlType.Action3, true);
            Engine.Step();
            // WasPressed holds only on the first step after the press; on the next step the button
            // counts as held, and the release is reported on the step after it is let go.
            Assert.True(input.SwordWasPressed());
            Engine.Step();
            Assert.True(input.SwordIsPressed());
            Assert.False(input.SwordWasPressed());
            pad.SetControl(InputControlType.Action3, false);
            Engine.Step();
            Assert.True(input.SwordWasReleased());
        }

        [Fact]
        public void GamepadLayoutSetInTheSettingsRebindsTheRightBumper()
        {
            var pad = new XInputDevice();
            InputManager.AttachDevice(pad);
            Assert.True(Engine.RunUntil(() => SettingsManager.Instance.IsReady, 120));
            var input = InputControlManager.Instance;

            // No step comes between the layout change and the press, so the layout must be read no
            // later than the step that handles the bumper; under layout B that bumper means sword,
            // not shoot.
            SettingsManager.Instance.Data._inputSettings.GamepadLayout = GamepadLayout.B;
            pad.SetControl(InputControlType.RightBumper, true);
            Engine.Step();
            Assert.True(input.SwordWasPressed());
            Assert.False(input.ShootTriggerIsPressed());
        }

        /// <summary>
        /// The key is pressed for one step and released for one step, so listeners see both the
        /// press and the release.
        /// </summary>
        static void Tap(Key key)
        {
            InputManager.SetKey(key, true);
            Engine.Step();
            InputManager.SetKey(key, false);
            Engine.Step();
        }

        [Fact]
        public void KeyRemappedInTheControlsMenuIsSavedAndReadBackAfterARestart()
        {
            var pad = MenuScene.OpenMainMenu();
            // One step down from the first button and a select opens Options.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Options"), 120));
            // Three steps down in Options select the Controls entry.
            MenuScene.Press(pad, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.DPadDown, InputControlType.Action1);
            Assert.True(Engine.RunUntil(() => MenuScene.IsOpen("Controls"), 120));
            MenuScene.Press(pad, Enumerable.Repeat(InputControlType.DPadDown, 11).ToArray()); // past the four settings shown and seven actions
            var row = EventSystem.current.currentSelectedGameObject;
            Assert.Equal("Dodge", row.name);
            // The Dodge row's label shows its current key, Space, before it is remapped.
            Assert.Equal("Space", row.GetComponentInChildren<Text>().text);

            // Selecting the row starts listening, and the tapped G replaces Space in the row's
            // label at once.
            MenuScene.Press(pad, InputControlType.Action1);
            Tap(Key.G);
            Assert.Equal("G", row.GetComponentInChildren<Text>().text);

            // Engine.Reset restarts from the same data path, so the fresh input manager has to
            // read the G binding back from what was saved.
            Engine.Reset(DataPath);
            var input = InputControlManager.Instance;
            var dodge = input.GetKeyboardMcAction(Action.Dodge);
            Assert.Equal("G", input.GetKeyboardMcActionInputBindingDescription(dodge));
            InputManager.SetKey(Key.G, true);
            Engine.Step();
            Assert.True(dodge.WasPressed); // the keyboard's set: the game's static device times outlive this restart, the pad's last
        }

        [Fact]
        public void KeyTakenFromAnotherActionSwapsTheTwoBindings()
        {
            var input = InputControlManager.Instance;
            var dodge = input.GetKeyboardMcAction(Action.Dodge);
            var parry = input.GetKeyboardMcAction(Action.Parry);
            // The listener gets one step on its own before the tap, so the tap's press is seen
            // while it is listening.
            dodge.ListenForBinding();
            Engine.Step();
            Tap(Key.F);
            Assert.Equal("F", input.GetKeyboardMcActionInputBindingDescription(dodge));
            // Parry ends up on Space, which was Dodge's key, so F was Parry's key until Dodge took
            // it and the two keys were swapped.
            Assert.Equal("Space", input.GetKeyboardMcActionInputBindingDescription(parry));
        }

        [Fact]
        public void EscapeIsRefusedAndListeningGoesOn()
        {
            var input = InputControlManager.Instance;
            var dodge = input.GetKeyboardMcAction(Action.Dodge);
            dodge.ListenForBinding();
            Engine.Step();
            Tap(Key.Escape);
            // Escape binds nothing: Dodge keeps listening and keeps Space.
            Assert.True(dodge.IsListeningForBinding);
            Assert.Equal("Space", input.GetKeyboardMcActionInputBindingDescription(dodge));
        }
    
        [Fact]
        public void PadMovesTheMenuSelectionAndSubmitsTheSelectedButton()
        {
            var pad = new XInputDevice();
            InputManager.AttachDevice(pad);
            var system = new GameObject("EventSystem");
            system.AddComponent<EventSystem>();
            system.AddComponent<TGBInputModule>();
            system.AddComponent<GUIInputModuleActionAdapter>();
            var first = new GameObject("Continue").AddComponent<Button>();
            var second = new GameObject("Quit").AddComponent<Button>();
            // Only explicit navigation from Continue down to Quit is set, so the down press has
            // one place it can go.
            first.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = second };
            bool quit = false;
            second.onClick.AddListener(() => quit = true);
            EventSystem.current.SetSelectedGameObject(first.gameObject);
            Engine.Step();

            pad.SetControl(InputControlType.DPadDown, true);
            Engine.Step();
            Assert.Same(second.gameObject, EventSystem.current.currentSelectedGameObject);
            // DPadDown is never released; the Action1 press alone has to submit the newly selected
            // Quit button.
            pad.SetControl(InputControlType.Action1, true);
            Engine.Step();
            Assert.True(quit);
        }

        [Fact]
        public void VibrationRumblesTheActivePadUntilRemoved()
        {
            var pad = new XInputDevice();
            InputManager.AttachDevice(pad);
            var vibration = VibrationManager.Instance;
            Assert.True(Engine.RunUntil(() => SettingsManager.Instance.IsReady, 120));

            vibration.AddVibration(0.4f);
            Engine.Step();
            // The added vibration shows on the attached pad's left motor, and once removed the
            // right motor is back at 0.
            Assert.Equal(0.4f, pad.LeftMotor, 3);
            vibration.RemoveVibration(0.4f);
            Engine.Step();
            Assert.Equal(0f, pad.RightMotor, 3);
        }
    
        [Fact]
        public void FrenchKeyboardMovesUpWithZ()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The culture is swapped for the whole test and put back in finally, so a failed
            // assertion does not leave French settings for later tests.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                var input = InputControlManager.Instance;
                InputManager.SetKey(Key.Z, true);
                Engine.Step();
                // Under fr-FR, Z is read as full upward movement, 1 on the Y axis.
                Assert.Equal(1f, input.MoveY());
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }
    }
}
