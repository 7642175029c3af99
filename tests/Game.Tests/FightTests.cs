/*
 * Drives boss fights through a virtual gamepad and the event manager. A slash starts the boss's
 * patterns and shots, and HP reaching zero moves the boss into its next phase. A debug key ends a
 * practice fight and records its time, a knocked-out player spends credits to stand up, and regen
 * and game reset restore HP and phase. Tests that need buttons attach pad to InputManager, then
 * set up with Arena.Load or Arena.Practice and start with Arena.Fight, whose flag turns close
 * combat on or off.
 */
using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FightTests : World
    {
        /// <summary>
        /// One virtual pad per test instance; tests that read it attach it to InputManager before
        /// loading the arena.
        /// </summary>
        readonly InputDevice pad = new InputDevice("Gamepad");

        // A press of the pad's slash button, then the time of a swing.
        void Slash()
        {
            // The button is held for one step and then released, so it counts as a single press;
            // the 1.5 s that follows lets the swing finish before the next input.
            pad.SetControl(InputControlType.Action3, true);
            Engine.Step();
            pad.SetControl(InputControlType.Action3, false);
            Engine.RunFor(1.5f);
        }

        [Fact]
        public void ThePlayersFirstSlashStartsLawsFightAndLawShootsWithTheAttackPatternOfItsFile()
        {
            InputManager.AttachDevice(pad);
            Arena.Practice(null, EDamage.Medium, 10);
            var law = Arena.Boss;
            var played = new List<string>();
            // Records the name of every pattern the AI switches to; a null next pattern is
            // skipped.
            law.aiPawnController.OnPatternChanged += (previous, next) => { if (next != null) played.Add(next.patternName); };
            int shots = 0;
            // Counts only activations of projectiles whose owner is Law's own game object.
            GameEventManager.OnProjectileActivated += (shot, active) => { if (active && shot.owner.gameObject == law.gameObject) shots++; };

            Engine.RunFor(5f);
            // During the first 5 s, before any slash, Law plays nothing but BasicIdle.
            Assert.All(played, name => Assert.Equal("BasicIdle", name));
            Slash(); // draws the sword
            Slash();

            // Law must fire within RunUntil's bound, and by then it must have switched to
            // ShootPatternEasy1.
            Assert.True(Engine.RunUntil(() => shots > 0, 900));
            Assert.Contains("ShootPatternEasy1", played);
        }

        [Fact]
        public void ASwingInCloseCombatHitsWithTheCloseCombatPropertiesOfItsSlash()
        {
            InputManager.AttachDevice(pad);
            Arena.Load(EDamage.Big, 10);
            Arena.Fight(true);
            var law = Arena.Boss;
            // Sends OnTriggerEnter with Law's collider to the player's SwordColliderTest child, as
            // if Law had entered the sword's reach, without moving anyone.
            Arena.Player.transform.Find("SwordColliderTest").SendMessage("OnTriggerEnter", law.GetComponent<Collider>());

            Slash(); // draws the sword
            Slash();

            // The first slash in close combat is SwordAttack1CloseCombat's light hit, not the sword's own big one.
            Assert.Equal(9.5f, law.damageable.hp);
        }

        [Fact]
        public void BossDownAtZeroHPMovesToItsNextPhaseWithThatPhaseHP()
        {
            // The third value gives the boss a second phase: 2 HP in phase 0, then 30 in phase 1,
            // as the asserts below check.
            Arena.Load(EDamage.Big, 2, 30);
            Arena.Fight(true);
            var boss = Arena.Boss;
            Assert.Equal(0, boss.aiPawnController.currentPhaseNumber);
            Assert.Equal(2f, boss.damageable.hp);

            // One big sword hit takes the 2 HP to zero, which moves the boss into phase 1 instead
            // of killing it.
            Arena.SwordHit();
            Assert.True(Engine.RunUntil(() => boss.aiPawnController.currentPhaseNumber == 1, 200));

            Assert.Equal(30f, boss.damageable.hp);
            Assert.True(boss.isAlive);
        }

        [Fact]
        public void SkipPhaseDebugKeyDownsTheBossInItsLastPhaseSoItDiesAndThePracticeFightIsRecorded()
        {
            var ggm = Arena.Practice(null, EDamage.Medium, 5);
            // A DebugManager is added and debug is turned on in the settings; five steps run
            // before P is pressed.
            new GameObject("DebugManager").AddComponent<DebugManager>();
            SettingsManager.Instance.Data._debugSettings.EnableDebug = true;
            Engine.Run(5);

            Input.SetKey(KeyCode.P, true);
            Engine.Step();
            Input.SetKey(KeyCode.P, false);

            Assert.True(Engine.RunUntil(() => !Arena.Boss.isAlive, 200));
            // When the boss dies, no Medium statistics for LAW exist yet. They are recorded only
            // once the game reaches the end screen, with a time above zero.
            Assert.False(ggm.GlobalGameData._unlockedLevels.TryGetValue("LAW", out var law) && law._statistics.ContainsKey(GameDifficulty.Medium));
            Assert.True(Engine.RunUntil(() => GameManager.Instance.gameSubState == GameSubState.EndScreen, 600));
            var stats = ggm.GlobalGameData._unlockedLevels["LAW"]._statistics[GameDifficulty.Medium];
            Assert.True(stats._time > 0f);
        }

        [Fact]
        public void ThePlayerKnockedOutStandsUpForACreditAndTheGameIsOverWhenTheLastIsLost()
        {
            InputManager.AttachDevice(pad);
            Arena.Load(EDamage.Medium, 10);
            // The player's knock-down: falling, lying on the ground, standing up.
            var animator = Arena.Player.animator;
            // Adds the knock-down states, each with a path hash taken from its name, and the
            // transitions between them driven by THitGround and TGroundStandUp.
            foreach (var state in new[] { "SGroundHit", "SGroundIdle", "SGroundStandUp" })
                animator.AddState(state).fullPathHash = Animator.StringToHash(state);
            animator.AddTransition("NormalIdle", "SGroundHit", "THitGround");
            animator.AddTransition("SGroundHit", "SGroundIdle");
            animator.AddTransition("SGroundIdle", "SGroundStandUp", "TGroundStandUp");
            animator.AddTransition("SGroundStandUp", "NormalIdle");
            Arena.Fight(false);
            var player = Arena.Player;
            int gameOver = 0;
            GameEventManager.OnUltimateGameOver += () => gameOver++;

            // Each pass spends one credit. Infinite damage knocks the player down, pushing the
            // stick right while lying on the ground stands them up, and the loop waits for idle
            // with regen over. The loop stops with one credit left.
            for (int credits = player.maxCredits; credits > 1; credits--)
            {
                player.damageable.ApplyDamageDirect(float.PositiveInfinity, null);
                Assert.True(Engine.RunUntil(() => player.pawnStateController.currentState is GroundIdlePawnState, 120));
                Engine.RunFor(0.2f);
                pad.SetControl(InputControlType.LeftStickRight, 1f);
                Engine.Step();
                pad.SetControl(InputControlType.LeftStickRight, 0f);
                Assert.Equal(credits - 1, player.CurrentCredits);
                Assert.True(Engine.RunUntil(() => player.pawnStateController.currentState is NormalIdlePawnState && !player.damageable.IsRegenerating(), 900));
            }
            // The last knock-out at one credit drops credits to 0 and raises OnUltimateGameOver
            // exactly once.
            player.damageable.ApplyDamageDirect(float.PositiveInfinity, null);
            Engine.Step();

            Assert.Equal(0, player.CurrentCredits);
            Assert.Equal(1, gameOver);
        }

        [Fact]
        public void FullRegenRefillsTheBossHPInHalfPointStepsOverItsDuration()
        {
            Arena.Load(EDamage.Medium, 10);
            Arena.Fight(false);
            var hp = Arena.Boss.damageable;
            // Starts the boss at 3 of its 10 HP.
            hp.hp = 3f;

            // After 30 steps of the 1 s regen, HP lies between 5.5 and 7.5 and is a multiple of
            // 0.5. Another 32 steps bring it to the full 10 and end the regen.
            GameEventManager.RegenFullHP(1f);
            Engine.Run(30);
            Assert.InRange(hp.hp, 5.5f, 7.5f);
            Assert.Equal(0f, hp.hp % 0.5f);
            Assert.True(hp.IsRegenerating());

            Engine.Run(32);
            Assert.Equal(10f, hp.hp);
            Assert.False(hp.IsRegenerating());
        }

        [Fact]
        public void GameResetPutsTheBossBackInItsFirstPhaseAtFullHP()
        {
            Arena.Load(EDamage.Big, 2, 30);
            Arena.Fight(true);
            var boss = Arena.Boss;
            Arena.SwordHit();
            Assert.True(Engine.RunUntil(() => boss.aiPawnController.currentPhaseNumber == 1, 200));

            // A single step after GameReset undoes the phase change: phase 0 again, with both max
            // and current HP back at 2.
            GameEventManager.GameReset();
            Engine.Step();

            Assert.Equal(0, boss.aiPawnController.currentPhaseNumber);
            Assert.Equal(2f, boss.damageable.maxHP);
            Assert.Equal(2f, boss.damageable.hp);
        }

        [Fact]
        public void LawKnockedDownIntoItsNextPhaseStandsUpAndFightsOn()
        {
            Arena.Load(EDamage.Big, 2, 30);
            Arena.Fight(true);
            var boss = Arena.Boss;
            Arena.SwordHit();
            Assert.True(Engine.RunUntil(() => boss.aiPawnController.currentPhaseNumber == 1, 200));
            // The phase change knocks Law down into GroundIdle. The test then waits for it to
            // leave the ground and pick a new pattern while still alive.
            Assert.True(Engine.RunUntil(() => boss.pawnStateController.currentState is GroundIdlePawnState, 200));

            Assert.True(Engine.RunUntil(() => !boss.pawnStateController.currentState.IsOnGround(), 600));
            int patterns = 0;
            boss.aiPawnController.OnPatternChanged += (previous, next) => { if (next != null) patterns++; };
            Assert.True(Engine.RunUntil(() => patterns > 0, 600));
            Assert.True(boss.isAlive);
        }
    }
}
