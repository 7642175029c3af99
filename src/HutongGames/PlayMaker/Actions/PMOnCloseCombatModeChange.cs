/*
 * Fires sendEvent when close-combat mode equals validInCloseMode. It checks once on entry and
 * again on every mode change while the state is active.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMOnCloseCombatModeChange : FsmStateAction
    {
        public FsmEvent sendEvent;
        public bool validInCloseMode = true;

        public override void OnEnter()
        {
            if (UnitySingleton<GameManager>.Instance.closeCombatModeOn == validInCloseMode)
            {
                Fsm.Event(sendEvent);
            }
            GameEventManager.OnCloseCombatModeChange += HandleOnCloseCombatModeChange;
        }

        public override void OnExit()
        {
            // Unsubscribing here stops the handler from sending events to the FSM after the state
            // is left.
            GameEventManager.OnCloseCombatModeChange -= HandleOnCloseCombatModeChange;
        }

        private void HandleOnCloseCombatModeChange(bool closeMode)
        {
            if (closeMode == validInCloseMode)
                Fsm.Event(sendEvent);
        }
    }
}
