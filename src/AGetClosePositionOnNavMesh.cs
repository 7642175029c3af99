using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


// find valid position around a gameobject in navmesh

public class AGetClosePositionOnNavMesh : Action
{
    public SharedVector3  positionSharedVariable;
    public SharedGameObject   target;
    public float idealDistance = 1f;

    bool                debugWithGizmos         = false;
    List<Vector3>       testedPositions;




    /// <summary>
    /// Searches rings around the target for a reachable navmesh point at idealDistance times the
    /// attempt number, in the boss's direction first.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        ////////////////
        // check if target is null
        if(target.Value == null)
        {
            Debug.LogWarning("Object of interest disappeared before boss could try to reach it.");
            return TaskStatus.Failure;
        }

        //////
        // prevent idealDistance being too small
        if(idealDistance <= 0.1f)
        {
            // Values at or below 0.1 are raised to 0.2 so the search ring keeps a usable radius.
            idealDistance = 0.2f;
        }



        #region DEBUG
        if(debugWithGizmos)
        {
            testedPositions = new List<Vector3>();
        }
        #endregion DEBUG


        // init center
        Vector3 center  = target.Value.transform.position;
        // Flattened to the boss height so the search vector stays horizontal.
        center.y        = transform.position.y;

        // rotate around target by ideal distance
        Vector3 currentVector       = (transform.position - center).normalized * idealDistance;


        // keep first vector to start rotation
        Vector3 originalVector      = currentVector;
        NavMeshHit closestHit       = default(NavMeshHit);
        int                     mask        = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask()
                                            | UnitySingleton<NavMeshManager>.Instance.edgesLayer;
        Vector3                 correctedPos= center + currentVector;


        int currentAngleTestCount           = 0;
        float rotationTestAngle             = 5f;
        float maxRotationAngle              = 360f;
        int maxAttemptCount                 = 5;
        int currentAttemptCount             = 0;
        bool firstAttempt                   = true;
        


        do
        {
            ////////////////
            // if it isn't first attempt, change searching parameters
            if(currentAttemptCount > 0)
            {
                // Attempt 1 repeats radius idealDistance, then 2x, 3x and 4x; five attempts allow
                // four distinct radii.
                currentVector       = (transform.position - center).normalized * idealDistance * currentAttemptCount;
                originalVector      = currentVector;
                correctedPos        = center + currentVector;

                currentAngleTestCount   = 0;
                firstAttempt            = true;
            }

            // next attempt in case of new raycast failure
            currentAttemptCount ++;

            if(!firstAttempt)
            {
                currentAngleTestCount ++;
                // rotate vector to test position (perform a "circular sonar", alternating between both directions)
                currentVector       = Quaternion.AngleAxis((currentAngleTestCount % 2 == 0 ? 1f : -1f) * rotationTestAngle * ((currentAngleTestCount + 1) / 2), Vector3.up) * originalVector;
                correctedPos        = center + currentVector;
            }


            #region DEBUG
            if(debugWithGizmos)
            {
                testedPositions.Add(correctedPos);
            }
            #endregion DEBUG

            //////
            // see if position can be sampled and is unblocked
            // keep testing positions until a valid one has been found

            while(currentAngleTestCount < (int)(maxRotationAngle / rotationTestAngle)
            && (!NavMesh.SamplePosition(correctedPos, out closestHit, 0.2f, mask)
            || Helper.IsPathBlocked(center, closestHit.position, true, false, true, true, false, debugWithGizmos)))
            {

                currentAngleTestCount++;

                // rotate vector to test next position (perform a "circular sonar", alternating between both directions)
                currentVector       = Quaternion.AngleAxis((currentAngleTestCount % 2 == 0 ? 1f : -1f) * rotationTestAngle * ((currentAngleTestCount + 1) / 2), Vector3.up) * originalVector;
                correctedPos        = center + currentVector;
                #region DEBUG
                if(debugWithGizmos)
                {
                    testedPositions.Add(correctedPos);
                }
                #endregion DEBUG
            }

            firstAttempt                    = false;

        }  while(currentAttemptCount < maxAttemptCount
            && (currentAngleTestCount == (int)(maxRotationAngle / rotationTestAngle)
                || Helper.IsPathBlocked(center, closestHit.position, true, false, true, true, false, debugWithGizmos)));

            
        // Success requires a non-exhausted angle search within the attempt limit.
        if(currentAttemptCount <= maxAttemptCount 
        && currentAngleTestCount < (int)(maxRotationAngle / rotationTestAngle))
        {
            // outputs new position
            positionSharedVariable.Value = closestHit.position;


            #region DEBUG
            if(debugWithGizmos)
            {
                testedPositions.Clear();
            }
            #endregion DEBUG


            // success
            return TaskStatus.Success;
        }
        else
        {
            #region DEBUG
            if(debugWithGizmos)
            {
                Debug.Break();
            }
            #endregion DEBUG

            // failure
            return TaskStatus.Failure;
        }
    }
}
