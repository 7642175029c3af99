/*
 * Runs a pawn through the moves of a named behavior pattern as a Behavior Designer action, and
 * applies teleports and other single events raised by animations. A subclass calls BeginPattern to
 * fetch the pattern from the controller's dictionary, then StartMove to play the move at
 * currentMoveIndex. Its OnUpdate polls CheckIfHasStarted until the pawn state reports that move,
 * then polls CheckForMoveEnd, which moves on through GoToNextMove until the last move yields
 * Success. OnMoveEnd, fired by GameEventManager, can also advance the index. OnEnd unlinks the
 * pattern from the controller and reports the outcome to the phase and the pattern.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class AExecuteBehaviorPattern : Action
{
    /// <summary>
    /// Kinds of event raised through GameEventManager.OnAnimSingleEvent. The base handler acts on
    /// TeleportNearMC, TeleportBack, TeleportFar, DestroyCyberBait, TeleportPrecise and
    /// TeleportCustom, and the gap closer subclass adds TeleportGapCloser; the handlers here do
    /// nothing with the other values.
    /// </summary>
    public enum ESingleEvents
    {
		TeleportNearMC,
        TeleportBack,
        TeleportFar,
        TeleportGapCloser,
        DestroyCyberBait,
		RaisePillar,
		TeleportPrecise,
		TeleportCustom,
		VFXSpecialWarning,
        SpawnMinionsSwarm,
        HandleMazeCovers,
        RandomMazeCovers,
        PlaceSynchronizedMinions,
        PlaySynchronizedPatternForMinions,
        SmoothKillScaleClones,
        RemoveProjectileTrails,
        TeleportMC,
        ChallengerBoostStart,
        MothershipDronesAttack,
        DestroyAllActiveProjectiles,
        LowerMazeInLineCover,
        StopLowerMazeInLineCover,
        MazeRaiseInnerPillars,
        MazeLowerInnerPillars,
        DestroyAllSpecialProjectiles,
        PlayFuryVFX,
        ScaleCloneInstantKill,
        ScaleCloneSpawnWithPattern,
        KillMazeDrones,
        AvengerTilesPattern
    }

    protected AIPawnController controller;
    
    protected string currentPatternName = string.Empty;
    protected string currentMoveName = string.Empty;
    private static string _currentPatternMoveName = string.Empty;
    /// <summary>
    /// Label built as "Pattern - Move" and rebuilt lazily: setting either static name raises the
    /// dirty flag, and the next read recomputes it. For example, pattern "Slam" with move "Jump"
    /// gives "Slam - Jump", an empty move gives "Slam", and an empty pattern gives an empty label
    /// whatever the move is.
    /// </summary>
    public static string currentPatternMoveName
    {
        get
        {
            if (_currentPatternMoveNameNeedsUpdate)
            {
                currentPatternMoveName = string.IsNullOrEmpty(_staticCurrentPatternName) ? string.Empty : _staticCurrentPatternName + (!string.IsNullOrEmpty(staticCurrentMoveName) ? " - " + staticCurrentMoveName : string.Empty);
                _currentPatternMoveNameNeedsUpdate = false;
            }
            return _currentPatternMoveName;
        }
        set
        {
            _currentPatternMoveName = value;
        }
    }
    /// <summary>
    /// Index passed to pattern.GetMove and IsLastMove. OnStart resets it to 0, and GoToNextMove and
    /// OnMoveEnd increment it.
    /// </summary>
    protected int currentMoveIndex;
    /// <summary>
    /// Set once the pawn state reports currentMoveName. StartMove clears it, so each new move must
    /// be seen running before any end check applies.
    /// </summary>
    protected bool hasStarted = false;
    /// <summary>
    /// Set by OnMoveEnd. It makes CheckForMoveEnd advance even while the state still reports the
    /// move.
    /// </summary>
    protected bool hasEnded = false;
    /// <summary>
    /// Subclasses return Failure from OnUpdate while this is false. It is cleared when
    /// PlaySpecialPattern rejects a move or when a move advance stops running.
    /// </summary>
    protected bool validPattern = false;
    /// <summary>
    /// Gates the base animation event handler. It is true from OnStart until OnEnd.
    /// </summary>
    protected bool hasFocus = false;
    /// <summary>
    /// Stays false until the first move is seen running. Until then, each StartMove also calls
    /// pattern.OnPlayed.
    /// </summary>
    private bool hasPatternEffectivelyStarted = false;
    /// <summary>
    /// True from OnStart to OnEnd, so move-end events that arrive outside a run are dropped.
    /// </summary>
    private bool listenToMoveEnd = false;
    private static string _staticCurrentPatternName = string.Empty;
    /// <summary>
    /// Written only for the main enemy. Its setter marks the shared label dirty.
    /// </summary>
    protected static string staticCurrentPatternName
    {
        get
        {
            return _staticCurrentPatternName;
        }
        set
        {
            _staticCurrentPatternName = value;
            _currentPatternMoveNameNeedsUpdate = true;
        }
    }
    private static string _staticCurrentMoveName = string.Empty;
    protected static string staticCurrentMoveName
    {
        get
        {
            return _staticCurrentMoveName;
        }
        set
        {
            _staticCurrentMoveName = value;
            _currentPatternMoveNameNeedsUpdate = true;
        }
    }
    protected AIBehaviorPattern pattern;
    /// <summary>
    /// Set by GoToNextMove on the last move, or by UnlinkCurrentPattern on an interrupted last
    /// move. OnEnd reports it.
    /// </summary>
    protected bool success;

    private static bool _currentPatternMoveNameNeedsUpdate = false;

    protected bool debugLog = false;

    /// <summary>
    /// The subscriptions live from awake until OnBehaviorComplete, not only during a run, which is
    /// why the handlers check hasFocus and listenToMoveEnd.
    /// </summary>
    public override void OnAwake()
    {
        if (controller == null)
        {
            controller = gameObject.GetComponent<AIPawnController>();
        }

        GameEventManager.OnAnimSingleEvent += HandleOnAnimSingleEvent;
        GameEventManager.OnMoveWillEnd += OnMoveEnd;
    }

    public override void OnBehaviorComplete()
    {
        GameEventManager.OnMoveWillEnd -= OnMoveEnd;
        GameEventManager.OnAnimSingleEvent -= HandleOnAnimSingleEvent;
    }

    /// <summary>
    /// Resets per-run state. The subclasses call this first, then BeginPattern and StartMove.
    /// </summary>
    public override void OnStart()
    {
        validPattern = false;
        hasFocus = true;
        currentMoveIndex = 0;
        success = false;
        hasPatternEffectivelyStarted = false;

        listenToMoveEnd = true;
    }

    //=================================================== Pattern handling

    protected void BeginPattern(string patternName, bool shouldSetup = false)
    {
        // An unknown name throws from the dictionary indexer. The exception is logged, and
        // execution goes on with whatever pattern already held.
        try
        {
            pattern = controller.behaviorPatternsDict[patternName];
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Error while looking for pattern " + patternName + " for pawn " + controller.gameObject.name + ": " + ex.ToString());
        }

        // Only the main enemy publishes to the statics, so the shared label follows a single pawn.
        if (controller.IsMainEnemy())
        {
            staticCurrentPatternName = patternName;
        }
        this.currentPatternName = patternName;
        controller.currentPlayedPattern = this.pattern;

        // The subclasses pass true when their name variable is not a shared one.
        if (shouldSetup)
        {
            pattern.SetupForPlay(controller);
        }
    }

    /// <summary>
    /// A null move for the index is skipped through GoToNextMove, which increments the index and
    /// calls back here. For example, if move 0 is null and move 1 exists, the call for move 0 ends
    /// up playing move 1; if the last move is null, the result is Success.
    /// </summary>
    virtual protected TaskStatus StartMove()
    {
        AIBehaviorPatternPossibilityMove move = pattern.GetMove(currentMoveIndex, controller);

        if (move == null)
        {
            return GoToNextMove();
        }

        if (!hasPatternEffectivelyStarted)
        {
            pattern.OnPlayed();
        }
        move.OnPlayed();

        // Grab moves hand off to TriggerGrab with their sequence id instead of PlayMove, so
        // currentMoveName and validPattern are left as they were.
        if (move.isGrab)
        {
            controller.currentGrabPattern = pattern;
            GameEventManager.TriggerGrab(move.grabSequenceId);
        }
        else
        {
            PlayMove(move);
        }

        // Clearing both flags makes OnUpdate wait for the new move to start again.
        hasStarted = false;
        hasEnded = false;

        return TaskStatus.Running;
    }

    /// <summary>
    /// Records the move on the controller, publishes its name, and asks the controller to play it
    /// by name. A false return marks the pattern invalid.
    /// </summary>
    virtual protected void PlayMove(AIBehaviorPatternPossibilityMove move)
    {
        controller.currentPlayedMove = move;
        if (controller.IsMainEnemy())
        {
            staticCurrentMoveName = move.moveName;
        }
        this.currentMoveName = move.moveName;
        validPattern = true;
        if (!controller.PlaySpecialPattern(currentMoveName))
        {
            validPattern = false;
        }
    }

    /// <summary>
    /// Always returns Running. The first time the move is seen while a phase exists, the phase is
    /// told that the pattern has effectively started.
    /// </summary>
    virtual protected TaskStatus CheckIfHasStarted()
    {
        if (controller.pawnStateController.currentState.IsDoingMove(currentMoveName))
        {
            hasStarted = true;

            if (!hasPatternEffectivelyStarted && controller.currentPhase != null)
            {
                hasPatternEffectivelyStarted = true;
                controller.currentPhase.OnPatternEffectiveStart(pattern);
            }
        }
        return TaskStatus.Running;
    }

    /// <summary>
    /// Advances once the state no longer reports the move, or once OnMoveEnd has already set
    /// hasEnded.
    /// </summary>
    virtual protected TaskStatus CheckForMoveEnd()
    {
        if (!controller.pawnStateController.currentState.IsDoingMove(currentMoveName, false) || hasEnded)
        {
            return GoToNextMove();
        }

        return TaskStatus.Running;
    }

    /// <summary>
    /// On the last move this marks success and unlinks before returning Success. A later OnEnd then
    /// finds currentPlayedPattern null, and its unlink does nothing.
    /// </summary>
    virtual protected TaskStatus GoToNextMove()
    {
        if (pattern.IsLastMove(currentMoveIndex, controller))
        {
            success = true;
            UnlinkCurrentPattern();

            return TaskStatus.Success;
        }
        else
        {
            currentMoveIndex++;

            return StartMove();
        }
    }

    //==================================================== Events handling

    protected virtual void HandleOnAnimSingleEvent(Pawn p, ESingleEvents eventType, object additionalParam)
    {
        // If that's us
        if (p == controller.aiPawn && hasFocus)
        {
			// Tries points 2 units from the player in a direction that starts at a random angle,
			// then steps 15 degrees around the circle until one samples onto the ground mesh
			// within 2 units. For example, a start of 100 degrees tries 100, 115, 130 and so on.
			// If no point is found, the pawn warps to its own position and a warning is logged.
			if (eventType == ESingleEvents.TeleportNearMC)
            {
                // trying to sample if on navmesh in some cases cause freeze the AI
                // so we teleport it at the closest player position
                NavMeshHit outHit; 
                Transform mainPlayerTr = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
                Vector3 destination = transform.position;
                int mask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                Vector3 p1 = Vector3.zero;
                Vector3 toPlayer = (transform.position - mainPlayerTr.position).normalized * 2f;
                float angleStep = 15f;
                float angle = 0f;
                float startAngle = Random.Range(0, 360);
                p1 = mainPlayerTr.position + Quaternion.AngleAxis(startAngle, Vector3.up) * toPlayer;

                while (!NavMesh.SamplePosition(p1, out outHit, 2f, mask) && angle < 360f)
                {
                    angle += angleStep;
                    p1 = mainPlayerTr.position + Quaternion.AngleAxis(startAngle + angle, Vector3.up) * toPlayer;
                }

                if (angle < 360f)
                { 
                    destination = outHit.position;
                }
                else
                {
                    Debug.LogWarning("Could not find near MC teleport destination for boss");
                }
                controller.Warp(destination);
            }
            else if (eventType == ESingleEvents.TeleportBack)
            {
                // trying to sample if on navmesh in some cases cause freeze the AI
                // so we teleport it at the closest player position
                NavMeshHit outHit;
                Transform mainPlayerTr = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
                Vector3 destination = transform.position;
                int mask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                Vector3 p1 = Vector3.zero;
                // Aims 2 units beyond the player, on the side away from the pawn, and makes a
                // single sample. On failure the pawn warps in place.
                p1 =  mainPlayerTr.position + (mainPlayerTr.position - transform.position).normalized * 2f;

                if (NavMesh.SamplePosition(p1, out outHit, 2f, mask))
                {
                    destination = outHit.position;
                }
                else
                {
                    Debug.LogWarning("Could not find back teleport destination for boss");
                }
                controller.Warp(destination);
            }
            else if (eventType == ESingleEvents.TeleportFar)
            {
                Transform mainPlayerTr = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform;
                NavMeshHit outHit;
                Vector3 destination = transform.position;
                int mask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                Vector3 p1 = Vector3.zero;
                // Up to 30 random horizontal points around the pawn, with a distance band that
                // shrinks on each try. The first try uses 15 to 20 units and the last uses about
                // 5.3 to 12.3. A point is accepted only if it samples within 5 units and passes
                // the 3-unit edge check measured against the player's direction.
                int maxTry = 30;
                int i = maxTry;
                do
                {
                    p1 = Random.insideUnitSphere;
                    p1.y = 0f;
                    p1 = p1.normalized * Random.Range(15f - (maxTry - i) * 10f / maxTry, 20f - (maxTry - i) * 8f / maxTry);
                    p1 = p1 + transform.position;
                    i--;

                    if (NavMesh.SamplePosition(p1, out outHit, 5f, mask) && Helper.IsPositionAwayFromEdges(outHit.position, outHit.position - mainPlayerTr.position, 3f, controller.CanFly()))
                    {
                        break;
                    }
                }
                while (i > 0);

                if (i > 0)
                {
                    destination = outHit.position;
                }
                else
                {
                    Debug.LogWarning("Could not find far teleport destination for boss");
                }
                controller.Warp(destination);
            }
            else if (eventType == ESingleEvents.DestroyCyberBait)
            {
                // This is an exact type match, so a subclass of NPCNemesisPawnController would not
                // match. The bait takes damage equal to its full hp.
                if (controller.GetType() == typeof(NPCNemesisPawnController))
                {
                    NPCNemesisPawnController c = (NPCNemesisPawnController)controller;
                    if (c.targetCyberBait != null)
                    {
                        Damageable damageable = c.targetCyberBait.GetComponent<Damageable>();
                        damageable.ApplyDamageDirect(damageable.hp, null);
                    }
                }
            }
			else if(eventType == ESingleEvents.TeleportPrecise || eventType == ESingleEvents.TeleportCustom)
            {
				// additionalParam must hold a boxed Vector3, or the cast throws.
				controller.Warp((Vector3)additionalParam);
			}
        }
    }

    /// <summary>
    /// Once the move has been seen started, this event advances right away, and StartMove resets
    /// hasStarted and hasEnded. On the last move it only sets hasEnded, which leaves
    /// CheckForMoveEnd to finish through GoToNextMove. If the new start does not return Running,
    /// the next OnUpdate returns Failure.
    /// </summary>
    virtual protected void OnMoveEnd(GameObject go)
    {
        if (listenToMoveEnd)
        {
            if (go == gameObject)
            {
                if (hasStarted)
                {
                    hasEnded = true;

                    if (!pattern.IsLastMove(currentMoveIndex, controller))
                    {
                        currentMoveIndex++;
                        TaskStatus status = StartMove();

                        if (status != TaskStatus.Running)
                        {
                            validPattern = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlinks first, since that may still set success. It then stops listening and reports to the
    /// phase and the pattern, so pattern must be non-null by this point.
    /// </summary>
    public override void OnEnd()
    {
        UnlinkCurrentPattern();
        hasStarted = false;
        hasEnded = false;
        hasFocus = false;
        listenToMoveEnd = false;

        if(controller.currentPhase != null)
        {
            controller.currentPhase.OnPatternEnd(pattern, success);
        }
       
        pattern.EndPattern(success, controller);
    }

    /// <summary>
    /// An interrupted last move counts as success when the state says interruption is a success.
    /// The null guard turns a second call into a no-op.
    /// </summary>
    private void UnlinkCurrentPattern()
    {
        if (controller.currentPlayedPattern != null)
        {
            if (controller.pawnStateController.currentState.IsDoingMove(currentMoveName, false) && controller.pawnStateController.currentState.IsInterruptedASuccess() && pattern.IsLastMove(currentMoveIndex, controller))
            {
                success = true;
            }

            if (controller.IsMainEnemy())
            {
                staticCurrentMoveName = string.Empty;
                staticCurrentPatternName = string.Empty;
            }
            this.currentMoveName = string.Empty;
            this.currentPatternName = string.Empty;
            controller.currentPlayedPattern = null;
            controller.StopSpecialPattern();

        }
	}

    /// <summary>
    /// Logs an error and returns empty. Neither AExecuteDefensePattern nor AExecuteGapCloserPattern
    /// overrides it.
    /// </summary>
    public virtual string GetSimpleSpecificPatternName()
    {
        Debug.LogError("GetSimpleSpecificPatternName should not be called on a subclass.");
        return string.Empty;
    }
}
