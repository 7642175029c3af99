/*
 * Succeeds while the arena player is within a distance band from this object, with the band
 * widened on both sides by errorMargin plus an internal margin of 1.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CDistanceFromPlayer : Conditional
{
    public SharedFloat minDistance;
    public SharedFloat maxDistance;
    public float errorMargin = 1f;
    
    private float automaticErrorMargin = 1f;

    public override TaskStatus OnUpdate()
    {
        Pawn player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        Vector3 toPlayer = player.transform.position - transform.position;
        float distanceSqr = toPlayer.sqrMagnitude;
        
        // Squared distances avoid a square root, and the lower bound is clamped at 0. Example: min
        // 3, max 8 and errorMargin 1 give success only for distances strictly between 1 and 10.
        TaskStatus result = (distanceSqr > Helper.Square(Mathf.Max(minDistance.Value - errorMargin - automaticErrorMargin, 0)) &&
            distanceSqr < Helper.Square(maxDistance.Value + errorMargin + automaticErrorMargin)) ? TaskStatus.Success : TaskStatus.Failure;
        return result;
    }
}
