/*
 * Checks that switches drive their receivers. A game-state switch shows its door while the level
 * is in the arena and hides it on reset, and And and Or switches combine two inputs.
 */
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
                // At each state change the handler records whether the door is shown, and one
                // hidden moment is enough to leave the flag false.
                GameEventManager.OnPreChangeGameState += (from, to) => shownAtStart &= door.activeSelf;
            }, EDamage.Medium, 10);
            // The door was hidden at some state change before the arena, and once in it the door
            // is shown.
            Assert.False(shownAtStart);
            Assert.Equal(GameState.Arena, GameManager.Instance.gameState);
            Assert.True(door.activeSelf);

            GameEventManager.GameReset();

            // The reset hides the door at once.
            Assert.False(door.activeSelf);
        }

        [Fact]
        public void AndSwitchNeedsAllItsInputsOnWhileAnOrSwitchStaysOnWhileAnyIs()
        {
            var a = new GameObject("A").AddComponent<Interruptor>();
            var b = new GameObject("B").AddComponent<Interruptor>();
            var gates = new GameObject("Gates");
            // The gates stay inactive until both hold their inputs, so they wake with the inputs
            // already set.
            gates.SetActive(false);
            var and = gates.AddComponent<AndInterruptor>();
            var or = gates.AddComponent<OrInterruptor>();
            and._interruptors = or._interruptors = new[] { a, b };
            gates.SetActive(true);

            // Gate states follow each TurnOn and TurnOff at once: And needs both inputs on, while
            // Or needs either.
            a.TurnOn();
            Assert.False(and.State);
            Assert.True(or.State);
            b.TurnOn();
            Assert.True(and.State);
            a.TurnOff();
            Assert.False(and.State);
            Assert.True(or.State);
            b.TurnOff();
            Assert.False(or.State);
        }
    }
}
