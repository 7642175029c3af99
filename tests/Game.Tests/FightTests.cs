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
    }
}
