/*
 * Moves the pawn to a point at a wished distance from the player, or to a precise destination,
 * while a gap closer pattern plays. OnStart chooses the minimum or maximum distance, plans a path
 * without moving, and starts the first move. OnUpdate then waits for the move, steers the pawn's
 * facing, starts the actual travel once the state uses gap closer movement, replans at most every
 * 0.15 seconds, and ends the loop on arrival. A jump on an off-mesh link pauses the update and
 * restarts setup through OnStart afterwards. The TeleportGapCloser event warps the pawn near a
 * random point around the player, and OnEnd completes any stalled link and clears the agent's
 * path.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class AExecuteGapCloserPattern : AExecuteBehaviorPattern
{
    public SharedString gapCloserPatternName;
    public SharedBool usePreciseDestination;
    public SharedFloat minWishedDistance;
    public SharedFloat maxWishedDistance;
    public SharedVector3 destination;

    /// <summary>
    /// Radius from the player where destinations are sampled. It is set to the minimum or the
    /// maximum by OnStart.
    /// </summary>
    protected float wishedDistance; 
    /// <summary>
    /// For example, with a minimum of 3 and a maximum of 8, a pawn 2 units away gets 3 and false,
    /// while a pawn 10 units away gets 8 and true.
    /// </summary>
    protected bool isWishedDistanceCloser;
    /// <summary>
    /// Set when the travel path is first issued during gap closer movement. After that, the pawn
    /// replans between moves.
    /// </summary>
    protected bool didMainTravelAnimation;
    protected bool isJumpingOnOffmeshLink;
    protected bool justWentOutOfOffmeshLink;
    protected bool gapCloserDebugLog = false;
    /// <summary>
    /// Result returned when the controller asks to interrupt the current attack pattern.
    /// </summary>
    public bool successIfInterrupted = true;

    /// <summary>
    /// Starting at -1 lets the first throttle check pass at once. For example, a path planned at
    /// 2.0 seconds allows the next one after 2.15 seconds.
    /// </summary>
    protected float lastPathCalculDate = -1f;
    protected float delayBetweenPathCalculs = 0.15f;

    public override void OnStart()
    {
        base.OnStart();

        if (!string.IsNullOrEmpty(gapCloserPatternName.Value))
        {
            validPattern = true;
            didMainTravelAnimation = false;
            isJumpingOnOffmeshLink = false;
            // The end-gap-jump animator flag is reset only for pawns that can jump gaps.
            if (controller.CanJumpGaps())
            {
                controller.animator.SetBool(UnitySingleton<HashManager>.Instance.PEndGapJump, false);
            }
            BeginPattern(gapCloserPatternName.Value, !gapCloserPatternName.IsShared);

            // Calculate distance
            Transform playerTr = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
            float distToPlayer = (playerTr.position - controller.transform.position).sqrMagnitude;
            // Squared distances are compared, so no square root is needed.
            if (distToPlayer < Helper.Square(minWishedDistance.Value))
            {
                wishedDistance = minWishedDistance.Value;
                isWishedDistanceCloser = false;
            }
            else
            {
                wishedDistance = maxWishedDistance.Value;
                isWishedDistanceCloser = true;
            }
            // Clears any existing agent path before planning.
            controller.StopAndResetNavMeshAgentPath(false, true);

            // Passing travel as false only fills the agent's path. Finding no destination marks
            // the pattern invalid.
            if (CalculatePath(false))
            {
                TaskStatus status = StartMove();

                if (status != TaskStatus.Running)
                {
                    validPattern = false;
                }
            }
            else
            {
                validPattern = false;
            }

            justWentOutOfOffmeshLink = false;
        }
        else
        {
            Debug.LogWarning("Warning: Trying to start gap closer pattern but no pattern name given.");
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (!validPattern)
        {
            return TaskStatus.Failure;
        }

        // While the controller reports a jump on an off-mesh link, the update is held.
        if (controller.IsJumpingOnOffMeshLink())
        {
            isJumpingOnOffmeshLink = true;

            return TaskStatus.Running;
        }
        else if (isJumpingOnOffmeshLink)
        {
            // After landing, OnStart redoes the whole setup: it resets the base state, begins the
            // pattern again, recomputes the distance and starts the first move. The end-gap-jump
            // flag is then set true after OnStart has cleared it.
            justWentOutOfOffmeshLink = true;
            isJumpingOnOffmeshLink = false;
            currentMoveIndex = 0;
            OnStart();

            if (controller.CanJumpGaps())
            {
                controller.animator.SetBool(UnitySingleton<HashManager>.Instance.PEndGapJump, true);
            }

            return TaskStatus.Running;
        }

        if (controller.ShouldInterruptCurrentAttackPattern(false))
        {
            return successIfInterrupted ? TaskStatus.Success : TaskStatus.Failure;
        }

        if (!hasStarted)
        {
            return CheckIfHasStarted();
        }
        else
        {
            // Steering and arrival checks apply only while the move runs and OnMoveEnd has not
            // ended it.
            if (controller.pawnStateController.currentState.IsDoingMove(currentMoveName, false) && !hasEnded)
            {
                // Rotate
                if (!controller.pawnStateController.currentState.FaceMC())
                {
                    // Faces the agent's steering target when it has a path, otherwise its velocity
                    // when moving. A turn under 45 degrees is eased in, and a larger one snaps
                    // with LookAt.
                    Vector3 faceDir = Vector3.zero;
                    if (controller.navMeshAgent.hasPath)
                    {
                        faceDir = (controller.navMeshAgent.steeringTarget - controller.transform.position).normalized;
                    }
                    else
                    {
                        if (controller.navMeshAgent.velocity.sqrMagnitude > 0.1f)
                        {
                            faceDir = controller.navMeshAgent.velocity;
                        }
                    }
                    if (faceDir.sqrMagnitude > 0.1f)
                    {
                        float angle = Vector3.Angle(transform.forward, faceDir);
                        if (Mathf.Abs(angle) < 45)
                        {
                            Helper.ProgressiveRotate(transform, faceDir, controller.aiPawn.rotationSpeed, Time.deltaTime);
                        }
                        else
                        {
                            transform.LookAt(transform.position + faceDir);
                        }
                    }
                }

                if (controller.pawnStateController.currentState.IsUsingGapCloserMovement())
                {
                    // The first frame of gap closer movement switches from a planned path to real
                    // travel.
                    if (!didMainTravelAnimation)
                    {
                        CalculatePath(true);
                        didMainTravelAnimation = true;
                    }

                    controller.navMeshAgent.speed = controller.pawnStateController.currentState.GetGapCloserMovementSpeed();

                    // If in closecombat, check if still available on our way
                    if (UnitySingleton<GameManager>.Instance.closeCombatModeOn && !isWishedDistanceCloser && wishedDistance > Tweakables.instance.ccmSettings.closeCombatRadius)
                    {
                        float distToPlayer = (controller.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).magnitude + 1f;
                        if (distToPlayer > Tweakables.instance.ccmSettings.closeCombatRadius)
                        {
                            return TaskStatus.Failure;
                        }
                    }

                    // Check if arrived
                    float stoppingDistanceForGapCloser = Mathf.Max(0.1f, ((AutoGeneratedPawnState)controller.pawnStateController.currentState).gapCloserStoppingDistance);
                    bool hasArrived = !controller.navMeshAgent.isOnOffMeshLink && !controller.navMeshAgent.pathPending && controller.navMeshAgent.remainingDistance < stoppingDistanceForGapCloser && controller.pawnStateController.currentState.IsGapCloserMainMove();

                    // If precise destination, check if we are close to the dest and the dest is close to the MC. If so -> arrived
                    if (usePreciseDestination.Value)
                    {
                        PlayerPawn playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
                        Vector3 mcDestDir = destination.Value - playerPawn.transform.position;
                        mcDestDir.y = 0f;

                        if (mcDestDir.sqrMagnitude < Helper.Square(2.2f))
                        {
                            Vector3 destDir = playerPawn.transform.position - controller.transform.position;
                            if (destDir.sqrMagnitude < Helper.Square(1.6f))
                            {
                                hasArrived = true;
                            }
                        }
                    }

                    if (hasArrived)
                    {
                        // Triggers the end of the automated loop so the move finishes, and clears
                        // the nav destination. CheckForMoveEnd then advances.
                        controller.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TEndAutomatizedLoop);
                        controller.ResetNavMeshDestination();
                    }
                    else if (!controller.navMeshAgent.pathPending && lastPathCalculDate + delayBetweenPathCalculs < Time.time) // we recalculate the path to chase the MC
                    {
                        if (!CalculatePath())
                        {
                            return TaskStatus.Failure;
                        }
                    }
                }
            }
            else
            {
                // Between moves, once travel has begun, the path is replanned without travel on
                // the same throttle.
                if (didMainTravelAnimation && lastPathCalculDate + delayBetweenPathCalculs < Time.time)
                {
                    if (!CalculatePath(false))
                    {
                        return TaskStatus.Failure;
                    }
                }
            }

            return CheckForMoveEnd();
        }
    }

    /// <summary>
    /// The base OnEnd runs first, which unlinks and reports the outcome.
    /// </summary>
    public override void OnEnd()
    {
        base.OnEnd();

        if (controller.navMeshAgent.enabled && controller.navMeshAgent.isOnNavMesh)
        {
            if (controller.navMeshAgent.isOnOffMeshLink)
            {
                if (!controller.IsTraversingOffmeshLink())
                {
                    Vector3 p = controller.transform.position;
                    // CompleteOffMeshLink moves the agent to the far side of the link, so the
                    // saved position is warped back to keep the pawn where it stood.
                    controller.navMeshAgent.CompleteOffMeshLink();

                    controller.Warp(p);
                }
            }
            controller.StopAndResetNavMeshAgentPath(true, true);
        }
    }

    /// <summary>
    /// Sets the destination when travel is true and only fills the agent path when it is false.
    /// Returns false when no sampled point is found.
    /// </summary>
    virtual protected bool CalculatePath(bool travel = true)
    {
        if (controller.aiPawn.navMeshAgent.isOnOffMeshLink)
        {
            // While on a link, no path is planned, and resetting the date to 0 lets the next
            // throttle check pass immediately.
            lastPathCalculDate = 0f;
            return true;
        }

        lastPathCalculDate = Time.time;

        // Calculate position
        if (usePreciseDestination.Value)
        {
            if (travel)
            {
                controller.SetDestination(destination.Value);
            }
            else
            {
                controller.CalculatePath(destination.Value, controller.navMeshAgent.path);
            }
            return true;
        }

        // Uses the controller's gap closer direction when it is nonzero, otherwise the direction
        // from the player to the pawn. In 2D combat that offset is projected onto the reference
        // right axis. For example, with the player at the origin, the pawn at (5,0,0) and a wished
        // distance of 3, the point tried is (3,0,0).
        Vector3 globalDir;
        if (!Helper.IsZero(controller.GetGapCloserGlobalDirection()))
        {
            globalDir = controller.GetGapCloserGlobalDirection() * wishedDistance;
        }
        else if (!UnitySingleton<GameManager>.Instance.combat2DOn)
        {
            globalDir = (controller.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).normalized * wishedDistance;
        }
        else
        {
            globalDir = (Vector3.Dot(controller.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position, UnitySingleton<GameManager>.Instance.combat2dReference.right) * UnitySingleton<GameManager>.Instance.combat2dReference.right).normalized * wishedDistance;
        }
        Vector3 destPos = globalDir;
        NavMeshHit outHit = new NavMeshHit();
        // Close combat adds the edges layer to the search mask.
        int mask = controller.LookOnlyOnGroundLayersForGapCloser() ? UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask() : UnitySingleton<NavMeshManager>.Instance.GetDefaultWalkableNPCNavMeshLayers(controller.aiPawn);

        if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)
        {
            mask = mask | UnitySingleton<NavMeshManager>.Instance.edgesLayer;
        }

        Vector3 destSampled = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + destPos;
        int i = 0;
        // The defaults are 7 degree steps, a 4 unit sample range, and a sweep of 90 degrees when a
        // Further pattern is moving away, or 270 degrees otherwise.
        float angleStep = controller.GetSpecificGapCloserDestinationLookupAngleStep() > 0f ? controller.GetSpecificGapCloserDestinationLookupAngleStep() : 7f;
        float maxAngle = controller.GetSpecificGapCloserDestinationLookupMaxAngle() > 0f ? controller.GetSpecificGapCloserDestinationLookupMaxAngle() : pattern.gapCloserDirection == AIBehaviorPattern.EGapCloserDirection.Further && !isWishedDistanceCloser ? 90f : 270f;
        float sampleRange = controller.GetSpecificGapCloserDestinationMargin() > 0f ? controller.GetSpecificGapCloserDestinationMargin() : 4f;
        if (pattern.straightLineGapCloser)
        {
            bool first = true;
            do
            {
                if (!first)
                {
                    i++;
                    // The offset alternates sides and widens. Indexes 1, 2, 3 and 4 give -7, +7,
                    // -14 and +14 degrees. With 270/7 the budget is 38 indexes, which reaches
                    // about ±133 degrees.
                    destPos = Quaternion.AngleAxis((i % 2 == 0 ? 1f : -1f) * angleStep * ((i + 1) / 2), Vector3.up) * globalDir;
                    destSampled = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + destPos;
                }

                while (i < (int)(maxAngle / angleStep) && !NavMesh.SamplePosition(destSampled, out outHit, sampleRange, mask))
                {
                    i++;
                    destPos = Quaternion.AngleAxis((i % 2 == 0 ? 1f : -1f) * angleStep * ((i + 1) / 2), Vector3.up) * globalDir;
                    destSampled = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + destPos;
                }

                first = false;
            }
            while (i < (int)(maxAngle / angleStep) && Helper.IsPathBlocked(controller.transform.position, outHit.position, controller.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), controller.CanFly(), true, controller.CanWalkOnBreakableGPELayer()));

            if (i < (int)(maxAngle / angleStep))
            {
                destSampled = outHit.position;
                if (gapCloserDebugLog)
                {
                    controller.navMeshAgent.SamplePathPosition(-1, destPos.magnitude, out outHit);
                }

                if (travel)
                {
                    controller.SetDestination(destSampled);
                }
                else
                {
                    controller.CalculatePath(destSampled, controller.navMeshAgent.path);
                }
                return true;
            }
        }
        else
        {
            while (i < (int)(maxAngle / angleStep) && !NavMesh.SamplePosition(destSampled, out outHit, sampleRange, mask))
            {
                i++;
                destPos = Quaternion.AngleAxis((i % 2 == 0 ? 1f : -1f) * angleStep * ((i + 1) / 2), Vector3.up) * globalDir;
                destSampled = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + destPos;
            }
            if (i < (int)(maxAngle / angleStep))
            {
                destSampled = outHit.position;
                if (gapCloserDebugLog)
                {
                    controller.navMeshAgent.SamplePathPosition(-1, destPos.magnitude, out outHit);
                }

                if (travel)
                {
                    controller.SetDestination(destSampled);
                }
                else
                {
                    controller.CalculatePath(destSampled, controller.navMeshAgent.path);
                }
                return true;
            }
        }

        // With debug logging on, a failed search logs a warning and pauses the editor.
        if (gapCloserDebugLog)
        {
            Debug.LogWarning("Warning: couldn't find any destination for gap closer.");
            Debug.Break();
        }
        return false;
    }

    /// <summary>
    /// Acts only after the move has started, not on hasFocus. Other events go to the base handler,
    /// which applies its own checks.
    /// </summary>
    protected override void HandleOnAnimSingleEvent(Pawn p, ESingleEvents eventType, object additionalParam)
    {
        // If that's us
        if (p == controller.aiPawn && hasStarted)
        {
            if (eventType == ESingleEvents.TeleportGapCloser)
            {
                // The controller can handle the teleport itself by returning true.
                if (!controller.HandleTeleportGapCloser())
                {
                    if (!usePreciseDestination.Value)
                    {
                        // trying to sample if on navmesh in some cases cause freeze the AI
                        // so we teleport it at the closest player position
                        NavMeshHit outHit;
                        RaycastHit rayHit;
                        Vector3 destination = transform.position;
                        int mask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                        Vector3 toWishedDistPos = Vector3.zero;
                        // insideUnitCircle may fall short of the rim, so the point lies at up to
                        // wishedDistance from the player, at the pawn's height.
                        Vector3 dir = Random.insideUnitCircle;
                        toWishedDistPos.x = dir.x;
                        toWishedDistPos.z = dir.y;
                        toWishedDistPos.y = 0f;
                        toWishedDistPos = toWishedDistPos * wishedDistance;
                        Vector3 mcPos = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
                        mcPos.y = transform.position.y;

                        toWishedDistPos = toWishedDistPos + mcPos;

                        // The counter holds the remaining retries. A retry happens when the point
                        // does not sample within 2 units, or when the margin is positive and a
                        // physics ray 0.5 units up, from the point pushed out by the margin to the
                        // player, is blocked.
                        int i = 10;
                        float targetMargin = controller.GetGapCloserTeleportSecurityMargin();
                        Vector3 offsetY = new Vector3(0f, 0.5f, 0f);
                        // look for a sample NOT too close to the edges of the navmesh (walls) where there is no path to the MC, or we will have to use our main move to go all the way to him
                        while ((!NavMesh.SamplePosition(toWishedDistPos, out outHit, 2f, mask) || (targetMargin > 0f && Helper.IsPathPhysicallyBlocked(outHit.position + dir * targetMargin + offsetY, mcPos + offsetY, out rayHit, null, null, false))) && i > 0)
                        {
                            dir = Random.insideUnitCircle;
                            toWishedDistPos.x = dir.x;
                            toWishedDistPos.z = dir.y;
                            toWishedDistPos.y = 0f;
                            toWishedDistPos = toWishedDistPos * wishedDistance;
                            toWishedDistPos = toWishedDistPos + mcPos;
                            i--;
                        }

                        if (i > 0)
                        {
                            destination = outHit.position;
                        }
                        else
                        {
                            // If no point is found, the pawn warps in place.
                            Debug.LogWarning("Could not find gap closer teleport destination for boss");
                        }

                        controller.Warp(destination);
                    }
                    else
                    {
                        // Here destination is the SharedVector3 field; the local of the same name
                        // exists only in the other branch.
                        controller.Warp(destination.Value);
                    }
                }
            }
            else
            {
                base.HandleOnAnimSingleEvent(p, eventType, additionalParam);
            }
        }
    }
}
