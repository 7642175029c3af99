/*
 * Checks the main menu's cheat code. The eight-button sequence in Code unlocks the speedrun in the
 * global save data and shows both the speedrun and ranking buttons. A wrong button midway throws
 * away the buttons entered so far.
 */
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DebugTests : World
    {
        /// <summary>
        /// The cheat sequence in the order it must be pressed; the tests feed it to MenuScene.Press
        /// either whole or split around a wrong button.
        /// </summary>
        static readonly InputControlType[] Code = { InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight,
            InputControlType.LeftTrigger, InputControlType.RightTrigger, InputControlType.LeftBumper, InputControlType.RightBumper };

        [Fact]
        public void CheatCodeOnTheMainMenuUnlocksTheSpeedrun()
        {
            var pad = MenuScene.OpenMainMenu();
            var main = Object.FindObjectOfType<MainMenu>();
            Assert.False(main._speedrunButton.activeSelf);

            MenuScene.Press(pad, Code);

            Assert.True(GlobalGameManager.Instance.GlobalGameData._speedrunUnlocked);
            Assert.True(main._speedrunButton.activeSelf && main._rankingButton.activeSelf);
        }

        [Fact]
        public void WrongButtonInTheCheatCodeStartsItOver()
        {
            var pad = MenuScene.OpenMainMenu();

            // Action3 after three correct buttons breaks the sequence, so the five correct buttons
            // that follow complete nothing and the flag stays false.
            MenuScene.Press(pad, Code[0], Code[1], Code[2], InputControlType.Action3);
            MenuScene.Press(pad, Code[3], Code[4], Code[5], Code[6], Code[7]);
            Assert.False(GlobalGameManager.Instance.GlobalGameData._speedrunUnlocked);

            MenuScene.Press(pad, Code);
            Assert.True(GlobalGameManager.Instance.GlobalGameData._speedrunUnlocked);
        }
    }
}
