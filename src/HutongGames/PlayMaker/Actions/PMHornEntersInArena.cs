/*
 * Tells the boss, cast to the horn controller, to enter the arena with this FSM's owner, then
 * finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMHornEntersInArena : PMBossAction
    {
        public override void OnEnter()
        {
            base.OnEnter();
            (pawnController as NPCHornPawnController).ArriveInArena(Owner);
            this.Finish();
        }
    }
}
