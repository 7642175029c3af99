/*
 * Compares the current difficulty with the chosen one once on entry. It fires sendEvent when the
 * result of that match equals validIfEqual.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMCheckDifficulty : FsmStateAction
    {
        public GameDifficulty gameDifficulty;
        public bool validIfEqual;
        public FsmEvent sendEvent;

        public override void OnEnter()
        {
            if ((UnitySingleton<GameManager>.Instance.CurrentDifficulty == gameDifficulty) == validIfEqual)
            {
                base.Fsm.Event(sendEvent);
            }
        }
    }
}
