/*
 * Checks the game's PlayMaker actions inside FSMs built in code. Covered are an action that waits
 * for a game state, the freeze of level FSMs during a reset, an action that saves an object's
 * active flag and transform for a game reset to restore, and an action that waits for a fixed
 * update. Each FSM gets a state holding the action plus a transition on the action's event, and
 * the tests read ActiveStateName.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FsmTests : World
    {
        [Fact]
        public void OnGameStateActionLeadsItsFsmOnWhenTheGameReachesTheState()
        {
            var gm = UnitySingleton<GameManager>.Instance;
            new GameObject("Path").AddComponent<GameStateHandler>().activeGameState = GameState.Path;
            var fsm = new GameObject("Level Logic").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Wait", new PMOnGameState { gameState = GameState.Path, sendEvent = new FsmEvent("InPath") }).On("InPath", "Open");
            fsm.Fsm.AddState("Open");
            // After two steps, with the game not yet in Path, the FSM is still waiting.
            Engine.Run(2);
            Assert.Equal("Wait", fsm.Fsm.ActiveStateName);

            GameEventManager.RequestChangeGameState(GameState.Path);
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Path, 300));
            Assert.Equal("Open", fsm.Fsm.ActiveStateName);
        }

        [Fact]
        public void RetryFreezesTheLevelFsmsSoTheyDoNotMoveOnBeforeTheReset()
        {
            var gm = UnitySingleton<GameManager>.Instance;
            gm.closeCombatModeOn = true;
            var fsm = new GameObject("Arena Logic").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Close", new PMOnCloseCombatModeChange { validInCloseMode = false, sendEvent = new FsmEvent("Left") }).On("Left", "Away");
            fsm.Fsm.AddState("Away");
            Engine.Run(2);

            // Reset turns close combat off at once, which would fire the action's Left event. The
            // FSM is disabled right away, and once re-enabled it is still in Close.
            gm.Reset();
            Assert.False(gm.closeCombatModeOn);
            Assert.False(fsm.enabled);
            Assert.True(Engine.RunUntil(() => fsm.enabled, 600));
            Assert.Equal("Close", fsm.Fsm.ActiveStateName);
        }

        [Fact]
        public void SaveStateActionKeepsWhatAGameResetPutsBack()
        {
            var gate = new GameObject("Gate");
            gate.transform.position = new Vector3(1f, 0f, 0f);
            var fsm = new GameObject("Level Logic").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Save", new PMSaveSate { target = gate, saveGameObject = true, saveTransform = true });
            // Two steps let the action record the gate at x = 1 and active; moving and hiding it
            // afterwards is what GameReset must undo.
            Engine.Run(2);
            gate.transform.position = new Vector3(5f, 0f, 0f);
            gate.SetActive(false);

            GameEventManager.GameReset();

            Assert.True(gate.activeSelf);
            Assert.Equal(new Vector3(1f, 0f, 0f), gate.transform.position);
        }

        [Fact]
        public void NextFixedUpdateActionSendsItsEventOnlyAfterAFixedStep()
        {
            // With a 0.1 s fixed step, three steps leave the FSM waiting, and the event arrives
            // only once fixedTime has reached 0.1.
            Time.fixedDeltaTime = 0.1f;
            var fsm = new GameObject("Logic").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Wait", new PMNextFixedUpdate { sendEvent = new FsmEvent("Go") }).On("Go", "Done");
            fsm.Fsm.AddState("Done");

            Engine.Run(3);
            Assert.Equal("Wait", fsm.Fsm.ActiveStateName);

            Assert.True(Engine.RunUntil(() => fsm.Fsm.ActiveStateName == "Done", 10));
            Assert.True(Time.fixedTime >= 0.1f);
        }
    }
}
