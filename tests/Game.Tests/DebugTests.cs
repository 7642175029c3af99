using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class DebugTests : World
    {
        static GlobalGameManager MainMenu(out InputDevice pad)
        {
            pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            var ggm = new GameObject("GlobalGameManager").AddComponent<GlobalGameManager>();
            new GameObject("EventSystem", typeof(EventSystem), typeof(TGBInputModule), typeof(GUIInputModuleActionAdapter));
            new GameObject("MainMenuCodes").AddComponent<MainMenuNORRELIACode>();
            Engine.Run(3);
            return ggm;
        }

        static void Press(InputDevice pad, params InputControlType[] buttons)
        {
            foreach (var button in buttons)
            {
                pad.SetControl(button, true);
                Engine.Step();
                pad.SetControl(button, false);
                Engine.Step();
            }
        }

        static readonly InputControlType[] Code = { InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight,
            InputControlType.LeftTrigger, InputControlType.RightTrigger, InputControlType.LeftBumper, InputControlType.RightBumper };

        [Fact]
        public void CheatCodeOnTheMainMenuUnlocksTheSpeedrun()
        {
            var ggm = MainMenu(out var pad);
            Assert.False(ggm.GlobalGameData._speedrunUnlocked);

            Press(pad, Code);

            Assert.True(ggm.GlobalGameData._speedrunUnlocked);
        }

        [Fact]
        public void WrongButtonInTheCheatCodeStartsItOver()
        {
            var ggm = MainMenu(out var pad);

            Press(pad, Code[0], Code[1], Code[2], InputControlType.Action1);
            Press(pad, Code[3], Code[4], Code[5], Code[6], Code[7]);
            Assert.False(ggm.GlobalGameData._speedrunUnlocked);

            Press(pad, Code);
            Assert.True(ggm.GlobalGameData._speedrunUnlocked);
        }
    }
}
