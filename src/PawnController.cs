/*
 * Abstract base controller for a pawn. It gathers each frame's movement into
 * frameMovementToExecute and applies it once through the CharacterController in LateUpdate. Root
 * motion, direct translate calls and navmesh-sampled steps all add to that accumulator. LateUpdate
 * then adds the moving-platform delta, replaces vertical motion with gravity for non-enemy pawns,
 * keeps the move on the 2D combat plane when that mode is on, moves, and clears the accumulator.
 * Update derives velocity from the change in position and counts down hit-recover mode. The class
 * also holds weapon, charge and invincibility state, mirrors some of it to the animator, and
 * restores it all on game-reset events.
 */
using UnityEngine;
#pragma warning disable 618

public abstract class PawnController : MonoBehaviour
{
    public float maxAimAngleLeft;
    public float maxAimAngleRight;
    /// <summary>
    /// Backing field for currentActiveWeapon; its setter also pushes the value to the animator for
    /// non-enemy pawns.
    /// </summary>
    private WeaponType currentActiveWeapon_;

    /// <summary>
    /// Filled once in Awake by GetHitResolverArray; defaultHitResolver and SetSwordHitProperties
    /// both iterate it.
    /// </summary>
    [HideInInspector] public HitResolver[] hitResolverArray;
    /// <summary>
    /// Per-frame movement accumulator: every move source adds to it and LateUpdate consumes it,
    /// then resets it to zero.
    /// </summary>
    [HideInInspector] public Vector3 frameMovementToExecute = Vector3.zero;

    /// <summary>
    /// Seconds left in hit-recover mode, counted down by ProcessInvicible on each Update.
    /// </summary>
    private float hitRecoverModeTimer;

    public LayerMask checkPathLayerMask;
    public bool forceUseMovingPlatformNavigation;

    /// <summary>
    /// Set by CalculateMove and cleared at the end of LateUpdate, so it only reflects navmesh
    /// samples taken during the current frame.
    /// </summary>
    protected bool lastPositionIsValid = false;

    public bool showDebug = false;

    /// <summary>
    /// Fixed step used by ExecuteMove in path game states, so navmesh sampling does not depend on
    /// frame rate.
    /// </summary>
    private const float oneSixtieth = 1.0f / 60.0f;

    /// <summary>
    /// Time left over between frames for the fixed-step loop; with deltaTime 0.025 one 1/60 step
    /// runs and about 0.0083 carries to the next frame.
    /// </summary>
    private float timeBuffer = 0.0f;

    public enum WeaponType
    {
        None,
        Sword,
        Gun
    }

    /// <summary>
    /// Toggled by BeganInvicibleAction and EndedInvicibleAction; both IsInvincible and
    /// FeedbackInvincibility read it.
    /// </summary>
    private bool doingInvicibleAction = false;

    // Shooting / Gun related
    public float rateOfFire = 2;

    /// <summary>
    /// Caches the spawn transform for OnGameReset. Pawn must be on the same GameObject, because the
    /// pass-through properties below dereference it.
    /// </summary>
    public virtual void Awake()
    {
        initialPosition = transform.position;
        initialRotation = transform.rotation;
        pawn = GetComponent<Pawn>();
        hitResolverArray = GetHitResolverArray();
        platformController = GetComponent<PawnPlatformController>();
    }

    /// <summary>
    /// Chosen once here: in the Arena state the Unity NavMesh is sampled directly, unless
    /// forceUseMovingPlatformNavigation is set.
    /// </summary>
    public virtual void Start()
    {
        useMovingPlatformNavigation = pawn.gameStateOwner != GameState.Arena || forceUseMovingPlatformNavigation;
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Subscriptions to the static GameEventManager events are paired with removals in OnDisable,
    /// so a disabled controller receives no resets or cheat toggles.
    /// </summary>
    public virtual void OnEnable()
    {
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnToggleGodMode += OnToggleGodMode;
        GameEventManager.OnToggleMCPowerUp += OnToggleMCPowerUp;
    }

    public virtual void OnDisable()
    {
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnToggleGodMode -= OnToggleGodMode;
        GameEventManager.OnToggleMCPowerUp -= OnToggleMCPowerUp;
    }

    public Pawn pawn { get; set; }
    /// <summary>
    /// These forward to pawn's components; they throw if pawn is null.
    /// </summary>
    public CharacterController characterController { get { return pawn.characterController; } }
    public Animator animator { get { return pawn.animator; } }
    public PawnStateController pawnStateController { get { return pawn.pawnStateController; } }
    public ImpulseReceiver impulseReceiver { get { return pawn.impulseReceiver; } }
    public UnityEngine.NavMeshAgent navMeshAgent { get { return pawn.navMeshAgent; } }
    public Pawn currentEnemy { get; set; }

    public Vector3 initialPosition { get; set; }
    public Quaternion initialRotation { get; set; }
    public Vector3 previousPosition { get; set; }
    public Vector3 velocity { get; set; }
    public Vector3 lastFixedUpdatePosition { get; set; }

    /// <summary>
    /// Reads and writes state held on the GameManager singleton, so setting it here changes it for
    /// every pawn.
    /// </summary>
    public bool closeCombatModeOn
    {
        get
        {
            return UnitySingleton<GameManager>.Instance.closeCombatModeOn;
        }

        set
        {
            UnitySingleton<GameManager>.Instance.closeCombatModeOn = value;
        }
    }

    public bool combat2DModeOn
    {
        get
        {
            return UnitySingleton<GameManager>.Instance.combat2DOn;
        }

        set
        {
            UnitySingleton<GameManager>.Instance.combat2DOn = value;
        }
    }

    // Sword charge
    public float swordChargeTimer { get; set; }

    public Vector3 swordChargeDirection { get; set; }

    float _swordChargeRatio;

    public float swordChargeRatio
    {
        get
        {
            return _swordChargeRatio;
        }

        set
        {
            // The SwordCharge event fires only when the value actually changes; setting 0.5 twice
            // raises it once.
            if (pawn != null && _swordChargeRatio != value)
            {
                pawn.UpdateEvent(EventHash.MC.SwordCharge, value);
            }

            _swordChargeRatio = value;
        }
    }

    // Gun charge
    public float gunChargeTimer { get; set; }

    public Vector3 gunChargeDirection { get; set; }

    public WeaponType currentActiveWeapon
    {
        get
        {
            return currentActiveWeapon_;
        }

        set
        {
            currentActiveWeapon_ = value;
            if (!pawn.IsEnemy())
            {
                // The enum is sent as an int: None 0, Sword 1, Gun 2.
                SetAnimParameter(UnitySingleton<HashManager>.Instance.CurrentActiveWeapon, (int)currentActiveWeapon_);
            }
        }
    }

    /// <summary>
    /// Returns the first enabled resolver in the array, or null if none is enabled.
    /// OnGameSequenceHit checks it for null before use.
    /// </summary>
    public HitResolver defaultHitResolver
    {
        get
        {
            for (int i = 0; i < hitResolverArray.Length; i++)
            {
                if (hitResolverArray[i].enabled)
                {
                    return hitResolverArray[i];
                }
            }

            return null;
        }
    }

    public PawnPlatformController platformController { get; set; }

    /// <summary>
    /// Seconds between continuous shots: rateOfFire 2 gives 0.5; a rateOfFire of 0 gives infinity
    /// through float division.
    /// </summary>
    public float shootContiniousIntervalTime { get { return 1.0f / rateOfFire; } }

    public bool hitRecoverMode { get; set; }

    //Time recorded when the pawn is (still) in ground state. When not on ground, value is (-1f)
    private float groundStateLastStartDate = -1.0f;
    /// <summary>
    /// Seconds since EnterInGroundState was last called while the current state counts as on
    /// ground, idle or not; otherwise -1. Entering at 10.0 and reading at 12.5 returns 2.5.
    /// </summary>
    public float onGroundFor
    {
        get
        {
            if (pawnStateController.currentState.IsOnGround(successOnlyIfIdle: false))
            {
                return Time.time - groundStateLastStartDate;
            }

            return -1f;
        }
    }

    /// <summary>
    /// Decided in Start and read by CalculateMove to pick the sampling method.
    /// </summary>
    public bool useMovingPlatformNavigation { get; private set; }

    public virtual bool IsWeakened() { return false; }

    #region Game Events

    /// <summary>
    /// Charge ratio and weapon are set through their properties, so the SwordCharge event and the
    /// animator weapon parameter also update. Setting the timer to -1 ends any temporary
    /// invincibility.
    /// </summary>
    public virtual void OnGameReset()
    {
        previousPosition = initialPosition;
        lastFixedUpdatePosition = initialPosition;
        velocity = Vector3.zero;
        swordChargeTimer = 0.0f;
        swordChargeDirection = Vector3.zero;
        swordChargeRatio = 0.0f;
        gunChargeTimer = 0.0f;
        gunChargeDirection = Vector3.zero;
        currentActiveWeapon = GetDefaultWeapon();
        frameMovementToExecute = Vector3.zero;
        temporaryInvicibilityTimer = -1.0f;
        hitRecoverMode = false;
        transform.position = initialPosition;
        transform.rotation = initialRotation;
        if (platformController != null)
        {
            platformController.activePlatform = null;
        }

        pawn.SetVisible(true);
    }

    /// <summary>
    /// The base version only broadcasts the damage; subclasses extend it.
    /// </summary>
    public virtual void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        GameEventManager.PawnTakeDamage(this.pawn, damage);
    }

    #endregion

    #region Animations

    /// <summary>
    /// The animator test uses Unity's object truthiness, so a missing or destroyed animator makes
    /// these setters do nothing.
    /// </summary>
    public void SetAnimParameter(int hashId, float floatValue)
    {
        if (animator)
            animator.SetFloat(hashId, floatValue);
    }

    public void SetAnimParameter(int hashId, int intValue)
    {
        if (animator)
            animator.SetInteger(hashId, intValue);
    }

    public void SetAnimParameter(int hashId, bool boolValue)
    {
        if (animator)
            animator.SetBool(hashId, boolValue);
    }

    /// <summary>
    /// True when hashId matches the last trigger recorded on the state controller by
    /// SetAnimTrigger.
    /// </summary>
    public bool IsAnimTriggerAlreadySet(int hashId)
    {
        bool alreadySet = false;

        if (hashId == pawnStateController.triggeredTriggerHash)
        {
            alreadySet = true;
        }

        return alreadySet;
    }

    /// <summary>
    /// The same trigger sent twice in a row is dropped until triggeredTriggerHash changes. The
    /// current state is marked nextStateTriggered and notified before the hash is recorded.
    /// </summary>
    public virtual void SetAnimTrigger(int hashId)
    {
        if (animator)
        {
            if (IsAnimTriggerAlreadySet(hashId))
            {
                return;
            }

            animator.SetTrigger(hashId);
            if (pawn.pawnStateController.currentState)
            {
                pawn.pawnStateController.currentState.nextStateTriggered = true;
                pawn.pawnStateController.currentState.OnSetAnimTrigger(hashId);
            }

            pawnStateController.triggeredTriggerHash = hashId;
        }
    }

    public void ResetAnimTrigger(int hashId)
    {
        // Resetting is skipped until the animator is initialized.
        if (animator && animator.isInitialized)
            animator.ResetTrigger(hashId);
    }

    #endregion

    #region Motion

    /// <summary>
    /// Velocity is the transform change since the last Update divided by deltaTime; moving 0.1
    /// units in 0.02 s gives 5 units/s. On a zero deltaTime both velocity and previousPosition are
    /// left as they were.
    /// </summary>
    public virtual void Update()
    {
        ProcessShowDebug();
        ProcessInvicible();

        if (Time.deltaTime > 0.0f)
        {
            Vector3 newPosition = transform.position;
            velocity = (newPosition - previousPosition) / Time.deltaTime;
            previousPosition = newPosition;
        }
    }

    public virtual void LateUpdate()
    {
        // if Time.timeScale = 0, deltaTime also = 0 ! 
        // and that makes us divide by zero while setting velocity! careful
        if (TimeManager.timeScale == 0) // Pause
            return;

        if (platformController != null)
        {
            // The platform displacement is added before the move so it goes through the same
            // collision-resolved Move call.
            frameMovementToExecute += platformController.GetCurrentPlatformMoveModifier();
        }

        Vector3 translateVector = GetEffectiveTranslateVector(frameMovementToExecute);

        // When ignoring root motion pawn's vertical orientation, the pawn would float, so we should apply back gravity.
        if (pawn.pawnStateController.currentState != null && !pawn.pawnStateController.currentState.IsDodging() && !pawn.IsEnemy())
        {
            float gravity = Physics.gravity.y;
            // Y is replaced, not added to, so any vertical root-motion or navmesh offset is
            // discarded; at 60 fps this is about -9.81 × 0.0167 ≈ -0.16 per frame.
            translateVector.y = gravity * Time.deltaTime;
        }

        // Pre-move position, used to snap back onto the 2D plane if the move leaves it.
        var savedPosition = transform.position;

        if (combat2DModeOn)
        {
            translateVector =
                Helper.GetCombat2dConstrainedDirection(UnitySingleton<GameManager>.Instance.combat2dReference,
                    translateVector);
        }

        characterController.Move(translateVector);

        // Ensure that character is still at the right position, so the player can always control character's depth
        if (combat2DModeOn && Helper.IsPositionCombat2dConstrained(UnitySingleton<GameManager>.Instance.combat2dReference, transform.position) == false)
        {
            transform.position =
                Helper.GetCombat2dConstrainedPosition(UnitySingleton<GameManager>.Instance.combat2dReference,
                    savedPosition);
        }

        if (platformController != null)
        {
            // Runs after the move so the stored platform-relative point matches the post-move
            // position; next frame's GetCurrentPlatformMoveModifier measures how far the platform
            // carried that point.
            platformController.ResetCurrentPlatformData();
        }

        frameMovementToExecute = Vector3.zero;
        lastPositionIsValid = false;
    }

    private void FixedUpdate()
    {
        // Records the position at each physics step; OnGameReset also sets it to the spawn
        // position.
        lastFixedUpdatePosition = transform.position;
    }

    /// <summary>
    /// Hook for subclasses to alter the accumulated move before it is applied; the base returns it
    /// unchanged.
    /// </summary>
    public virtual Vector3 GetEffectiveTranslateVector(Vector3 translateVector)
    {
        return translateVector;
    }

    public virtual void Die()
    {
        pawn.Die();
    }

    // Move pawn in the specified direction with the specified speed.
    public virtual void ExecuteMove(Vector3 moveDirection, float speed)
    {
        // In path states, whole 1/60 s steps are run from the buffered time: deltaTime 1/30 gives
        // two steps, and 0.01 gives none that frame. Otherwise one step of deltaTime runs. The
        // transform does not move until LateUpdate, so every step in one frame samples from the
        // same start point.
        Vector3 moveVector = moveDirection * speed;

        if (GameManager.IsGameStatePath(pawn.gameStateOwner))
        {
            timeBuffer += Time.deltaTime;

            while (timeBuffer >= oneSixtieth)
            {
                timeBuffer -= oneSixtieth;
                CalculateMove(moveVector, oneSixtieth);
            }
        }
        else
        {
            CalculateMove(moveVector, Time.deltaTime);
        }

        // Animation ratios are skipped only when a navmesh agent is following a path at a speed of
        // 0.1 or less.
        if ((navMeshAgent == null) || (navMeshAgent.hasPath == false) || (speed > 0.1f))
        {
            UpdateWalkRunAndAimRatios(moveDirection, speed);
        }
    }

    /// <summary>
    /// Samples the navmesh within 1 unit of the target point and queues the offset from the current
    /// position to the sampled point, so the move is snapped onto the mesh. A failed sample queues
    /// nothing. The non-platform branch needs pawn.navMeshAgent for its area mask.
    /// </summary>
    private void CalculateMove(Vector3 moveVector, float time)
    {
        Vector3 newPosition = transform.position + moveVector * time;
        NavMeshHit hit;
        if (!useMovingPlatformNavigation)
        {
            lastPositionIsValid = UnityEngine.NavMesh.SamplePosition(newPosition, out hit, 1.0f, pawn.navMeshAgent.areaMask);
        }
        else
        {
            lastPositionIsValid = MovingPlatformManager.SamplePosition(newPosition, out hit, pawn, 1.0f);
        }

        if (lastPositionIsValid)
        {
            Vector3 movePlatformModifier = hit.position - transform.position;
            frameMovementToExecute += movePlatformModifier;
        }
    }

    /// <summary>
    /// Root motion goes into the same accumulator; subclasses can override this to filter it
    /// separately.
    /// </summary>
    public virtual void ExecuteRootMotionMove(Vector3 translateVector)
    {
        ExecuteMove(translateVector);
    }

    public virtual void ExecuteMove(Vector3 translateVector)
    {
        frameMovementToExecute += translateVector;
    }

    public virtual void ResetNavMeshDestination()
    {
        if (navMeshAgent != null)
        {
            // Called with speed 0 before stopping, so every speed and ratio parameter is driven to
            // zero.
            UpdateWalkRunAndAimRatios(navMeshAgent.velocity, 0.0f);
            navMeshAgent.Stop();
            navMeshAgent.ResetPath();
            navMeshAgent.velocity = Vector3.zero;
        }
        else
        {
            Debug.LogError("Pawn asked to ResetNavMeshDestination, but no NavMeshAgent set.");
        }
    }

    /// <summary>
    /// Example: moving straight forward at speed 3 with maxRunSpeed 6 and maxAimWalkSpeed 3 gives
    /// RunSpeedRatio 0.5, aim Z 1 and aim X 0. Moving backward makes dotRunFront -1, so the ratios
    /// go negative. With a zero direction, or when CanRatiosBeNegative is false, the X/Z values
    /// stay 0 and the run and walk ratios stay positive. Enemies only receive PPawnSpeedX/Z.
    /// </summary>
    public virtual void UpdateWalkRunAndAimRatios(Vector3 moveDirection, float speed)
    {
        float dotRunFront = 1;
        float aimWalkSpeedRatioX = 0;
        float aimWalkSpeedRatioZ = 0;
        float pawnSpeedX = 0;
        float pawnSpeedZ = 0;

        if (moveDirection != Vector3.zero && CanRatiosBeNegative())
        {
            Vector3 moveVector = moveDirection.normalized * speed;
            float dotFront = Vector3.Dot(moveVector, transform.forward);
            dotRunFront = dotFront > 0 ? 1 : -1;
            pawnSpeedZ = dotFront;
            aimWalkSpeedRatioZ = dotFront / pawn.maxAimWalkSpeed;

            float dotRight = Vector3.Dot(moveVector, transform.right);
            pawnSpeedX = dotRight;
            aimWalkSpeedRatioX = dotRight / pawn.maxAimWalkSpeed;
        }

        if (!pawn.IsEnemy())
        {
            float runSpeedRatio = dotRunFront * speed / pawn.maxRunSpeed;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.RunSpeedRatio, runSpeedRatio);

            float walkSpeedRatio = dotRunFront * speed / pawn.maxWalkSpeed;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.WalkSpeedRatio, walkSpeedRatio);

            float walkSpeed = dotRunFront * speed / pawn.maxAimWalkSpeed;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.AimWalkSpeedRatio, walkSpeed);

            SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimWalkSpeedRatioX, aimWalkSpeedRatioX);
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimWalkSpeedRatioZ, aimWalkSpeedRatioZ);
        }

        SetAnimParameter(UnitySingleton<HashManager>.Instance.PPawnSpeedX, pawnSpeedX);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PPawnSpeedZ, pawnSpeedZ);
    }

    // If CanRatiosBeNegative return true,
    // pawnAimWalkSpeedRatioX|Z can be negative, so that the animation
    // can play backwards.
    // The proper value to return depends on the situation.
    public virtual bool CanRatiosBeNegative()
    {
        return true;
    }

    #endregion

    #region Orientation

    // Rotate pawn in the specified direction relative to the pawn local frame.
    public virtual void OrientTowards(Vector3 direction)
    {
        // A zero direction is ignored, which leaves the current facing.
        if (direction != Vector3.zero)
        {
            LookAt(pawn.transform.position + direction);
        }
    }

    // Rotate pawn in the direction of the given world position, omitting up / down.
    public void LookAt(Vector3 worldPosition)
    {
        // Copying the pawn's own y keeps the rotation to yaw only, so the pawn stays upright.
        Vector3 targetPosition = new Vector3(worldPosition.x, pawn.transform.position.y, worldPosition.z);
        pawn.transform.LookAt(targetPosition);
    }

    #endregion

    #region Attacking
    /// <summary>
    /// Every resolver receives the same HitProperties instance.
    /// </summary>
    public virtual void SetSwordHitProperties(HitProperties newHitProperties)
    {
        for (int i = 0; i < hitResolverArray.Length; i++)
        {
            hitResolverArray[i].hitProperties = newHitProperties;
        }
    }

    public virtual bool IsLaserEnabled()
    {
        return false;
    }

    protected virtual float GetMaxAimTurnSpeed()
    {
        return 99999.0f;
    }

    public virtual void PrepareSlash(Vector3 worldSlashInputDirection, GameObject target)
    {

    }

    public virtual void OnSlashStart()
    {

    }

    public virtual void ShootContinuousStart()
    {

    }

    public virtual void ShootContinuousEnd()
    {

    }

    #endregion

    #region Collision
    /// <summary>
    /// A capsule cast from the current position along the straight line to the destination, with
    /// 0.1 added to the radius. It returns false and fills hit if anything on checkPathLayerMask
    /// blocks the way.
    /// </summary>
    public bool CheckPath(Vector3 destination, out RaycastHit hit)
    {
        bool result = true;

        Vector3 topPoint, bottomPoint;
        float radius;
        GetPawnCapsule(transform.position, out topPoint, out bottomPoint, out radius);
        radius += 0.1f;

        float length = (destination - transform.position).magnitude;

        // Casts toward the destination, over the distance to the destination.
        if (Physics.CapsuleCast(topPoint, bottomPoint, radius, (destination - transform.position).normalized, out hit, length, checkPathLayerMask))
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// True when a capsule at position overlaps no collider on the NPC or Player layers.
    /// </summary>
    public bool CheckValidPawnPosition(Vector3 position)
    {
        Vector3 topPoint, bottomPoint;
        float radius;
        GetPawnCapsule(position, out topPoint, out bottomPoint, out radius);

        var isOverlappingOtherPawn = Physics.CheckCapsule(topPoint, bottomPoint, radius, LayerMask.GetMask(NORRELIAStrings.layerNPC, NORRELIAStrings.layerPlayer));

        return !isOverlappingOtherPawn;
    }

    /// <summary>
    /// The endpoints are the centers of the capsule's end spheres: with height 2 and radius 0.5
    /// they sit 0.5 and 1.5 above position.
    /// </summary>
    public void GetPawnCapsule(Vector3 position, out Vector3 bottomPoint, out Vector3 upperPoint, out float radius, bool useVerticalOffset = false)
    {
        Vector3 verticalOffset = Vector3.zero;
        if (!useVerticalOffset)
        {
            verticalOffset = new Vector3(0, 0, 0);
        }

        bottomPoint = position + verticalOffset + Vector3.up * characterController.radius;
        upperPoint = position + verticalOffset + Vector3.up * (characterController.height - characterController.radius);
        radius = characterController.radius;
    }

    #endregion

    #region Slash
    public virtual int GetCurrentSlashOrdinalCount()
    {
        return 0;
    }

    public virtual int GetSwordImpulseForSlash(int ordinal)
    {
        return 0;
    }

    public virtual SoundEvent GetSlashSoundEventForSlash(int ordinal)
    {
        return SoundEvent.Slash;
    }

    public virtual void OnSlashAttackExit()
    {

    }
    #endregion

    public virtual void CheckBufferedInput()
    {

    }

    public virtual bool IsMainEnemy()
    {
        return false;
    }

    public virtual bool CanBeHit(HitResolution hitResolution)
    {
        return pawnStateController.currentState.CanBeHit(hitResolution);
    }

    public virtual bool CanBeAutoAimed()
    {
        return true;
    }

    public virtual bool ShouldHitDeactivateSwordColliders(HitResolution hitResolution)
    {
        // True only if the hit is accepted by the state, the pawn is not invincible, and the state
        // is not unstoppable.
        return CanBeHit(hitResolution) && !IsInvincible() && !pawnStateController.currentState.IsUnstoppable();
    }

    public virtual bool IsInvincible()
    {
        // Four sources count: the state's flag, an ongoing invincible action, an unexpired
        // temporary timer, and a current enemy whose hp is 0 or less.
        return pawnStateController.currentState.IsInvicible() || doingInvicibleAction || temporaryInvicibilityTimer > Time.time || (currentEnemy != null && currentEnemy.damageable.hp <= 0);
    }

    public virtual bool FeedbackInvincibility()
    {
        // Leaves out the cheat timer and the defeated-enemy case; PawnHitFXController uses this to
        // decide the highlight.
        return pawnStateController.currentState.IsInvicible() || doingInvicibleAction;
    }

    public virtual bool CheatingInvincibility()
    {
        return temporaryInvicibilityTimer > Time.time;
    }

    public void BeganInvicibleAction()
    {
        doingInvicibleAction = true;
    }

    public void EndedInvicibleAction()
    {
        doingInvicibleAction = false;
    }

    /// <summary>
    /// Absolute Time.time expiry; -1 means none.
    /// </summary>
    private float temporaryInvicibilityTimer = -1;

    //After this duration set, invicible for this pawn is Enabled until duration is exceeded
    //Use feedbackInvincibility to process invicible feedback
    public void SetTemporaryInvicibility(float duration)
    {
        // Durations of zero or less are ignored. Max keeps the later expiry: at time 10 with an
        // expiry of 14, a duration of 2 leaves it at 14.
        if (duration > 0)
        {
            temporaryInvicibilityTimer = Mathf.Max(Time.time + duration, temporaryInvicibilityTimer);
        }
    }

    public virtual void TeleportLastValidPosition()
    {

    }

    public virtual void OnGameSequenceHit(HitProperties hitProperties)
    {
        // The resolver's hitProperties are overwritten and stay overwritten after processing the
        // current enemy; nothing happens if any of the three is null.
        HitResolver resolver = defaultHitResolver;
        if (hitProperties != null && currentEnemy != null && resolver != null)
        {
            resolver.hitProperties = hitProperties;
            resolver.ProcessGameObject(currentEnemy.gameObject);
        }
    }

    public virtual void ProcessShowDebug()
    {
    }
    public virtual void CheckForHitRecoverMode()
    {

    }

    /// <summary>
    /// The countdown only runs while the timer is above 0, so a duration of 0 or less leaves
    /// hitRecoverMode on until it is cleared some other way.
    /// </summary>
    public void SetHitRecoverMode(float duration)
    {
        hitRecoverMode = true;
        hitRecoverModeTimer = duration;
    }

    //State Event Called by pawn state such as StateOnGround.
    public void EnterInGroundState()
    {
        groundStateLastStartDate = Time.time;
    }

    /// <summary>
    /// Ends hit-recover mode once the countdown reaches zero and pins the timer at 0.
    /// </summary>
    private void ProcessInvicible()
    {
        if (hitRecoverModeTimer > 0)
        {
            hitRecoverModeTimer -= Time.deltaTime;

            if (hitRecoverModeTimer <= 0.0f)
            {
                hitRecoverMode = false;
                hitRecoverModeTimer = 0.0f;
            }
        }
    }

    public virtual EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        return (pawnStateController.currentState.ProcessDamageResolution(ref hitResolution));
    }

    #region CHEATS
    /// <summary>
    /// Cheat toggles only affect player pawns.
    /// </summary>
    void OnToggleGodMode()
    {
        if (pawn.IsPlayer())
        {
            pawn.godMode = !pawn.godMode;
        }
    }

    public void OnToggleMCIgnoreHitsMode()
    {
        if (pawn.IsPlayer())
        {
            pawn.ignoreHitsMode = !pawn.ignoreHitsMode;
        }
    }

    void OnToggleMCPowerUp()
    {
        if (pawn.IsPlayer())
        {
            // Flips between 1 and 2; any other current value becomes 1.
            pawn.damageModifier = pawn.damageModifier == 1.0f ? 2.0f : 1.0f;
        }
    }
    #endregion

    public virtual ScriptableHitProperties GetEffectiveScriptableHitProperties(ScriptableHitProperties shp, int chargeLevel = 0)
    {
        return null;
    }

    public void SetTransformFromIGS(Vector3 position, Quaternion rotation)
    {
        NavMeshHit myNavHit;
        // Snaps the position to the default-ground navmesh within 20 units, then onto the 2D plane
        // if that mode is on. If sampling fails the position is left unchanged, but the rotation
        // is still applied.
        int defaultGround = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();

        if (NavMesh.SamplePosition(position, out myNavHit, 20.0f, defaultGround))
        {
            transform.position = myNavHit.position;
            if (UnitySingleton<GameManager>.Instance.combat2DOn)
            {
                transform.position =
                    Helper.GetCombat2dConstrainedPosition(UnitySingleton<GameManager>.Instance.combat2dReference,
                        transform.position);
            }
        }
        else
        {
            Debug.LogWarning("SetTransformFromIGS NavMesh.SamplePosition can't find valid point for " + position + " for " + gameObject);
        }

        transform.rotation = rotation;
    }

    /// <summary>
    /// Used by OnGameReset to choose the starting weapon.
    /// </summary>
    protected virtual WeaponType GetDefaultWeapon()
    {
        return WeaponType.None;
    }

    /// <summary>
    /// Called once from Awake.
    /// </summary>
    protected virtual HitResolver[] GetHitResolverArray()
    {
        return GetComponentsInChildren<HitResolver>();
    }
}
