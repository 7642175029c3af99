/*
 * Drives the Nemesis laser attack of the hide-and-seek pattern. At first the body and head follow
 * the player's position as it was a moment earlier, with a delay that shrinks from 2 s to 1 s over
 * 5 s. If the player runs away out of sight for 0.5 s, the head follows the player's current
 * position for the rest of the state and the arena camera pulls back to distance 7. That following
 * pauses for 1 s after each dodge. Laser hits counted in OnHit can switch the controller to Mock.
 */
using UnityEngine;

public class HideAndSeekLaserKillNemesisPawnState : SpecialPatternPawnState
{
    /// <summary>
    /// Also used as the distance of the default head-look point in front of the pawn.
    /// </summary>
    protected const float initialFaceDelay = 2f;
    private const float finalFaceDelay = 1f;
    private const float faceDelayCorrectionDuration = 5f;

    ///<summary> Maximum angle of NPCNemesis face change.</summary>
    protected const float maxAngle = 70f;

    // Runaway
    ///<summary> Duration needed for the player fleeing detection.</summary>
    private const float fleeingPlayerNeededDuration = 0.5f;
    /// <summary> Typically corresponds to the negated 'hide' animation of the NPCNemesis AC.</summary>
    private const float maxFleeingLaserToPlayerDistance = 2f;

    /// <summary>After player did a dodge, waits this duration before continuing to shot.</summary>
    private const float afterDodgeSafetyDuration = 1f;

    /// <summary>
    /// Number of laser hits after which Mock is chosen if the player still has more than 40% of max
    /// hp.
    /// </summary>
    private const int hitsBeforeMockery = 5;
    ///<summary>How much percent it takes to MC's life before going directly to Mock state on the Nth hit.</summary>
    private const float maxPercentLifeBeforeKill = .4f;
    private const float maxShootDistance = 30f;
    /// <summary>
    /// If no laser hit lands within this many seconds of entry, the attack is ended.
    /// </summary>
    private const float maxAttackDurationWithoutHit = 5f;

    protected NPCNemesisPawnController nemesisPawnController;

    /// <summary> Some parameters' value depend on the length of this state.</summary>
    private float stateTimer;

    private bool isPlayerFleeing;
    /// <summary> Duration until player fleeing is notified.</summary>
    private float fleeingPlayerTimer;

    private ResidentEvilCamera reCamera;
    /// <summary>
    /// Distance read once in the constructor and restored on exit, since fleeing sets it to 7.
    /// </summary>
    private float reCameraDefaultDistance;

    /// <summary> Is the player doing a dodge?</summary>
    private bool isMCDodging;
    /// <summary>
    /// Time after which fleeing-mode tracking may resume following a dodge; OnEnter does not reset
    /// it.
    /// </summary>
    private float afterDodgeTimer;

    private int hitsCounter;

    public HideAndSeekLaserKillNemesisPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        nemesisPawnController = (NPCNemesisPawnController)pawn.pawnController;

        reCamera = (ResidentEvilCamera)UnitySingleton<CameraManager>.Instance.GetCamera(CameraManager.CameraType.ResidentEvil, GameState.Arena);
        reCameraDefaultDistance = reCamera.cameraDistanceFromFocus;
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        nemesisPawnController.EnableHeadLookController(true);
        stateTimer = Time.time;
        hitsCounter = 0;

        isPlayerFleeing = false;
        fleeingPlayerTimer = fleeingPlayerNeededDuration;

        isMCDodging = false;
    }

    public override void OnExit(PawnState nextState)
    {
        nemesisPawnController.EnableHeadLookController(false);
        reCamera.cameraDistanceFromFocus = reCameraDefaultDistance;
        
        base.OnExit(nextState);
    }

    public override bool ShouldOrientOnTravel()
    {
        return false;
    }
    
    public override void Update()
    {
        base.Update();
        // Skipped while paused, but only after base.Update has already run.
        if(TimeManager.timeScale == 0f)
        {
            return;
        }

        PlayerPawn playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        Vector3 fromNPCToPlayer = (playerPawn.transform.position - nemesisPawnController.transform.position).normalized;

        if (!isPlayerFleeing)
        {
            // Bring face down progressively
            float lerpVal = Mathf.Min(1f, (Time.time - stateTimer) / faceDelayCorrectionDuration);
            float faceDelay = initialFaceDelay - (initialFaceDelay - finalFaceDelay) * lerpVal;

            Vector3 MCPosition = pawn.aiPawn.aiPawnController.GetPPPositionAt(Time.time - faceDelay);
            float signedAngle = Helper.GetOrientedAngleDegrees(playerPawn.transform.position - nemesisPawnController.transform.position, MCPosition - nemesisPawnController.transform.position);

            // A delayed position more than 70° from the player's current direction is turned back
            // around Nemesis on the Y axis by the excess; a signed angle of 90 gives -20 and -85
            // gives 15.
            if (Mathf.Abs(signedAngle) > maxAngle)
            {
                float angle = signedAngle < 0 ? -(signedAngle + maxAngle) : -(signedAngle - maxAngle);
                MCPosition = nemesisPawnController.transform.position + Quaternion.AngleAxis(angle, Vector3.up) * (MCPosition - nemesisPawnController.transform.position);
            }

            Vector3 target = MCPosition - pawn.transform.position;
            if (target.sqrMagnitude > .1f)
            {
                // Turn speed grows by a fifth of its base value each second, so it doubles 5 s
                // after entry.
                Helper.ProgressiveRotate(pawn.transform, target, pawn.aiPawn.rotationSpeed * (1f + (Time.time - stateTimer)/5f), Time.deltaTime);
            }
            // The head target blends from 2 units in front of the pawn toward 1.5 units above the
            // delayed position, using the same lerpVal as the delay.
            nemesisPawnController.headLookController.target = Vector3.Lerp(pawn.transform.position + pawn.transform.forward * initialFaceDelay,
                                                     MCPosition + Vector3.up * 1.5f, lerpVal);

            // Player is running away
            if (Vector3.Dot(playerPawn.characterController.velocity, fromNPCToPlayer) > playerPawn.maxRunSpeed / 4f
                && !nemesisPawnController.CanIBeSeenByPlayer())
            {
                fleeingPlayerTimer -= Time.deltaTime;
                if(fleeingPlayerTimer <= 0f)
                {
                    isPlayerFleeing = true;
                    // Nothing clears isPlayerFleeing until the next OnEnter, so the camera stays
                    // at 7 until exit.
                    reCamera.cameraDistanceFromFocus = 7f;
                }
            }
            else
            {
                fleeingPlayerTimer = fleeingPlayerNeededDuration;
            }
        }
        else if (afterDodgeTimer <= Time.time)
        {
            Vector3 MCPosition = playerPawn.transform.position + new Vector3(0f, 1.5f, 0f);
            Vector3 facePosition = playerPawn.transform.position - fromNPCToPlayer * 2f;

            float dot = Vector3.Dot(playerPawn.characterController.velocity, fromNPCToPlayer);
            // When the player is not moving away, or moves slower than half max run speed, the
            // head target creeps toward head height. It moves about 0.75 × maxRunSpeed × deltaTime
            // units a frame, e.g. 0.12 units at speed 8 and deltaTime 0.02.
            if (dot <= 0f || playerPawn.characterController.velocity.sqrMagnitude < Helper.Square(playerPawn.maxRunSpeed / 2f))
            {
                float lerpVal = (3f * playerPawn.maxRunSpeed * Time.deltaTime) / (4f * (nemesisPawnController.headLookController.target - MCPosition).magnitude);
                nemesisPawnController.headLookController.target = Vector3.Lerp(nemesisPawnController.headLookController.target, MCPosition, lerpVal);
            }
            else
            {
                // When the player runs away fast, the head target moves toward a point 2 units
                // behind the player on the Nemesis side.
                nemesisPawnController.headLookController.target = Vector3.Lerp(nemesisPawnController.headLookController.target, facePosition, playerPawn.maxRunSpeed * Time.deltaTime);
            }

            nemesisPawnController.LookAt(nemesisPawnController.headLookController.target);

            // The end of a dodge starts a 1 s pause in this tracking; while the dodge lasts,
            // tracking continues.
            if (isMCDodging && !playerPawn.pawnStateController.currentState.IsDodging())
            {
                isMCDodging = false;
                afterDodgeTimer = Time.time + afterDodgeSafetyDuration;
            }

            else if (!isMCDodging && playerPawn.pawnStateController.currentState.IsDodging())
            {
                isMCDodging = true;
            }
        }

        // End conditions are checked every frame in both modes: the player is at exactly 0 hp,
        // farther than 30 units (squared distance above 900), or more than 5 s have passed without
        // a laser hit.
        if (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).damageable.hp == 0f
            || (playerPawn.transform.position - nemesisPawnController.transform.position).sqrMagnitude > Helper.Square(maxShootDistance)
            || (Time.time - stateTimer > maxAttackDurationWithoutHit && hitsCounter == 0))
        {
            pawn.pawnController.SetAnimTrigger(HashManager.Instance.TEndNemesisHideAndSeekLaser);
        }
    }

    public override void OnHit(HitResolution hitResolution)
    {
        PlayerPawn playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        if (hitResolution.targetPawnOwner == playerPawn && hitResolution.hitProperties.type == HitProperties.EHitType.Laser)
        {
            ++hitsCounter;
            // Mock is set when the player is at 0 hp, or on the fifth or later hit while above 40%
            // of max hp, e.g. 50 of 100 hp on the fifth hit gives 0.5 > 0.4.
            if(playerPawn.damageable.hp == 0f || (hitsCounter >= hitsBeforeMockery && playerPawn.damageable.hp / playerPawn.damageable.maxHP > maxPercentLifeBeforeKill))
            {
                // Mock is never set while Nemesis is in the Show state.
                if(nemesisPawnController.currentHideAndSeekState != NPCNemesisPawnController.ENemesisHideAndSeekState.Show)
                {
                    nemesisPawnController.currentHideAndSeekState = NPCNemesisPawnController.ENemesisHideAndSeekState.Mock;
                }
            }
        }
        base.OnHit(hitResolution);
    }
}
