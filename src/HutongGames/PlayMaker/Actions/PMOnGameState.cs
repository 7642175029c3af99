/*
 * Fires sendEvent if the game is already in gameState on entry, and again each time a change lands
 * on that state while the action is active.
 */
using System;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMOnGameState : FsmStateAction
    {
        public GameState gameState;
        public FsmEvent sendEvent;

        public override void OnEnter()
        {
            if (UnitySingleton<GameManager>.Instance.gameState == gameState)
            {
                Fsm.Event(sendEvent);
            }
            GameEventManager.OnChangeGameState += new Action<GameState, GameState>(HandleOnGameStateChanged);
        }

        public override void OnExit()
        {
            // A new delegate still removes the subscription because delegates compare equal by
            // target and method.
            GameEventManager.OnChangeGameState -= new Action<GameState, GameState>(HandleOnGameStateChanged);
        }

        private void HandleOnGameStateChanged(GameState previousGameState, GameState newGameState)
        {
            if (newGameState == gameState)
                Fsm.Event(sendEvent);
        }
    }
}
