using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WiringTests : World
    {
        [Fact]
        public void ArenaStateSwitchShowsItsReceiverObjectWhenTheLevelEntersTheArenaAndAResetHidesIt()
        {
            GameObject door = null;
            bool shownAtStart = true;
            Arena.Load(() =>
            {
                var arenaSwitch = new GameObject("ArenaSwitch").AddComponent<GameStateInterruptor>();
                arenaSwitch.requiredGameState = GameState.Arena;
                door = new GameObject("Door");
                door.AddComponent<ActivableReceiver>().interruptor = arenaSwitch;
                GameEventManager.OnPreChangeGameState += (from, to) => shownAtStart &= door.activeSelf;
            }, EDamage.Medium, 10);
            Assert.False(shownAtStart);
            Assert.Equal(GameState.Arena, GameManager.Instance.gameState);
            Assert.True(door.activeSelf);

            GameEventManager.GameReset();

            Assert.False(door.activeSelf);
        }
    }
}
