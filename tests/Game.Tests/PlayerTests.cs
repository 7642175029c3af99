/*
 * Drives the player through Arena with a virtual gamepad or direct sword hits. It checks the state
 * machine's stance changes, how sword damage splits between boss HP and shield by combat mode, and
 * that pause blocks input. Arena.Load sets damage level and boss HP, and Arena.Fight chooses close
 * combat or not.
 */
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : World
    {
        [Fact]
        public void AimStickDrawsTheGunAndTheSwordButtonThenPreparesASlash()
        {
            // A virtual device attached to InputManager is read like a real pad, so SetControl
            // stands in for stick and button presses.
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(false);
            var player = Arena.Player;
            Assert.IsType<NormalIdlePawnState>(player.pawnStateController.currentState);

            pad.SetControl(InputControlType.RightStickRight, 1f);
            // Holding the right stick moves the player from normal idle to gun idle within 120
            // frames.
            Assert.True(Engine.RunUntil(() => player.pawnStateController.currentState is GunIdlePawnState, 120));
            pad.SetControl(InputControlType.RightStickRight, 0f);
            // The stick is released before Action3 is pressed, so the sword press starts from gun
            // idle and must reach slash preparation within five frames.
            pad.SetControl(InputControlType.Action3, true);

            Assert.True(Engine.RunUntil(() => player.pawnStateController.currentState is SwordAttackPreparePawnState, 5));
        }

        [Fact]
        public void SwordHitInCloseCombatLowersTheBossHP()
        {
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(true);

            // With the boss at 10 HP, one Medium sword hit in close combat leaves 9.
            Arena.SwordHit();

            Assert.Equal(9f, Arena.Boss.damageable.hp);
        }

        [Fact]
        public void SwordHitOutsideCloseCombatWearsTheBossShieldNotItsHP()
        {
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(false);
            var boss = Arena.Boss.aiPawnController;
            float shield = boss.shieldHp;

            // Outside close combat the same hit takes exactly 1 from the shield and leaves HP at
            // 10.
            Arena.SwordHit();

            Assert.Equal(shield - 1f, boss.shieldHp);
            Assert.Equal(10f, Arena.Boss.damageable.hp);
        }

        [Fact]
        public void PausedGameIgnoresThePlayersInput()
        {
            var pad = new InputDevice("Gamepad");
            InputManager.AttachDevice(pad);
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(false);
            var player = Arena.Player;
            // TimeManager is enabled and a frame stepped before pausing, so the pause goes through
            // it.
            UnitySingleton<TimeManager>.Instance.enabled = true;
            Engine.Step();
            GameEventManager.GamePause(true);

            pad.SetControl(InputControlType.RightStickRight, 1f);
            // Thirty paused frames with the stick held must leave the player idle.
            Engine.Run(30);
            Assert.IsType<NormalIdlePawnState>(player.pawnStateController.currentState);

            GameEventManager.GamePause(false);
            // The stick is still held after unpausing, so within five frames the player starts
            // unsheathing the gun.
            Assert.True(Engine.RunUntil(() => player.pawnStateController.currentState is GunUnsheathePawnState, 5));
        }
    }
}
