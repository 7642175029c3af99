/*
 * Keeps the AI pawn hidden from the camera as a task that returns Running on every path. On each
 * update where the pawn's position can be seen, it searches for a navmesh point out of view, at
 * points along and around the player's backward direction vector, and warps there. If none is
 * found, the pawn stays put and the search repeats on the next update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


// warp the pawn to a valid position in navmesh outside of the camera's view
// keeps running to stay out of sight

public class AStayOutOfSight : Action
{
    AIPawnController controller;


    const float maxDistance         = 50f;
    const float distanceStep        = 5f;
    const int distanceTestsAmount   = 5;
    const int angleTestsAmount      = 10;

    public override void OnAwake()
    {
        if(controller == null)
        {
            controller = gameObject.GetComponent<AIPawnController>();
        }
    }
    
    public override TaskStatus OnUpdate()
    {
        Vector3                 correctedPosition   = controller.transform.position;

        // if pos is not visible, don't change it
        if(!Helper.CanPositionBeSeen(correctedPosition, 0.5f))
        {
            return TaskStatus.Running;
        }

        // check positions
        int currentDistanceTestsAmount;
        PlayerPawn playerPawn                   = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        NavMeshHit navHit                       = default(NavMeshHit);


        // The counter rises by 2 per pass, so with 5 distance tests only 0, 2 and 4 run. Through
        // maxDistance - count * distanceStep, this gives radii of 50, 40 and 30.
        for(currentDistanceTestsAmount = 0; currentDistanceTestsAmount < distanceTestsAmount; ++currentDistanceTestsAmount, ++currentDistanceTestsAmount)
        {
            int                     mask        = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
            Vector3                 vector      = -playerPawn.transform.forward * (maxDistance - currentDistanceTestsAmount * distanceStep);
            vector.y            = transform.position.y;
            
            float currentAngle  = angleTestsAmount;
            // Each radius tries the unrotated direction first, then rotations of 360 * a / 11
            // degrees for a from 10 down to 2 (about 327° down to 65°). Each candidate is sampled
            // on the navmesh within 5 units, and points in view are rejected. currentAngle
            // reaching 0 means every candidate failed.
            while(    currentAngle > 0f
                &&  (!NavMesh.SamplePosition(vector, out navHit, distanceStep, mask)
                    || Helper.IsPositionInFieldOfView(navHit.position)))
            {
                vector      =   
                    Quaternion.AngleAxis(360f * currentAngle / (float)(angleTestsAmount + 1), Vector3.up) * -playerPawn.transform.forward * (maxDistance - currentDistanceTestsAmount * distanceStep);
                vector.y    = transform.position.y;
                currentAngle --;
            }

            // if found, quit
            if(currentAngle > 0f)
            {
                correctedPosition   = navHit.position;

                // The task still returns Running after warping, so it keeps the pawn out of sight
                // afterwards.
                controller.Warp(correctedPosition);

                return TaskStatus.Running;
            }
        }

        // if position not found
        return TaskStatus.Running;
    }
}
