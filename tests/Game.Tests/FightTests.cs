using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FightTests : World
    {
        [Fact]
        public void BossDownAtZeroHPMovesToItsNextPhaseWithThatPhaseHP()
        {
            Arena.Load(EDamage.Big, 2, 30);
            Arena.Fight(true);
            var boss = Arena.Boss;
            Assert.Equal(0, boss.aiPawnController.currentPhaseNumber);
            Assert.Equal(2f, boss.damageable.hp);

            Arena.SwordHit();
            Assert.True(Engine.RunUntil(() => boss.aiPawnController.currentPhaseNumber == 1, 200));

            Assert.Equal(30f, boss.damageable.hp);
            Assert.True(boss.isAlive);
        }

        [Fact]
        public void SkipPhaseDebugKeyDownsTheBossInItsLastPhaseSoItDiesAndThePracticeFightIsRecorded()
        {
            var ggm = Arena.Practice(null, EDamage.Medium, 5);
            new GameObject("DebugManager").AddComponent<DebugManager>();
            SettingsManager.Instance.Data._debugSettings.EnableDebug = true;
            Engine.Run(5);

            Input.SetKey(KeyCode.P, true);
            Engine.Step();
            Input.SetKey(KeyCode.P, false);

            Assert.True(Engine.RunUntil(() => !Arena.Boss.isAlive, 200));
            Assert.False(ggm.GlobalGameData._unlockedLevels.TryGetValue("LAW", out var law) && law._statistics.ContainsKey(GameDifficulty.Medium));
            Assert.True(Engine.RunUntil(() => GameManager.Instance.gameSubState == GameSubState.EndScreen, 600));
            var stats = ggm.GlobalGameData._unlockedLevels["LAW"]._statistics[GameDifficulty.Medium];
            Assert.True(stats._time > 0f);
        }
    }
}
