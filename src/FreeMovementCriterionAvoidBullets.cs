using UnityEngine;

/// <summary>
/// A free movement criterion that tries to avoid incoming ennemies bullets.
/// </summary>
public class FreeMovementCriterionAvoidBullets : FreeMovementCriterion
{
    // ------------------------
    // FIELDS
    // ------------------------
    private ImminentHit bossNextHit;
    private ImminentHit leftNextHit;
    private ImminentHit rightNextHit;

    private bool debugLog = false;

    // ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.AvoidBullets;
    }
    public override void OnEnter(Transform concernedTransform)
    {
        base.OnEnter(concernedTransform);
        bossNextHit = ImminentHit.GetEmptyImminentHit();
        leftNextHit = ImminentHit.GetEmptyImminentHit();
        rightNextHit = ImminentHit.GetEmptyImminentHit();
    }

    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {
        Vector3 tempDir = Vector3.zero;

        // The pawn dodging is always the arena boss, not concernedTransform, so minions using this
        // criterion react to hits on the boss.
        AIPawn pawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);

        bossNextHit.Reset();
        leftNextHit.Reset();
        rightNextHit.Reset();
        UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(pawn, ref bossNextHit, ref leftNextHit, ref rightNextHit);

        // A missing projectile maps to -1 so the comparisons below treat it as nothing incoming.
        float dp = bossNextHit.projectile != null ? bossNextHit.sqrDelay : -1.0f;
        float dl = leftNextHit.projectile != null ? leftNextHit.sqrDelay : -1.0f;
        float dr = rightNextHit.projectile != null ? rightNextHit.sqrDelay : -1.0f;

        // if there is nothing incoming
        if (dp < 0.0f && dl < 0.0f && dr < 0.0f)
        {
            tempDir = Vector3.zero;
        }
        // if there are incoming on the sides and not middle
        else if (IsIncoming(dl) && IsIncoming(dr))
        {
            // IsIncoming(0.0f) is always false since 0 is below the lower bound, so this branch
            // always takes the backward step.
            if(IsIncoming(0.0f))
            {
                // if left coming sooner
                if(dl < dr)
                {
                    // Left hit sooner, so move right, weighted by how soon the hit lands.
                    tempDir = pawn.transform.right * GetDelayWeight(dl);
                }
                else  // if right coming sooner
                {
                    tempDir = -pawn.transform.right * GetDelayWeight(dr);
                }
            }
            else
            {
                tempDir = -pawn.transform.forward;
            }
        }
        // if there are incoming on one side
        else if (IsIncoming(dl) || IsIncoming(dr))
        {
            // if left coming
            if (IsIncoming(dl))
            {
                tempDir = pawn.transform.right * GetDelayWeight(dl);
            }
            else  // if right coming
            {
                tempDir = -pawn.transform.right * GetDelayWeight(dr);
            }
        }
        // if there is something in the middle and going right will kill me
        else if (dp >= 0.0f)
        {
            // Probes 3 units to the right to decide which way to side-step a head-on hit.
            Vector3 nextPos = pawn.transform.position + 3.0f*pawn.transform.right;
            
            AIPawnController controller = UnitySingleton<PawnManager>.Instance.GetBossPawn(UnitySingleton<GameManager>.Instance.gameState).aiPawnController;
            if(Helper.IsPathBlocked(pawn.transform.position, nextPos, controller.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), controller.CanFly(), true, controller.CanWalkOnBreakableGPELayer(), false, false))
            { // if an obstacle is in the way, go left
                tempDir = -pawn.transform.right * GetDelayWeight(dp);
            }
            else
            { // if no obstacle in the way, go right
                tempDir = pawn.transform.right * GetDelayWeight(dp);
            }
        }

        return tempDir;
    }

    /// <summary>
    /// Delays are squared: below 0.2 gives 1.5, above 0.8 gives 0, anything between gives 1.
    /// </summary>
    private float GetDelayWeight(float sqrDelay)
    {
        float min = 0.2f * 0.2f;
        float max = 0.2f * 0.2f * 4.0f * 4.0f;

        if (sqrDelay < min)
            return 1.5f;

        if (sqrDelay > max)
            return 0.0f;

        return 1.0f;
    }

    private bool IsIncoming(float sqrDelay)
    {
        // Squared bounds: the delay must be between 0.08 and 0.8 to count as incoming.
        return sqrDelay > 0.0064f && sqrDelay < 0.2f * 0.2f * 4.0f * 4.0f;
    }
}
