/*
 * Base for the boss actions. On first entry it fetches the boss pawn for the current game state
 * and caches that pawn's controller for subclasses.
 */
namespace HutongGames.PlayMaker.Actions
{
    public class PMBossAction : FsmStateAction
    {
        protected AIPawnController pawnController;

        public override void OnEnter()
        {
            base.OnEnter();
            if (pawnController == null)
            {
                pawnController = UnitySingleton<PawnManager>.Instance.GetBossPawn(UnitySingleton<GameManager>.Instance.gameState).aiPawnController;
            }
        }
    }
}
