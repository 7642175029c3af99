/*
 * Drives the boss renderer's dissolve in OnEnter and keeps the action running until OnUpdate sees
 * the dissolve settle.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMAppear : PMBossAction
    {
        public bool appear = true;

        public override void OnEnter()
        {
            base.OnEnter();
            pawnController.aiPawn.guardianRenderer.SetGlobalDissolve(!appear);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            // Appearing waits for the largest dissolve value to fall under 0.1; vanishing waits
            // for the smallest to pass 0.9.
            if ((appear && pawnController.aiPawn.guardianRenderer.GetMaxDissolve() < 0.1f) || (!appear && pawnController.aiPawn.guardianRenderer.GetMinDissolve() > 0.9f))
            {
                this.Finish();
            }
        }
    }
}
