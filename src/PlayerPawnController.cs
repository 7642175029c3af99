/*
 * Drives the player pawn each frame. It reads move, aim, sword, gun, dodge and boost input through
 * the input manager and turns stick axes into world directions using a hidden reference object
 * that follows the camera. Those directions become animator triggers, parameters and movement on
 * the base PawnController. Actions are gated by queries on the current pawn state and by triggers
 * still pending, so most handlers only fire a trigger, and later callbacks such as OnSlashStart,
 * DodgeEnd or ShootContinuousStart act on the stored target, direction or destination. A dodge
 * stores a destination that ProcessDodge moves toward over several frames, either in a straight
 * line or on an arc around the current enemy in close combat mode. Start must create
 * cameraReferenceInfo before ResetVariables runs, and global game events subscribed in Awake and
 * OnEnable feed hits, platform changes, sequences and fury mode back into the same fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPawnController : PawnController
{
    /// <summary>
    /// Chosen by OnCameraWillChange from the type of the next camera. Normal enables the mouse
    /// reticle; ResidentEvil switches to tank controls, where the vertical axis moves along the
    /// facing and the horizontal axis turns; only ResidentEvil can strafe, and only while the gun
    /// is charging, shooting continuously or has just stopped.
    /// </summary>
    public enum ControlType 
    { 
        Normal, 
        ThirdPerson,
        ResidentEvil
    }

    /// <summary>
    /// Result of GetRelativeDirection: where an input direction points compared with a reference
    /// vector, usually the vector from the pawn to the enemy. In 2D combat only Front and Back are
    /// produced.
    /// </summary>
    public enum DirectionPath
    {
        Front,
        Back,
        Left,
        Right,
    }

    #region Subclasses
    /// <summary>
    /// Kind of action kept in bufferedInput; a sword release that arrives too early is stored as
    /// Sword.
    /// </summary>
    private enum InputType
    {
        Sword,
        Dodge,
        Gun,
    }
    /// <summary>
    /// One input captured while the state could not act on it yet. OnSwordWasReleased fills it when
    /// the state can only buffer a sword release; CheckBufferedInput replays it if it is younger
    /// than actionInputTimePostBuffer, then sets inputTime to 0 so the same entry expires.
    /// </summary>
    private struct BufferedInput 
    {
        public InputType inputType;
        public float inputTime;
        public Vector3 direction;
    }

    /// <summary>
    /// Parameters of an arc dodge around the enemy, filled by Dodge: pivot is the enemy position at
    /// dodge time, radius the flat distance to it, sign the turn side from GetDodgeCircularSign,
    /// and distanceToMove the arc length to travel. ProcessDodge turns them into a destination on
    /// the first dodging frame and sets destinationCalculated so it is computed once.
    /// </summary>
    public struct DodgeCircularInfo
    {
        public bool destinationCalculated;
        public float distanceToMove;
        public Vector3 pivot;
        public float radius;
        public float sign;
    }
    #endregion

    #region Attributes
    private PlayerPawnController.BufferedInput bufferedInput;

    private int slashOrdinalCount_;
    public PlayerPawn playerPawn { get; set; }
    public GameObject slashTarget { get; set; }
    public Vector3 slashDirection { get; set; }
    /// <summary>
    /// Position of the current slash in the combo, starting at 1. The setter copies each write into
    /// the PSlashOrdinal animator float, so the animator sees every change, including the reset to
    /// 1 in ResetVariables.
    /// </summary>
    public int slashOrdinalCount
    {
        get
        {
            return slashOrdinalCount_;
        }

        set
        {
            slashOrdinalCount_ = value;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PSlashOrdinal, (float)slashOrdinalCount_);
        }
    }
    public bool shootContinuousOn { get; set; }
    public float shootContinuousTimeLastBullet { get; set; }
    /// <summary>
    /// Time continuous shooting last ended. ShouldStrafeMove keeps ResidentEvil strafing for
    /// residentEvilStrafeAfterShootBuffer after it; Update sets it to 0 when the move stick is idle
    /// and continuous shooting is off, which ends that extra strafe window.
    /// </summary>
    private float shootContinuousEndTimeStamp { get; set; }
    private float closeCombatValidationTimer { get; set; }
    private bool closeCombatOnTheEdge { get; set; }
    public Transform gunLocator { get; set; }
    private Vector3 _dodgeDestination;
    private DodgeCircularInfo dodgeCircularInfo;
    /// <summary>
    /// Setting a destination also post-processes it. In close combat mode it is replaced by the
    /// result of MovingPlatformManager's nearest-point search, the circular variant with the stored
    /// pivot, radius and sign for arc dodges. _dodgeFrameCheck is then set when the character
    /// capsule, moved to that destination, overlaps the dodgeable layer; ProcessDodge only tests
    /// each frame step when this flag is on.
    /// </summary>
    public Vector3 dodgeDestination
    {
        get
        {
            return _dodgeDestination;
        }
        set
        {
            _dodgeDestination = value;
            if (closeCombatModeOn)
            {
                if (isDodgeCircular)
                {
                    _dodgeDestination = MovingPlatformManager.FindNearestCircularPointFromEnd(transform.position, _dodgeDestination, dodgeCircularInfo.pivot, dodgeCircularInfo.radius, dodgeCircularInfo.sign, pawn, true, debugDodge);
                }
                else
                {
                    _dodgeDestination = MovingPlatformManager.FindNearestPointFromEnd(transform.position, _dodgeDestination, pawn, false, GameManager.Instance.combat2DOn, closeCombatModeOn, debugDodge);
                }
            }

            _dodgeFrameCheck = !NextDodgeMoveValid(_dodgeDestination - transform.position);
        }
    }
    /// <summary>
    /// Seconds the dodge button has been held. GetCurrentEffectiveDodgeTimer clamps it into the
    /// charge window of the current mode, and the result sets both the charge ratio and the dodge
    /// distance.
    /// </summary>
    public float dodgeTimer { get; set; }
    private bool isDodgeCircular { get; set; }
    /// <summary>
    /// Fallback dodge direction outside close combat when the stick is idle at release. It holds
    /// the last move direction that passed the action threshold, or the aim direction computed in
    /// AimGun, whichever was written last.
    /// </summary>
    private Vector3 arenaDodgeDirection { get; set; }
    private float lastSlashTimeStamp { get; set; }
    /// <summary>
    /// Grows by deltaTime each active Update and is set to 0 in DodgeEnd; CanDodge requires it to
    /// exceed dodgeCooldownTimer.
    /// </summary>
    private float timeSinceLastDodge { get; set; }
    /// <summary>
    /// Time the last backward close combat dodge ended; Dodge sets it back to 0 when the new dodge
    /// is not a backward one.
    /// </summary>
    private float lastCloseCombatDodgeBackTime { get; set; }
    private bool isLastCloseCombatDodgeBack { get; set; }
    private bool _dodgeFrameCheck;
    /// <summary>
    /// Position at the start of a straight dodge, then the expected position after each frame step
    /// of ProcessDodge; only the debug drawing reads it.
    /// </summary>
    private Vector3 _lastDodgePosition;
    private bool debugDodge;

    private bool dodgeStateOn_;
    /// <summary>
    /// Edge-triggered: only a real change of value calls OnDodgingEnter or OnDodgingExit, so
    /// writing the same value twice does not switch collision or the dodge VFX twice.
    /// SetAnimTrigger turns it on when a dodge trigger fires, and this class turns it off when a
    /// pending dodge is cancelled or an effective hit is received.
    /// </summary>
    public bool dodgeStateOn
    {
        get
        {
            return dodgeStateOn_;
        }
        set
        {
            if (value != dodgeStateOn_)
            {
                dodgeStateOn_ = value;
                if (dodgeStateOn_)
                {
                    OnDodgingEnter();
                }
                else
                {
                    OnDodgingExit();
                }
            }
        }
    }
    public GameObject dodgeIndicatorPrefab;
    /// <summary>
    /// Time.time when the last parry started; ProcessParry fires ParryEnd once playerPawn.parryTime
    /// has passed since it.
    /// </summary>
    private float timeParry { get; set; }
    /// <summary>
    /// Last move direction that passed the action threshold and when; GetDirectionWithBuffer
    /// returns it for stickDirectionInputTimeBuffer seconds after the stick is released, so a
    /// release slightly before the button still keeps its direction.
    /// </summary>
    private Vector3 lastNonNullActionDirection { get; set; }
    private float lastNonNullActionDirectionTimeStamp { get; set; }
    /// <summary>
    /// Same buffering as the action direction, for the aim stick; used when releasing a gun charge
    /// with no aim input.
    /// </summary>
    private Vector3 lastNonNullAimDirection { get; set; }
    private float lastNonNullAimDirectionTimeStamp { get; set; }
    /// <summary>
    /// Direction last passed to AimGun. GetSmoothedAimDirection turns from it, and ShootProjectile
    /// holds back an uncharged bullet while the muzzle points more than 5 degrees away from it.
    /// </summary>
    private Vector3 lastAimDirection { get; set; }
    private DodgeIndicator dodgeIndicator { get; set; }
    /// <summary>
    /// Transform under the character, set by OnControllerColliderHit; OnPawnPlatformOn stores the
    /// pawn position relative to it for later teleports.
    /// </summary>
    public Transform floor { get; set; }
    public DodgeVfxHandler dodgeVfxHandler;
    public GameObject meshGameObject;
    private MeleeIndicator meleeIndicator { get; set; }
    private MeleeIndicator closeCombatTriggerIndicator { get; set; }
    public GameObject meleeIndicatorGo;
    public GameObject closeCombatTriggerIndicatorGo;
    private int hitStreak_;
    /// <summary>
    /// Number of effective hits dealt since the last effective hit received. Only a change of value
    /// raises PlayerHitStreakChange, with the old and new values;
    /// ResetVariablesOnEffectiveReceiveHit sets it back to 0.
    /// </summary>
    private int hitStreak
    {
        get {
            return hitStreak_;
        }

        set {
            if (value != hitStreak_) {
                var prev = hitStreak_;
                hitStreak_ = value;
                GameEventManager.PlayerHitStreakChange(prev, hitStreak_);
            }
        }
    }
    private LaserAim laserAim { get; set; }
    /// <summary>
    /// Close combat variants of the sword hit properties, keyed by the normal asset name. Awake
    /// fills it and GetEffectiveScriptableHitProperties reads it.
    /// </summary>
    private Dictionary<string, ScriptableHitProperties> closeCombatHitProperties;
    public HitProperties.EHitType lastHitType { get; protected set; }
    /// <summary>
    /// Set to playerPawn.grillHitTime on each grilling laser hit.
    /// </summary>
    public float receiveHitSpecialTimer { get; set; }
    public GameObject BulletPrefab;
    public GameObject BulletChargeFullPrefab;
    public GameObject BulletChargeNotFullPrefab;
    /// <summary>
    /// Time the pawn left a platform, 0 while it stands on one. OnPawnPlatformOff times falling and
    /// teleporting from it, and GroundStandUp does nothing while it is nonzero.
    /// </summary>
    private float freefallStartTime;
    /// <summary>
    /// When true, OnPawnPlatformOff never starts falling or teleporting.
    /// </summary>
    public bool lockFreefall;
    /// <summary>
    /// Falling is only triggered after at least one platform-on event since the last reset, so
    /// leaving a platform before ever landing on one only starts the clock.
    /// </summary>
    private bool gotOnPawnPlatformOnOnce;
    /// <summary>
    /// Pawn position in the local space of _lastValidMovingPlatform; TeleportLastValidPosition maps
    /// it back to world space, so a platform that has moved since still brings the pawn to the same
    /// spot on it.
    /// </summary>
    private Vector3 _lastMovingPlatformLocalPosition;
    private Transform _lastValidMovingPlatform;

    /// <summary>
    /// While set, Update only runs death handling. Fury mode, in-game sequences and the ultimate
    /// game over set it; leaving fury mode and any substate other than a sequence or a pause clear
    /// it.
    /// </summary>
    private bool playerInputDisabled;
    /// <summary>
    /// Set on every Update skipped for a menu, a popup or lost focus. Afterward, a dodge button
    /// that is still held or released does not count until a fresh press or an ongoing dodge charge
    /// clears the flag.
    /// </summary>
    private bool dodgeInputMenuWasPaused;
    /// <summary>
    /// Time processing resumed after a pause with a dodge charge running; dodge input is ignored
    /// for gameResumeDodgeButtonIgnoreTime after it.
    /// </summary>
    private float dodgePauseGameResumeTime;
    /// <summary>
    /// Frame of the last TDodgeChargeExecute trigger; Update waits more than two frames after it
    /// before cancelling a dodge charge whose button is no longer held.
    /// </summary>
    private int dodgeChargeExecuteTriggeredFrame;
    /// <summary>
    /// Run speed on path states comes only from the debug flag that OnTogglePlayerWalkSpeed flips.
    /// </summary>
    private bool walkSpeedBoost
    {
        get { return walkSpeedBoostDebug; }
    }
    public bool walkSpeedBoostDebug;
    #endregion

    private ControlType controlType;
    /// <summary>
    /// Remembers the control reference rotation and the camera position last used on path states,
    /// so a held stick keeps moving in the same world direction across a camera cut.
    /// </summary>
    private CameraReferenceInfo cameraReferenceInfo;
    /// <summary>
    /// Move direction of the previous frame; its changes to and from zero start and stop the Move
    /// audio event in OnInputMove.
    /// </summary>
    private Vector3 lastMoveDirection = Vector3.zero;

    /// <summary>
    /// Set on enable; the first Arena Update calls ProcessUnsheatheWeaponAtStart, which clears it,
    /// so the starting weapon is drawn once per enable.
    /// </summary>
    private bool shouldProcessUnsheatheWeaponAtStart;

    private bool _furyMode;
    /// <summary>
    /// Entering fury mode hides the pawn and disables input. Leaving it shows the pawn again,
    /// enables input and puts the pawn in hit recover mode for standUpRecoverModeTime, unless the
    /// current enemy is the AI pawn whose name is compared here.
    /// </summary>
    public bool furyMode
    {
        get {
            return _furyMode;
        }
        private set {
            if (value != _furyMode) {
                _furyMode = value;
                if (_furyMode) {
                    playerInputDisabled = true;
                    Helper.SetPawnVisible(gameObject, false);
                } else {
                    playerInputDisabled = false;
                    Helper.SetPawnVisible(gameObject, true);
                    if (currentEnemy == null || currentEnemy.aiPawn == null || !currentEnemy.aiPawn.pawnName.Equals ("Wise")) {
                        SetHitRecoverMode(Tweakables.instance.mcSettings.standUpRecoverModeTime);
                    }
                }
            }
        }    
    }

    /// <summary>
    /// Set by ProcessDeath when it forces THitGround without a received hit, telling that fall
    /// apart from a knockdown.
    /// </summary>
    public bool hitGroundNotFromHit { get; set; }

    /// <summary>
    /// Hidden helper object whose rotation is the flattened camera frame used to turn stick axes
    /// into world directions; Update moves it to the pawn each frame after reading input.
    /// </summary>
    protected GameObject currentControlReferenceGO;

    private bool _boostActive;
    public float boostRatio { get; set; }
    /// <summary>
    /// Any change of value resets boostRatio to 0 and raises BoostActive. ProcessBoost turns it on
    /// when the charge fills, OnTauntEnd turns it on too, and an effective sword hit dealt, an
    /// effective hit received or leaving close combat turn it off.
    /// </summary>
    public bool boostActive
    {
        get
        {
            return _boostActive;
        }

        set
        {
            if (value != _boostActive) {
                _boostActive = value;
                boostRatio = 0;

                GameEventManager.BoostActive(_boostActive);
            }
        }
    }

    /// <summary>
    /// Debug aim lines, created only when aimingSettings.debugVisual is on: index 0 is the raw aim
    /// stick, 1 the assisted aim and 2 the smoothed aim.
    /// </summary>
    private List<LineRenderer> lineRenderers { get; set; }

    /// <summary>
    /// Flat vector from the pawn to the mouse reticle, updated only with mouse and keyboard in
    /// Normal control.
    /// </summary>
    private Vector3 currentAimDirection;
    /// <summary>
    /// Normalized reticle direction used for actions while the aim axes are idle. It is zero while
    /// any aim axis is used, which also makes ShouldUseReticleActionDirection false.
    /// </summary>
    private Vector3 currentKMActionDirection;
    /// <summary>
    /// Aim angle sent to the animator on the previous aiming frame; AimGun limits how far it moves
    /// per frame.
    /// </summary>
    private float lastAimAngleDegrees;
    private Transform reticle { get; set; }
    private Renderer reticleRenderer { get; set; }
    /// <summary>
    /// Reticle offset from the pawn in Radial reticle mode, built from mouse deltas and kept within
    /// reticleMaxDistance.
    /// </summary>
    private Vector3 mcToReticle;
    private float reticleMaxDistance;
    /// <summary>
    /// Squared limit so LateUpdate can compare with sqrMagnitude without a square root.
    /// </summary>
    private float sqrReticleMaxDistance
    {
        get
        {
            return reticleMaxDistance * reticleMaxDistance;
        }
    }
    /// <summary>
    /// Auto-move along the navigation path on path states, switched on and off by the dodge button.
    /// </summary>
    private bool usingAutoMove { get; set; }
    public bool IsUsingAutoMove
    {
        get { return usingAutoMove; }
    }
    /// <summary>
    /// Speed eased toward its target in FreeWorldPart2 between frames; reset to 0 whenever the
    /// state does not move on input.
    /// </summary>
    private float lastFreeWorldPart2Speed { get; set; }
    /// <summary>
    /// Targets announced through OnDamageableMCTargetEnable and removed on disable; the candidates
    /// for the new gun aim assist.
    /// </summary>
    private List<ProxyDamageable> damageableTargetList { get; set; }
    /// <summary>
    /// Debug lines for target scanning, one added per enabled target, used only with
    /// debugMCGunMultiTargetAiming.
    /// </summary>
    private List<LineRenderer> targetLineRenderers { get; set; }
    /// <summary>
    /// Set to 1 when GetClosestDamageableTarget scans a target and decreased at the end of each
    /// Update. Reaching exactly -1 means one whole frame passed without a scan, which hides the
    /// debug target lines once.
    /// </summary>
    private int gunAimProcessed { get; set; }

    #region Gun
    /// <summary>
    /// Name of the model bone that Awake looks up as gunLocator; the muzzle whose forward gives the
    /// shot direction and whose position spawns bullets. Subclasses may override it.
    /// </summary>
    protected virtual string GetGunLocatorName()
    {
        return NORRELIAStrings.locatorGunMuzzle;
    }
    #endregion

    #region MonoBehaviourMethods
    /// <summary>
    /// Caches the pawn as PlayerPawn, creates the hidden control reference object and finds the gun
    /// bone. In Arena it also instantiates the dodge indicator, hidden. It loads the close combat
    /// hit properties, creates debug line renderers when enabled, and subscribes to camera change
    /// and damageable target events, which OnEnable does not cover.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        GameEventManager.OnCameraWillChange += OnCameraWillChange;
        playerPawn = (PlayerPawn)pawn;

        // Kept out of the hierarchy; only its position and rotation are used, as the frame for
        // stick directions.
        currentControlReferenceGO = new GameObject("currentControlReferenceGO");
        currentControlReferenceGO.hideFlags = HideFlags.HideInHierarchy;
        string locatorName = GetGunLocatorName();
        gunLocator = Helper.FindTransform(playerPawn.model.transform, locatorName);

        // A missing bone is only logged here.
        if (gunLocator == null)
        {
            Debug.LogWarning("Cannot find bone for gunLocator: " + locatorName);
        }

        // Created only in Arena and when a prefab is assigned, starting inactive with its dodge
        // shape hidden; ProcessCloseCombatMode shows and places it.
        if (dodgeIndicatorPrefab != null && Helper.GetGameState(gameObject) == GameState.Arena)
        {
            GameObject dodgeIndicatorGO = GameObject.Instantiate(dodgeIndicatorPrefab) as GameObject;
            if (dodgeIndicatorGO)
            {
                dodgeIndicator = dodgeIndicatorGO.GetComponent<DodgeIndicator>();
                dodgeIndicator.DodgeShape.gameObject.SetActive(false);
                // With a fixed circle the radius is set once here; otherwise
                // ProcessCloseCombatMode resizes it to the distance to the enemy each frame.
                if (Tweakables.instance.ccmSettings.closeCombatShowFixedCircle) {
                    dodgeIndicator.SetCircleRadius(Tweakables.instance.ccmSettings.closeCombatRadius);
                }
                dodgeIndicatorGO.SetActive(false);
            }
        }

        laserAim = Helper.FindComponent(this, typeof(LaserAim), false) as LaserAim;

        closeCombatHitProperties = new Dictionary<string, ScriptableHitProperties>();
        // Each name is loaded from Resources with a CloseCombat suffix and added only if the asset
        // exists, so the keys are the normal asset names that GetEffectiveScriptableHitProperties
        // looks up.
        AddCloseCombatHitPropertiesToDict("SwordAttack1", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttack2", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttack3", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttack4", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttackChargeFull", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttackChargeNotFull", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttackTauntBoost", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttackTauntBoostChargeNotFull", closeCombatHitProperties);
        AddCloseCombatHitPropertiesToDict("SwordAttackTauntBoostChargeFull", closeCombatHitProperties);

        if (Tweakables.instance.aimingSettings.debugVisual) {
            lineRenderers = new List<LineRenderer>();
            lineRenderers.Add(CreateLineRenderer(Color.cyan));
            lineRenderers.Add(CreateLineRenderer(Color.red));
            lineRenderers.Add(CreateLineRenderer(Color.green));
        }

        // Created regardless of debug settings, because target enable events arrive in every mode.
        damageableTargetList = new List<ProxyDamageable>();
        if (Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming)
        {
            targetLineRenderers = new List<LineRenderer>();
        }
        GameEventManager.OnDamageableMCTargetEnable += OnDamageableEnable;
        GameEventManager.OnDamageableMCTargetDisable += OnDamageableDisable;
    }

    /// <summary>
    /// Takes the Arena boss as the current enemy and creates cameraReferenceInfo, which
    /// ResetVariables needs. Outside free world path states it spawns the floor reticle. The melee
    /// and close combat trigger indicators get their radii from settings and are reparented to the
    /// enemy at its origin so they follow it, starting hidden.
    /// </summary>
    public override void Start()
    {
        base.Start();
        currentEnemy = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
        cameraReferenceInfo = new CameraReferenceInfo();
        
        if (!GameManager.IsGameStateFreeWordPath(pawn.gameStateOwner))
        {
            // The reticle is a child of the pawn; LateUpdate sets its world position each frame.
            GameObject go = GameObject.Instantiate((Resources.Load("FloorReticle", typeof(GameObject)) as GameObject));
            go.transform.parent = transform;
            reticle = go.transform;
            reticleRenderer = reticle.GetComponentInChildren<Renderer>();
            reticleMaxDistance = Tweakables.instance.mouseKeyboardSettings.reticleMaxDistance;
            // The reticle mesh is visible only in Arena with mouse or keyboard;
            // OnInputDeviceTypeChanged and OnCloseCombatModeChange switch it later.
            if (pawn.gameStateOwner != GameState.Arena || !UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard)
            {
                if (reticleRenderer)
                {
                    reticleRenderer.enabled = false;
                }
            }
        }

        // Must come after cameraReferenceInfo is created, because ResetVariables resets it.
        ResetVariables();

        if (meleeIndicatorGo != null)
        {
            meleeIndicator = meleeIndicatorGo.GetComponent<MeleeIndicator>();
            if (meleeIndicator != null)
            {
                meleeIndicator.radius = Tweakables.instance.mcSettings.meleeTriggerRadius;
            }
            meleeIndicatorGo.SetActive(false);
            if (currentEnemy)
            {
                meleeIndicatorGo.transform.parent = currentEnemy.gameObject.transform;
                meleeIndicatorGo.transform.localPosition = Vector3.zero;
            }
        }

        if (closeCombatTriggerIndicatorGo != null)
        {
            closeCombatTriggerIndicator = closeCombatTriggerIndicatorGo.GetComponent<MeleeIndicator>();
            if (closeCombatTriggerIndicator != null)
            {
                closeCombatTriggerIndicator.radius = Tweakables.instance.ccmSettings.closeCombatTriggerRadius;
            }
            closeCombatTriggerIndicatorGo.SetActive(false);
            if (currentEnemy)
            {
                closeCombatTriggerIndicatorGo.transform.parent = currentEnemy.gameObject.transform;
                closeCombatTriggerIndicatorGo.transform.localPosition = Vector3.zero;
            }
        }
    }

    public override void OnDestroy () {
        base.OnDestroy ();
    }

    /// <summary>
    /// Every subscription here is removed in OnDisable. Enabling also clears the freefall clock and
    /// re-arms the starting weapon draw.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        GameEventManager.OnHit += OnHit;
        GameEventManager.OnHitIgnore += OnHitIgnore;
        GameEventManager.OnPawnPlatformOn += OnPawnPlatformOn;
        GameEventManager.OnPawnPlatformOff += OnPawnPlatformOff;
        GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
        GameEventManager.OnChangePhaseEnd += OnChangePhaseEnd;
        GameEventManager.OnHealProjectilePickedup += OnHealProjectilePickedup;
        GameEventManager.OnChangeGameSubState += OnChangeGameSubState;
        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
        GameEventManager.OnTogglePlayerWalkSpeed += OnTogglePlayerWalkSpeed;
        GameEventManager.OnBossFuryBegins+= OnBossFuryBegins;
        GameEventManager.OnRequestCameraChangeToPrevious += OnRequestCameraChangeToPrevious;
        GameEventManager.OnSkipPhase += OnSkipPhase;
        GameEventManager.OnMCStartReceiveSoundWaveHit += OnMCStartReceiveSoundWaveHit;
        GameEventManager.OnMCReceiveSoundWaveHit += OnMCReceiveSoundWaveHit;
        GameEventManager.OnMCStopReceiveSoundWaveHit += OnMCStopReceiveSoundWaveHit;
        GameEventManager.OnControlDeviceTypeChanged += OnInputDeviceTypeChanged;
        GameEventManager.OnUltimateGameOver += OnUltimateGameOver;
        freefallStartTime = 0.0f;
        shouldProcessUnsheatheWeaponAtStart = true;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GameEventManager.OnHit -= OnHit;
        GameEventManager.OnHitIgnore -= OnHitIgnore;
        GameEventManager.OnPawnPlatformOn -= OnPawnPlatformOn;
        GameEventManager.OnPawnPlatformOff -= OnPawnPlatformOff;
        GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
        GameEventManager.OnChangePhaseEnd -= OnChangePhaseEnd;
        GameEventManager.OnHealProjectilePickedup -= OnHealProjectilePickedup;
        GameEventManager.OnCameraWillChange -= OnCameraWillChange;
        GameEventManager.OnChangeGameSubState -= OnChangeGameSubState;
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
        GameEventManager.OnTogglePlayerWalkSpeed -= OnTogglePlayerWalkSpeed;
        GameEventManager.OnBossFuryBegins -= OnBossFuryBegins;
        GameEventManager.OnRequestCameraChangeToPrevious -= OnRequestCameraChangeToPrevious;
        GameEventManager.OnSkipPhase -= OnSkipPhase;
        GameEventManager.OnMCStartReceiveSoundWaveHit -= OnMCStartReceiveSoundWaveHit;
        GameEventManager.OnMCReceiveSoundWaveHit -= OnMCReceiveSoundWaveHit;
        GameEventManager.OnMCStopReceiveSoundWaveHit -= OnMCStopReceiveSoundWaveHit;
        GameEventManager.OnControlDeviceTypeChanged -= OnInputDeviceTypeChanged;
        GameEventManager.OnUltimateGameOver -= OnUltimateGameOver;
    }

    /// <summary>
    /// Returns the controller's own fields to their starting values. Setters run for several of
    /// them, so setting boostActive, furyMode and dodgeStateOn to false raises BoostActive, shows
    /// the pawn with hit recover mode, or restores dodge collision when they were on.
    /// _dodgeDestination is written to the field directly, which skips the navmesh search and
    /// overlap test in the property setter.
    /// </summary>
    private void ResetVariables()
    {
        dodgeTimer = 0;
        _dodgeDestination = Vector3.zero;
        isDodgeCircular = false;
        _dodgeFrameCheck = false;
        // Goes through the property, so the animator ordinal parameter is reset too.
        slashOrdinalCount = 1;
        closeCombatValidationTimer = 0;
        closeCombatOnTheEdge = false;
        lastHitType = HitProperties.EHitType.Any;
        shootContinuousTimeLastBullet = 0f;
        shootContinuousEndTimeStamp = 0f;
        receiveHitSpecialTimer = 0f;
        cameraReferenceInfo.Reset();
        lastMoveDirection = Vector3.zero;
        playerInputDisabled = false;
        dodgeInputMenuWasPaused = false;
        dodgePauseGameResumeTime = 0f;
        dodgeChargeExecuteTriggeredFrame = 0;
        hitGroundNotFromHit = false;
        boostActive = false;
        furyMode = false;
        dodgeStateOn = false;
        usingAutoMove = false;
        lastFreeWorldPart2Speed = 0f;
        gunAimProcessed = 0;
        arenaDodgeDirection = Vector3.zero;
        freefallStartTime = 0.0f;
        gotOnPawnPlatformOnOnce = false;
        lockFreefall = false;
    }

    /// <summary>
    /// Clears every animator trigger this controller fires, so a trigger left pending from before
    /// the reset cannot fire afterward. It then sends the state machine to its default state when
    /// it is elsewhere, draws the starting weapon again and restores normal dodge collision.
    /// </summary>
    public override void OnGameReset()
    {
        base.OnGameReset();
        ResetVariables();
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.UnsheatheGun);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.UnsheatheSword);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.SheatheWeapon);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.Slash);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.Dodge);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.DodgeChargeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.SwordChargeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.SwordChargeAttack);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.GunChargeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.GunChargeShoot);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.SlashCombo);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryHit);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryEnd);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttack);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackLastComboHit);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackPrepare);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOn);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOff);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGoToDefaultState);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabSuccess);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGroundStandUp);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TMeleeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TParriedRecover);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TFallingTeleportOut);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TFallingTeleportIn);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TFallingTeleportEnd);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TFallingStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TChangePhaseStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialReceiveHitEnd);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGround);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TDodgeChargeExecute);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGameOverStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TReceivedHitSpecialDead);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialReceiveHitStunEnd);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TBoostChargeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TBoostChargeEnd);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, false);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, false);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.ShouldComboSlash, false);

        if (!pawn.pawnStateController.currentState.IsDefaultState())
        {
            // Goes through this class's SetAnimTrigger, which ignores the call when the trigger is
            // already pending.
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGoToDefaultState);
        }
        ProcessUnsheatheWeaponAtStart();
        // Called directly because ResetVariables only calls OnDodgingExit when dodgeStateOn was
        // true, and collision must be restored in every case.
        SetCollisionForDodgeEnd();
    }

    /// <summary>
    /// Per-frame input handling. After the pause, loading and startup checks it reads sticks and
    /// buttons, builds the move, action and aim directions in the camera frame, then dispatches
    /// sword, gun, dodge and boost handlers in that order before running the Arena per-frame
    /// processes.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if ((UnitySingleton<UIInputHandler>.IsAvailable() && UnitySingleton<UIInputHandler>.Instance.menuEnabled ) ||
            GameManager.Instance.gameSubState == GameSubState.NotFocused || 
            (UnitySingleton<UIPopupManager>.IsAvailable() && UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen ()))
        {
            // A menu, popup or focus loss skips all processing and records that dodge input was
            // paused.
            dodgeInputMenuWasPaused = true;
            return;
        }

        // Loading or a zero time scale also skips processing, without marking dodge input as
        // paused.
        if (GameManager.Instance.gameSubState == GameSubState.Loading || Time.timeScale == 0)
        {
            return;
        }

        // Time.frameCount counts frames since the application started, so input is ignored only
        // during the first five frames of the run.
        if (Time.frameCount < 5)
        {
            return;
        }

        if (UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.hasMultipleEnemies)
        {
            // With several enemies the target is chosen again each frame as the one most straight
            // ahead.
            UpdateCurrentEnemy();
        }

        // After a pause the resume time is recorded only if the dodge timer was running, which
        // opens the short window in which the dodge button is ignored.
        if (dodgeInputMenuWasPaused && dodgeTimer > 0.0f)
        {
            dodgeInputMenuWasPaused = false;
            dodgePauseGameResumeTime = Time.time;
        }

        // Runs before the input check so the close combat symbols stay up to date during sequences
        // and fury mode.
        ProcessCloseCombatMode();

        if (playerInputDisabled)
        {
            // With input disabled only death handling runs; movement, aiming and actions are
            // skipped.
            ProcessDeath();
            return;
        }

        timeSinceLastDodge += Time.deltaTime;

        // Must run before forward and right are read below, so stick directions follow this
        // frame's camera.
        ProcessControlReference();

        Vector3 forward = currentControlReferenceGO.transform.forward;
        Vector3 right = currentControlReferenceGO.transform.right;

        float moveX = UnitySingleton<InputControlManager>.Instance.MoveX();
        float moveY = UnitySingleton<InputControlManager>.Instance.MoveY();

        float aimX = UnitySingleton<InputControlManager>.Instance.AimX();
        float aimY = UnitySingleton<InputControlManager>.Instance.AimY();

        // With mouse and keyboard in Normal control, the reticle supplies the aim direction.
        if (UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard) {
            if (controlType == ControlType.Normal) {
                if (reticle != null)
                {
                    currentAimDirection = reticle.position - transform.position;
                    currentAimDirection.y = 0.0f;
                }
                // With idle aim axes the reticle direction becomes the action direction. While
                // continuous fire, gun charging or the laser is active, it is also converted into
                // local aim axes so the gun code below treats it like a stick; the axes keep the
                // reticle distance, e.g. a reticle 3 units straight ahead in the camera frame
                // gives aimX 0 and aimY 3.
                if (aimX == 0.0f && aimY == 0.0f)
                {
                    currentKMActionDirection = currentAimDirection.normalized;
                    if (UnitySingleton<InputControlManager>.Instance.KMContinouseShootWasPressed() || UnitySingleton<InputControlManager>.Instance.KMContinouseShootIsPressed() || pawn.pawnStateController.currentState.IsGunCharging() || IsLaserEnabled())
                    {
                        var localAim = currentControlReferenceGO.transform.InverseTransformDirection(currentAimDirection);
                        aimX = localAim.x;
                        aimY = localAim.z;
                    }
                }
                else
                {
                    // Any aim axis input takes over and disables the reticle action direction for
                    // this frame.
                    currentKMActionDirection = Vector3.zero;
                }
            }
        }

        // 2D combat keeps only the lateral axis of both sticks.
        if (combat2DModeOn)
        {
            moveY = 0.0f;
            aimY = 0.0f;
        }

        Vector3 actionDirection = Vector3.zero;
        Vector3 gunDirection = Vector3.zero;

        // Translation
        Vector3 absoluteMoveDirection = moveX * right + moveY * forward;
        // Only the normalized direction is used for facing; the ratio caps diagonal input at 1,
        // e.g. (1,1) has length 1.41 and gives 1.
        Vector3 shoundLookDirection = absoluteMoveDirection.normalized;
        float moveRatio = Mathf.Min(absoluteMoveDirection.magnitude, 1.0f);

        // Freeworld path
        if (GameManager.IsGameStatePath(pawn.gameStateOwner))
        {
            // On path states the dodge button toggles auto-move instead of dodging; turning it on
            // resets the alternative path, and while on the direction comes from
            // PathNavigationManager at run or fast walk speed.
            Vector3 automatedDirection = Vector3.zero;
            if (UnitySingleton<InputControlManager>.Instance.DodgeWasPressed())
            {
                usingAutoMove = !usingAutoMove;
                if (usingAutoMove)
                {
                    UnitySingleton<PathNavigationManager>.Instance.ResetAlternativePath();
                }
            }

            if (usingAutoMove)
            {
                automatedDirection = UnitySingleton<PathNavigationManager>.Instance.GetPathDirection(pawn, walkSpeedBoost ? playerPawn.maxRunSpeed : playerPawn.maxWalkSpeedFast);
            }

            // The path direction is re-expressed in the control frame: rotated from the pawn's up
            // to the reference's up, flattened in the reference's local space, then turned back
            // into a world vector. Auto-move forces a full move ratio.
            if (automatedDirection != Vector3.zero)
            {
                var rot = Quaternion.FromToRotation(pawn.transform.up, currentControlReferenceGO.transform.up);
                automatedDirection = rot * automatedDirection;
                automatedDirection = currentControlReferenceGO.transform.InverseTransformPoint(currentControlReferenceGO.transform.position + automatedDirection);
                automatedDirection.y = 0.0f;
                automatedDirection = currentControlReferenceGO.transform.TransformPoint(automatedDirection) - currentControlReferenceGO.transform.position;
                shoundLookDirection = automatedDirection.normalized;
                moveRatio = 1.0f;
            }
        }

        // Below stickInputMoveThresholdValue the stick counts as idle. Between the move and action
        // thresholds the pawn moves but actions get no direction; at or above the action threshold
        // the direction is also stored for buffering and as the arena dodge fallback.
        if (moveRatio > Tweakables.instance.mcSettings.stickInputMoveThresholdValue || usingAutoMove)
        {
            OnInputMove(shoundLookDirection, moveRatio);
            if (moveRatio >= Tweakables.instance.mcSettings.stickInputActionThresholdValue)
            {
                actionDirection = shoundLookDirection;
                lastNonNullActionDirection = actionDirection;
                lastNonNullActionDirectionTimeStamp = Time.time;
                arenaDodgeDirection = shoundLookDirection;
            }
            else
            {
                actionDirection = Vector3.zero;
            }
        }
        else
        {
            // Idle stick: movement is stopped, and when the reticle action direction applies it
            // becomes the action direction and turns a sword charge toward the reticle.
            actionDirection = Vector3.zero;
            OnInputMove(Vector3.zero, 0.0f);
            if (!shootContinuousOn)
            {
                shootContinuousEndTimeStamp = 0;
            }

            if (ShouldUseReticleActionDirection())
            {
                actionDirection = currentKMActionDirection;
                if (pawnStateController.currentState.IsSwordCharging())
                {
                    OrientTowards(currentKMActionDirection);
                }
            }
        }

        // Handle dying
        if (playerPawn.damageable.hp <= 0)
        {
            // At zero hp the movement above has already run this frame, but aiming and actions are
            // skipped.
            ProcessDeath();
            return;
        }

        // Aiming
        bool notMovingStick = true;
        // Aim input counts only at or above the action threshold. In ResidentEvil strafing it
        // turns the pawn through OnInputCameraRotate; otherwise it aims the gun, and with no
        // counted aim OnInputGunAim receives zero so the gun can lower.
        if (ShouldProcessGun())
        {
            if (aimX != 0.0f || aimY != 0.0f)
            {
                var aimDir = aimX * right + aimY * forward;

                SetLineRenderer(0, transform.position, transform.position + aimDir * 10f);

                if (aimDir.magnitude >= Tweakables.instance.mcSettings.stickInputActionThresholdValue)
                {
                    notMovingStick = false;
                    var newAim = aimDir.normalized;
                    if (ShouldStrafeMove())
                    {
                        OnInputCameraRotate(aimX, aimY);
                    }
                    else
                    {
                        OnInputGunAim(newAim);
                    }
                    gunDirection = newAim;
                    lastNonNullAimDirection = gunDirection;
                    lastNonNullAimDirectionTimeStamp = Time.time;
                }
            }
            if (notMovingStick)
            {
                OnInputGunAim(Vector3.zero);
            }
        }

        // Press, hold and release are tested in that order and only one runs per frame.
        if (ShouldProcessSword())
        {
            // Handle sword buttons
            if (UnitySingleton<InputControlManager>.Instance.SwordWasPressed())
            {
                OnSwordWasPressed(actionDirection);
            }
            else if (UnitySingleton<InputControlManager>.Instance.SwordIsPressed())
            {
                OnSwordIsPressed(actionDirection);
            }
            else if (UnitySingleton<InputControlManager>.Instance.SwordWasReleased())
            {
                OnSwordWasReleased(actionDirection);
            }
            else
            {
                // No sword input at all while charging cancels the charge back to idle.
                if (pawn.pawnStateController.currentState.IsSwordCharging())
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
                }
            }

            // Handle parry buttons
            if (UnitySingleton<InputControlManager>.Instance.ParryWasPressed())
            {
                OnParryWasPressed();
            }
        }

        // Handle shoot buttons
        if (ShouldProcessGun())
        {
            // Same press, hold and release order as the sword; a lingering gun charge without
            // input returns to idle.
            if (UnitySingleton<InputControlManager>.Instance.ShootTriggerWasPressed())
            {
                OnShootWasPressed(gunDirection);
            }
            else if (UnitySingleton<InputControlManager>.Instance.ShootTriggerIsPressed())
            {
                OnShootIsPressed(gunDirection);
            }
            else if (UnitySingleton<InputControlManager>.Instance.ShootTriggerWasReleased())
            {
                OnShootWasReleased(gunDirection);
            }
            else
            {
                if (pawn.pawnStateController.currentState.IsGunCharging())
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
                }
            }
        }

        // Handle dodge button
        if (ShouldProcessDodge() && Time.time - dodgePauseGameResumeTime > Tweakables.instance.mcSettings.gameResumeDodgeButtonIgnoreTime)
        {
            // Dodge input is ignored briefly after resuming from a pause with a dodge running. A
            // fresh press always counts; hold and release only count when no pause came before
            // them, or when a dodge charge is already running, so a button still held through a
            // menu does not start or release a dodge.
            if (UnitySingleton<InputControlManager>.Instance.DodgeWasPressed())
            {
                dodgeInputMenuWasPaused = false;
                OnDodgeWasPressed(actionDirection);
            }
            else if (!dodgeInputMenuWasPaused || dodgeInputMenuWasPaused && pawnStateController.currentState.IsDodgingCharge())
            {
                dodgeInputMenuWasPaused = false;
                if (UnitySingleton<InputControlManager>.Instance.DodgeIsPressed())
                {
                    OnDodgeIsPressed(actionDirection);
                }
                else if (UnitySingleton<InputControlManager>.Instance.DodgeWasReleased())
                {
                    OnDodgeWasReleased(actionDirection);
                }
                else
                {
                    if (pawnStateController.currentState.IsDodgingCharge() && Time.frameCount > dodgeChargeExecuteTriggeredFrame + 2) //DodgeChargeStart Trigger could be pending
                    {
                        SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
                    }
                }
            }
        }

        // Handle charge boost button
        if (ShouldProcessBoostCharge() && IsBoostChargePressed())
        {
            // Boost charge uses the aim stick or mouse fire; in close combat, the only mode where
            // it can start, the gun is not processed, so those inputs are free.
            OnBoostChargeWasPressed();
        }

        // Unless a transition is already queued, the close combat flag is carried into the
        // animator by firing the on or off trigger when the state allows it.
        if (!pawn.pawnStateController.currentState.nextStateTriggered)
        {
            if (closeCombatModeOn && pawnStateController.currentState.CanGoToCloseCombat())
            {
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOn);
            }
            else if (!closeCombatModeOn && pawnStateController.currentState.CanExitCloseCombat())
            {
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOff);
            }
        }

        // Update reusable processes
        if (GameManager.Instance.gameState == GameState.Arena)
        {
            // These per-frame processes run only in the Arena game state.
            ProcessDodge();
            ProcessContinuousShoot();
            ProcessParry();
            ProcessMelee();
            ProcessDeath();
            ProcessBoost();
            if (shouldProcessUnsheatheWeaponAtStart)
            {
                ProcessUnsheatheWeaponAtStart();
            }
        }

        // The reference objects follow the pawn after input was read; only their rotation is used
        // for directions.
        currentControlReferenceGO.transform.position = transform.position;
        cameraReferenceInfo.lastUsedControlReferenceGO.transform.position = transform.position;
        // Counts frames since the last aim assist scan; see gunAimProcessed.
        gunAimProcessed--;
        if (gunAimProcessed == -1 && Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming)
        {
            for (int i = 0; i < targetLineRenderers.Count; i++)
            {
                targetLineRenderers[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Places the mouse reticle after the frame's movement. Screen mode intersects the mouse ray
    /// with the horizontal plane through the pawn and lifts the reticle 0.1 above it. Radial mode
    /// adds mouse deltas, rotated by the camera yaw, to mcToReticle, and the last block sets the
    /// reticle from that offset.
    /// </summary>
    public override void LateUpdate()
    {
        base.LateUpdate();
        ReticleControlType reticleControlType = SettingsManager.Instance.Data._inputSettings.ReticleMode;
        if (UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard && controlType == ControlType.Normal && TimeManager.timeScale > 0.0f && reticle != null)
        {
            if (reticleControlType == ReticleControlType.Screen)
            {
                Camera camera = Camera.main;
                if (camera != null)
                {
                    Vector3 screenPosition = Input.mousePosition;
                    var ray = CameraHelper.GetScreenPositionToRay(screenPosition);
                    Vector3 rayOrigin = ray.origin;
                    Vector3 rayDirection = ray.direction;
                    Vector3 planeNormal = Vector3.up;
                    Vector3 planeOrigin = transform.position;
                    Vector3 hitPoint;
                    if (Helper.LinePlaneIntersection(out hitPoint, rayOrigin, rayDirection, planeNormal, planeOrigin))
                    {
                        Vector3 reticlePosition = hitPoint;
                        reticlePosition.y += 0.1f;
                        reticle.position = reticlePosition;
                    }
                    else
                    {
                        // When the ray does not reach the plane the reticle sits on the pawn,
                        // which gives a zero aim direction.
                        reticle.position = transform.position;
                    }
                }
            }
            else if (reticleControlType == ReticleControlType.Radial)
            {
                Vector3 deltaMouse = new Vector3(Input.GetAxis("Mouse X"), 0, Input.GetAxis("Mouse Y"));
                Camera camera = null;
                if (Camera.main)
                {
                    camera = Camera.main;
                }
                else if (Camera.allCamerasCount > 0)
                {
                    camera = Camera.allCameras[0];
                }
                // Rotating by the camera yaw makes moving the mouse up push the reticle away from
                // the camera as seen on screen.
                var rotation = Quaternion.Euler(0, camera.transform.rotation.eulerAngles.y, 0);
                deltaMouse = rotation * deltaMouse;
                mcToReticle += deltaMouse * SettingsManager.Instance.Data._inputSettings.RadialSensitivity;
                // Longer offsets are scaled back to the limit, e.g. a limit of 5 turns (6,0,8) of
                // length 10 into (3,0,4).
                if (mcToReticle.sqrMagnitude > sqrReticleMaxDistance)
                {
                    mcToReticle.Normalize();
                    mcToReticle *= reticleMaxDistance;
                }
            }
        }

        // Radial placement runs whenever the game is not paused, even without mouse input, so the
        // reticle keeps its offset as the pawn moves.
        if (reticle != null && reticleControlType == ReticleControlType.Radial && GameManager.Instance.gameSubState != GameSubState.Paused)
        {
            var cursorLockState = Cursor.lockState;
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.lockState = cursorLockState;
            reticle.position = transform.position + mcToReticle + new Vector3(0.0f, 0.1f, 0.0f);
        }
    }

    private void UpdateCurrentEnemy()
    {
        AIPawn furthest = UnitySingleton<PawnManager>.Instance.GetCurrentBossPawn();
        // Picks the enemy whose direction has the highest dot product with the pawn's forward,
        // which is the one closest to straight ahead. With no boss pawn the start value is
        // -infinity, so any active enemy can replace the null.
        float maxDotProd = furthest != null ? Vector3.Dot (transform.forward, (furthest.transform.position - transform.position).normalized) : float.NegativeInfinity;

        for (int i = 0; i < UnitySingleton<PawnManager>.Instance.activeEnemies.Count; i++) {
            float dot = Vector3.Dot(
                transform.forward, 
                (UnitySingleton<PawnManager>.Instance.activeEnemies[i].transform.position - transform.position).normalized
            );
            // The comparison is strict, so on a tie the earlier candidate stays.
            if (maxDotProd < dot)
            {
                maxDotProd = dot;
                furthest = UnitySingleton<PawnManager>.Instance.activeEnemies[i];
            }
        }

        currentEnemy = furthest;
    }

    /// <summary>
    /// Replays a buffered sword release as a slash when it is younger than
    /// actionInputTimePostBuffer and the state can now prepare a slash. fromBufferedInput lets the
    /// slash proceed even though CanSlash is not yet true. Any entry found inside the window is
    /// cleared, replayed or not.
    /// </summary>
    public override void CheckBufferedInput() {
        base.CheckBufferedInput();
        if (Time.time - bufferedInput.inputTime < Tweakables.instance.mcSettings.actionInputTimePostBuffer) {
            if (bufferedInput.inputType == InputType.Sword && pawnStateController.currentState.CanPrepareSlash()) {
                OnSwordWasReleased(bufferedInput.direction, true);
            }
            bufferedInput.inputTime = 0.0f;
        }
    }
    #endregion

    #region MCActions
    /// <summary>
    /// New actions are blocked while a ReceiveHit or THitGround trigger is pending, so input on the
    /// same frame as a hit cannot override the hit reaction.
    /// </summary>
    private bool CanExecuteNewAction()
    {
        bool canExecute = true;
        if (IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.ReceiveHit) || IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.THitGround))
        {
            canExecute = false;
        }
        return canExecute;
    }

    /// <summary>
    /// Ignores a trigger that is already pending, then applies side effects before the base call
    /// sets it. A stand-up at zero hp spends one credit and is cancelled when that leaves none or
    /// an in-game sequence is running; e.g. 2 credits leave 1 and the stand-up proceeds, 1 credit
    /// leaves 0 and it is cancelled. Drawing the gun leaves close combat, a parry start clears a
    /// pending ParryEnd, sword attacks announce PlayerWillSwordAttack, and both dodge triggers turn
    /// dodgeStateOn on.
    /// </summary>
    public override void SetAnimTrigger(int hashId) {
        if (IsAnimTriggerAlreadySet(hashId))
        {
            return;
        }
        if (hashId == UnitySingleton<HashManager>.Instance.TGroundStandUp && playerPawn.damageable.hp <= 0f)
        {
            playerPawn.CurrentCredits--;
            if (playerPawn.CurrentCredits == 0)
            {
                ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGroundStandUp);
                return;
            }
            if (GameManager.Instance.isInIngameSequenceSubstate)
            {
                ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGroundStandUp);
                return;
            }
        }

        if (hashId == UnitySingleton<HashManager>.Instance.UnsheatheGun)
        {
            if (closeCombatModeOn)
            {
                closeCombatModeOn = false;
                ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOn);
            }
        }
        else if (hashId == UnitySingleton<HashManager>.Instance.ParryStart)
        {
            ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryEnd);
        }
        else if (hashId == UnitySingleton<HashManager>.Instance.TSwordAttack || hashId == UnitySingleton<HashManager>.Instance.SwordChargeAttack)
        {
            GameEventManager.PlayerWillSwordAttack();
        }
        else if (hashId == UnitySingleton<HashManager>.Instance.Dodge || hashId == UnitySingleton<HashManager>.Instance.TDodgeChargeExecute)
        {
            dodgeStateOn = true;
            if (hashId == UnitySingleton<HashManager>.Instance.TDodgeChargeExecute)
            {
                dodgeChargeExecuteTriggeredFrame = Time.frameCount;
            }
        }
        
        base.SetAnimTrigger(hashId);
    }

    /// <summary>
    /// Undoes a dodge whose trigger never took effect: both dodge triggers are cleared, and turning
    /// dodgeStateOn off restores collision and hides the VFX through OnDodgingExit.
    /// </summary>
    public void OnDodgeTriggeredButInterrupted()
    {
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.Dodge);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TDodgeChargeExecute);
        dodgeStateOn = false;
    }

    /// <summary>
    /// Requests standing up from the ground while credits remain, unless a fall is pending or the
    /// freefall clock is running. PShouldStandupRegen is 1 at zero hp and 0 otherwise, and
    /// SetAnimTrigger then spends a credit in the zero hp case.
    /// </summary>
    private void GroundStandUp() 
    {
        if (playerPawn.CurrentCredits > 0)
        {
            if (IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.TFallingStart))
            {
                return;
            }
            if (freefallStartTime > 0.0f)
            {
                return;
            }

            float shouldStandupRegen = pawn.damageable.hp <= 0f ? 1f : 0f;
            pawn.pawnController.SetAnimParameter(UnitySingleton<HashManager>.Instance.PShouldStandupRegen, shouldStandupRegen);
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGroundStandUp);
        }
    }

    /// <summary>
    /// While the previous camera frame is in use, releasing the stick or dropping below
    /// stickInputChangeCamReferenceStickThreshold ends that use and invalidates the cached data, so
    /// ProcessControlReference captures the current camera on the next frame.
    /// </summary>
    private void ProcessCameraReferenceChange(Vector3 moveDirection, float ratio)
    {
        if(cameraReferenceInfo.usingPreviousCameraForward)
        {
            if(moveDirection == Vector3.zero || 
                ratio < Tweakables.instance.mcSettings.stickInputChangeCamReferenceStickThreshold)
            {
                cameraReferenceInfo.usingPreviousCameraForward = false;
            }
            if(!cameraReferenceInfo.usingPreviousCameraForward)
            {
                cameraReferenceInfo.dataValid = false;
            }
        }
    }

    /// <summary>
    /// Called every active Update with the move direction, zero when idle. It starts or stops the
    /// Move audio event on transitions, stands the pawn up on input where the state allows, moves
    /// it at a speed from the ratio and the state's maximum, and orients it toward the enemy, the
    /// reticle or the move direction depending on state and control type.
    /// </summary>
    private void OnInputMove(Vector3 moveDirection, float ratio)
    {
        ProcessCameraReferenceChange(moveDirection, ratio);
        if (lastMoveDirection == Vector3.zero && moveDirection != Vector3.zero)
        {
            pawn.PlayEvent(EventHash.MC.Move);
        }
        else if (lastMoveDirection != Vector3.zero && moveDirection == Vector3.zero)
        {
            pawn.StopEvent(EventHash.MC.Move);
        }
        lastMoveDirection = moveDirection;
        if (moveDirection != Vector3.zero)
        {
            if (pawnStateController.currentState.ShouldStandUpOnInput())
            {
                GroundStandUp();
            }
        }

        if (pawnStateController.currentState.ShouldMoveOnInput())
        {
            float moveSpeed = 0.0f;
            if (ratio > 0.0f)
            {
                float maxSpeed = pawnStateController.currentState.GetMaxMoveSpeed();
                // In FreeWorldPart2 the speed eases toward the target with a factor of deltaTime
                // times freeworldPart2WalkRunBlendSpeed, and a stick above 0.9 targets run speed;
                // e.g. from 0 toward 6 with factor 0.1 the speed is 0.6, then 1.14 the next frame.
                if (pawn.gameStateOwner == GameState.FreeWorldPart2) {
                    if (ratio > 0.9f) {
                        maxSpeed = playerPawn.maxRunSpeed;
                    }
                    moveSpeed = lastFreeWorldPart2Speed = Mathf.Lerp(lastFreeWorldPart2Speed, maxSpeed, Time.deltaTime * pawn.freeworldPart2WalkRunBlendSpeed);
                }
                else
                {
                    // On path states with the debug run flag, manual movement runs, while
                    // auto-move runs only while the dodge button is held.
                    if (GameManager.IsGameStatePath(pawn.gameStateOwner) && walkSpeedBoost)
                    {
                        if (!usingAutoMove || UnitySingleton<InputControlManager>.Instance.DodgeIsPressed ())
                        {
                            maxSpeed = playerPawn.maxRunSpeed;
                        }
                    }
                    // Elsewhere speed scales linearly with stick deflection, e.g. ratio 0.5 and a
                    // maximum of 4 give 2.
                    moveSpeed = ratio * maxSpeed;
                }
            }

            Vector3 referenceDirection = moveDirection;
            // Tank controls: only the vertical axis moves the pawn, forward or backward along its
            // facing; the horizontal axis turns it below.
            if (controlType == ControlType.ResidentEvil && !ShouldStrafeMove() && moveDirection != Vector3.zero)
            {
                float accValue = UnitySingleton<InputControlManager>.Instance.MoveY();
                referenceDirection = this.transform.forward * accValue;
            }

            ExecuteMove(referenceDirection, moveSpeed);
        }
        else
        {
            lastFreeWorldPart2Speed = 0.0f;
        }

        // While strafing, orientation is left to the aim code.
        if (!ShouldStrafeMove())
        {
            if (pawnStateController.currentState.CanLockTarget())
            {
                Vector3 enemyDirection = GetEnemyDirection();
                OrientTowards (enemyDirection);
            }
            else if (pawnStateController.currentState.ShouldOrientOnMoveInput())
            {
                if (ShouldUseReticleActionDirection() && pawnStateController.currentState.IsSwordCharging())
                {
                    OrientTowards(currentKMActionDirection);
                }
                else if (moveDirection != Vector3.zero)
                {
                    // Tank turning: the horizontal axis turns the current facing by
                    // residentEvilRotationSpeed degrees per second, e.g. full right at 180 over a
                    // 0.02 second frame turns 3.6 degrees.
                    if (controlType == ControlType.ResidentEvil)
                    {
                        float accValue = UnitySingleton<InputControlManager>.Instance.MoveX();
                        float angle = accValue * playerPawn.residentEvilRotationSpeed * Time.deltaTime;
                        moveDirection = Quaternion.AngleAxis(angle, Vector3.up) * transform.forward;
                    }

                    OrientTowards(moveDirection);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the pawn inside the close combat circle in 3D close combat. A move that would end
    /// farther than closeCombatRadius from the enemy is shortened to land on the circle at the same
    /// bearing and the pawn's current height, e.g. radius 3, enemy at the origin and a next
    /// position of (4,0,0) give (3,y,0). A dodge reaching the edge ends there unless a transition
    /// is already queued.
    /// </summary>
    public override Vector3 GetEffectiveTranslateVector (Vector3 translateVector) {
        if (!combat2DModeOn && closeCombatModeOn && currentEnemy) {
            Vector3 nextPos = transform.position + translateVector;
            float dist = Helper.GetDistance2DFromPoints (currentEnemy.transform.position, nextPos);
            if ( dist > Tweakables.instance.ccmSettings.closeCombatRadius) {
                Vector3 dir = nextPos - currentEnemy.transform.position;
                dir = new Vector3 (dir.x, 0, dir.z);

                Vector3 nextClampedPos = currentEnemy.transform.position + dir.normalized * (float)Tweakables.instance.ccmSettings.closeCombatRadius;
                nextClampedPos = new Vector3(nextClampedPos.x, transform.position.y, nextClampedPos.z);

                translateVector = nextClampedPos - transform.position;

                if (pawn.pawnStateController.currentState.IsDodging () && !pawn.pawnStateController.currentState.nextStateTriggered) {
                    DodgeEnd ();
                }
            }
        }

        return translateVector;
    }

    public override void ExecuteMove(Vector3 translateVector)
    {
        // In close combat, during a slash other than a charged attack, or in states that cannot
        // fall into a hole, the requested position is snapped to the nearest navmesh or moving
        // platform point within 4 units, and the move is dropped when none is found.
        // lastPositionIsValid keeps the outcome, which OnPawnPlatformOn reads. Other moves pass
        // through unchanged.
        if (GameManager.Instance.closeCombatModeOn ||
            ((pawnStateController.currentState.IsSlashing() && !pawnStateController.currentState.IsSwordChargeAttack()) || !pawnStateController.currentState.CanFallIntoHole()))
        {
            Vector3 requestedPosition = pawn.transform.position + translateVector;
            NavMeshHit navMeshHit = new NavMeshHit();
            if (!useMovingPlatformNavigation)
            {
                lastPositionIsValid = NavMesh.SamplePosition(requestedPosition, out navMeshHit, 4.0f, pawn.navMeshAgent.areaMask);
            }
            else
            {
                lastPositionIsValid = MovingPlatformManager.SamplePosition(requestedPosition, out navMeshHit, pawn, 4.0f);
            }

            if (lastPositionIsValid)
            {
                base.ExecuteMove(navMeshHit.position - pawn.transform.position);
            }
        }
        else
        {
            base.ExecuteMove(translateVector);
        }
    }

    /// <summary>
    /// The press only resets the charge time and stands up or prepares; the slash itself comes on
    /// release.
    /// </summary>
    public void OnSwordWasPressed(Vector3 moveDirection)
    {
        swordChargeTimer = 0.0f;
        if (pawnStateController.currentState.ShouldStandUpOnInput())
        {
            GroundStandUp();
        }
        else if (pawnStateController.currentState.CanPrepareSlash())
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackPrepare);
        }
    }

    /// <summary>
    /// Holding adds to swordChargeTimer; past chargeThresholdTimer SwordChargeStart fires, repeated
    /// calls being ignored while it is pending, and once charging the timer keeps growing for
    /// GetSwordChargeRatio.
    /// </summary>
    public void OnSwordIsPressed(Vector3 moveDirection)
    {
        if (pawnStateController.currentState.CanSwordCharge())
        {
            swordChargeTimer += Time.deltaTime;
            if (swordChargeTimer > Tweakables.instance.mcSettings.chargeThresholdTimer)
            {
                GameEventManager.PlayerSwordCharge();
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.SwordChargeStart);
            }
        }
        else if (pawnStateController.currentState.IsSwordCharging())
        {
            swordChargeTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// The release picks one sword action in priority order: a charged attack when charging, then a
    /// melee or slash, then drawing the sword, then buffering the release for CheckBufferedInput.
    /// </summary>
    public void OnSwordWasReleased(Vector3 moveDirection, bool fromBufferedInput = false)
    {
        if (pawnStateController.currentState.IsSwordCharging())
        {
            // A charged attack zeroes the combo clock, so the next normal slash starts a new
            // combo.
            lastSlashTimeStamp = 0.0f;
            swordChargeTimer += Time.deltaTime;
            // Clamped into the charge window so GetSwordChargeRatio stays between 0 and 1.
            swordChargeTimer = Mathf.Clamp(swordChargeTimer, pawn.swordChargeTimeMin, pawn.swordChargeTimeMax);
            float chargeRatio = GetSwordChargeRatio();

            if (ShouldUseReticleActionDirection())
            {
                moveDirection = currentKMActionDirection;
                OrientTowards(moveDirection);
            }
            SwordChargeAttack(moveDirection, chargeRatio);
        }
        else if (fromBufferedInput || pawnStateController.currentState.CanSlash() || pawnStateController.currentState.CanParry())
        {
            // A slash trigger still pending means this release would repeat it.
            if (IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.TSwordAttack) || IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.TSwordAttackLastComboHit))
            {
                return;
            }
            bool shouldSlash = false;
            bool canSlash = (fromBufferedInput || pawnStateController.currentState.CanSlash());
            // A zero stick direction falls back on the buffered one, or on the facing once the
            // buffer expires.
            moveDirection = GetDirectionWithBuffer(moveDirection);

            // A melee attack on a stunned enemy in range takes precedence: it raises TriggerMelee
            // and no slash is made.
            if (CanTriggerMeleeAttack (currentEnemy)) {
                GameEventManager.TriggerMelee ();
            } else if (canSlash) {
                shouldSlash = true;
            }

            if (shouldSlash)
            {
                // A release within swordSlashBufferTimer of the last slash's end continues the
                // combo and wraps past swordAttackMaxComboCount to 1, e.g. with a maximum of 4 a
                // fifth quick slash becomes ordinal 1. With the flying suit the ordinal is left
                // unchanged.
                float timeSinceLastSlash = Time.time - lastSlashTimeStamp;
                if (!playerPawn.isFlyingSuit)
                {
                    if (timeSinceLastSlash < Tweakables.instance.mcSettings.swordSlashBufferTimer)
                    {
                        slashOrdinalCount++;
                        if (slashOrdinalCount > Tweakables.instance.mcSettings.swordAttackMaxComboCount)
                        {
                            slashOrdinalCount = 1;
                        }
                    }
                    else
                    {
                        slashOrdinalCount = 1;
                    }
                }
                swordChargeRatio = 0.0f;

                GameObject targetGO = null;
                if (currentEnemy != null) {
                    targetGO = currentEnemy.gameObject;
                }

                PrepareSlash(moveDirection, targetGO);

                // The ordinal equal to the maximum plays the last combo hit.
                if (!playerPawn.isFlyingSuit && slashOrdinalCount == Tweakables.instance.mcSettings.swordAttackMaxComboCount )
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackLastComboHit);
                }
                else
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttack);
                }
            }
        }
        else if (pawnStateController.currentState.CanUnsheatheSword())
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.UnsheatheSword);
        }
        else if (pawnStateController.currentState.CanBufferSwordReleased())
        {
            // Too early to act: the release is stored with its time and direction for
            // CheckBufferedInput.
            bufferedInput.inputType = PlayerPawnController.InputType.Sword;
            bufferedInput.inputTime = Time.time;
            bufferedInput.direction = moveDirection;
        }
    }

    /// <summary>
    /// Maps the timer linearly from the min to max charge time onto 0 to 1, e.g. min 0.5, max 1.5
    /// and a timer of 1.0 give 0.5.
    /// </summary>
    public float GetSwordChargeRatio()
    {
        return Mathf.Clamp01((swordChargeTimer - pawn.swordChargeTimeMin) / (pawn.swordChargeTimeMax - pawn.swordChargeTimeMin));
    }

    /// <summary>
    /// Stores the ratio with a floor of 0.01, keeping it above zero at minimum charge. Outside
    /// close combat the pawn snaps to face the enemy when the direction, or its facing when the
    /// direction is zero, falls within the sword aim assist radius.
    /// </summary>
    public void SwordChargeAttack(Vector3 direction, float ratio)
    {
        swordChargeRatio = Mathf.Max(0.01f, ratio);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.SwordChargeAttack);
        if (!closeCombatModeOn)
        {
            bool triggerLook = false;
            if (direction == Vector3.zero)
            {
                triggerLook = IsDirectionWithAimAssistTowardsEnemy(transform.forward, true);
            }
            else
            {
                triggerLook = IsDirectionWithAimAssistTowardsEnemy(direction, true);
            }
            if (triggerLook && currentEnemy != null)
            {
                LookAt(currentEnemy.transform.position);
            }
        }
    }

    /// <summary>
    /// Only a ratio of exactly 1 uses the full charge move; any lower ratio uses the not-full
    /// settings, applied along the current facing.
    /// </summary>
    public void SwordChargeImpulse()
    {
        float chargeRatio = swordChargeRatio;
        MoveSettings moveSettings;
        if (chargeRatio == 1f)
        {
            moveSettings = playerPawn.swordChargeMoveFull;
        }
        else
        {
            moveSettings = playerPawn.swordChargeMoveNotFull;
        }
        impulseReceiver.Move(transform.forward, moveSettings);
    }

    /// <summary>
    /// Only stores the target and direction; OnSlashStart reads them.
    /// </summary>
    public override void PrepareSlash(Vector3 worldSlashInputDirection, GameObject target)
    {
        slashTarget = target;
        slashDirection = worldSlashInputDirection;
    }

    /// <summary>
    /// Decides whether the slash homes on slashTarget, turns the pawn toward the target, the
    /// reticle direction or its facing, and pushes it. When homing, the impulse steps with
    /// distance: under 0.75 gives 100, under 1.6 gives 200, under 2.5 gives 300, beyond that 100
    /// per unit plus 100 with the distance capped by the close combat or arena maximum; e.g.
    /// distance 4 with a cap of 3 gives 400. Without homing the state's own impulse is used.
    /// </summary>
    public override void OnSlashStart()
    {
        bool getTarget = false;
        float distance;
        if (slashTarget) {
            distance = Helper.GetDistance2DFromPoints(slashTarget.transform.position, transform.position);    
        } else {
            distance = playerPawn.swordSlashTargetMaxDistanceArenaMode;
        }
        float sqrTargetMaxDistance = playerPawn.swordSlashTargetMaxDistanceArenaMode;
        float closeCombatMaxDistance = playerPawn.swordSlashTargetMaxDistanceCloseCombatMode;
        if (ShouldTargetSlash (distance)) {
            getTarget = true;
        }

        Vector3 destination;
        if (getTarget)
        {
            destination = slashTarget.transform.position;
        }
        else
        {
            if (ShouldUseReticleActionDirection())
            {
                destination = transform.position + currentKMActionDirection;
            }
            else
            {
                destination = transform.position + transform.forward;
            }
        }

        slashDirection = destination - transform.position;
        // In 2D combat the direction is constrained to the combat plane before being flattened.
        if (combat2DModeOn)
        {
            slashDirection = Helper.GetCombat2dConstrainedDirection (GameManager.Instance.combat2dReference, slashDirection);
        }
        slashDirection = new Vector3(slashDirection.x, 0, slashDirection.z);

        if (slashDirection != Vector3.zero) {
            LookAt(transform.position + slashDirection);
        }

        // A zero direction still pushes the pawn, along its facing.
        Vector3 slashDir = slashDirection;
        if (slashDir == Vector3.zero)
        {
            slashDir = transform.forward; 
        }

        float impulse = pawnStateController.currentState.GetSwordImpulse();
        if (getTarget)
        {
            float currentMaskRadius = Tweakables.instance.ccmSettings.closeCombatRadius;
            if (closeCombatModeOn)
            {
                currentMaskRadius = closeCombatMaxDistance;
            }
            else
            {
                currentMaskRadius = sqrTargetMaxDistance;
            }

            if (distance < 0.75f)
            {
                impulse = 100.0f;
            }
            else if (distance < 1.6f)
            {
                impulse = 200.0f;
            }
            else if (distance < 2.5f)
            {
                impulse = 300.0f;
            }
            else
            {
               float sqrWantedDist = Mathf.Min(distance, currentMaskRadius);
                impulse = sqrWantedDist * 100.0f + 100.0f;
            }
        }

        impulseReceiver.AddImpulse(slashDir, impulse);
    }

    public override int GetCurrentSlashOrdinalCount()
    {
        return slashOrdinalCount;
    }

    /// <summary>
    /// Ordinal 1 gets the first combo impulse, ordinals 2 up to swordAttackMaxComboCount the
    /// regular one, and any higher ordinal the last combo impulse.
    /// </summary>
    public override int GetSwordImpulseForSlash(int ordinal)
    {
        int impulseForSlash = 0;
        if (ordinal == 1)
        {
            impulseForSlash = playerPawn.swordSlashFirstComboImpulse;
        }
        else if (ordinal <= Tweakables.instance.mcSettings.swordAttackMaxComboCount)
        {
            impulseForSlash = playerPawn.swordSlashImpulse;
        }
        else
        {
            impulseForSlash = playerPawn.swordSlashLastComboImpulse;
        }
        return impulseForSlash;
    }

    /// <summary>
    /// The base result is replaced: ordinal 1 plays Slash and every other ordinal SlashCombo.
    /// </summary>
    public override SoundEvent GetSlashSoundEventForSlash(int ordinal)
    {
        var soundEvent = base.GetSlashSoundEventForSlash(ordinal);
        if (ordinal == 1)
        {
            soundEvent = SoundEvent.Slash;
        }
        else
        {
            soundEvent = SoundEvent.SlashCombo;
        }

        return soundEvent;
    }

    /// <summary>
    /// The end of a normal slash opens the combo window; a charged attack leaves the 0 set on its
    /// release, so the next slash starts a new combo.
    /// </summary>
    public override void OnSlashAttackExit()
    {
        if (!pawnStateController.currentState.IsSwordChargeAttack())
        {
            lastSlashTimeStamp = Time.time;
        }
    }

    private void OnParryWasPressed()
    {
        if (pawnStateController.currentState.CanParry())
        {
            Parry (transform.forward);
        }
    }
    
    /// <summary>
    /// Ends a parry once playerPawn.parryTime has passed since Parry stored timeParry.
    /// </summary>
    private void ProcessParry()
    {
        if (pawn.pawnStateController.currentState.IsParrying() && Time.time - timeParry > playerPawn.parryTime)
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryEnd);
        }
    }
    
    public void Parry(Vector3 parryDirection)
    {
        OrientTowards(parryDirection);
        timeParry = Time.time;
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryStart);
    }

    /// <summary>
    /// True when the enemy is within parryDistanceThreshold, the pawn lies within
    /// parryAngleTreshold of the enemy's facing, and the pawn faces the enemy within the same
    /// angle; a null enemy gives false. E.g. with a threshold of 45, an enemy facing the pawn
    /// straight on while the pawn faces it back gives 0 and 0 degrees and passes.
    /// </summary>
    private bool CanParryEnemey(Pawn enemy)
    {
        bool parry = true;

        if (enemy == null)
        {
            return false;
        }

        Vector3 enemyPostion = enemy.transform.position;
        Vector3 enemyForward = enemy.transform.forward;
        Vector3 dir = transform.position - enemyPostion;
        float distance = dir.magnitude;
        if (distance > Tweakables.instance.mcSettings.parryDistanceThreshold)
        {
            return false;
        }

        float angle = Vector3.Angle(enemyForward, dir);
        if (angle > Tweakables.instance.mcSettings.parryAngleTreshold)
        {
            return false;
        }

        float angle2 = Vector3.Angle(transform.forward, -dir);
        if (angle2 > Tweakables.instance.mcSettings.parryAngleTreshold)
        {
            return false;
        }

        return parry;
    }

    public float GetParryStartDate()
    {
        return timeParry;
    }

    /// <summary>
    /// A press during a sword or gun charge fires DodgeChargeStart at once. In every case
    /// dodgeTimer ends at 0, so hold time counts from this press.
    /// </summary>
    public void OnDodgeWasPressed(Vector3 moveDirection)
    {
        if (pawnStateController.currentState.IsSwordCharging() ||
             pawnStateController.currentState.IsGunCharging())
        {
            dodgeTimer = Tweakables.instance.mcSettings.chargeThresholdTimer;
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.DodgeChargeStart);
        }
        dodgeTimer = 0;
    }

    /// <summary>
    /// Holding adds to dodgeTimer while a dodge charge is allowed and not yet running; past
    /// chargeThresholdTimer DodgeChargeStart fires. During the charge the pawn turns toward the
    /// reticle direction when it applies.
    /// </summary>
    public void OnDodgeIsPressed(Vector3 moveDirection)
    {
        if (CanDodge() && pawnStateController.currentState.CanDodgeCharge() && !pawnStateController.currentState.IsDodgingCharge())
        {
            dodgeTimer += Time.deltaTime;
            if (dodgeTimer > Tweakables.instance.mcSettings.chargeThresholdTimer)
            {
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.DodgeChargeStart);
            }
        }

        if (pawnStateController.currentState.IsDodgingCharge() && ShouldUseReticleActionDirection())
        {
            OrientTowards(currentKMActionDirection);
        }
    }

    /// <summary>
    /// Release performs the dodge when allowed. Direction priority: the reticle action direction,
    /// else the stick with buffering, where an idle stick outside close combat uses
    /// arenaDodgeDirection; a zero result becomes the facing inside Dodge.
    /// </summary>
    public void OnDodgeWasReleased(Vector3 moveDirection)
    {
        if (CanDodge()) {
            dodgeTimer += Time.deltaTime;
            if (moveDirection == Vector3.zero && !closeCombatModeOn)
            {
                moveDirection = arenaDodgeDirection;
            }

            Vector3 dir;
            if (ShouldUseReticleActionDirection())
            {
                dir = currentKMActionDirection;
            }
            else
            {
                dir = GetDirectionWithBuffer(moveDirection);
            }
            Dodge(dir, dodgeTimer);
        }
    }

    /// <summary>
    /// Fires the normal or charged dodge trigger, then works out the destination. Distance
    /// interpolates between the mode's min and max by the charge ratio. In close combat with an
    /// enemy, sideways input farther than dodgeCloseCombatDestinationMinDistance becomes an arc
    /// around the enemy that ProcessDodge resolves; closer sideways input targets a point at that
    /// minimum distance rotated by the side angle; front and back move straight toward or away,
    /// limited to end within the close combat circle. Otherwise the pawn turns and dodges straight.
    /// </summary>
    public void Dodge(Vector3 direction, float dodgeTimer_)
    {
        Vector3 destination = Vector3.zero;
        lastSlashTimeStamp = 0.0f;

        if (pawnStateController.currentState.IsDodgingCharge())
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.TDodgeChargeExecute);
        }
        else
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.Dodge);
        }

        GameEventManager.DodgeStart(gameObject);

        float chargeRatio = 0.0f;
        float dodgeDistance = 0.0f;

        isDodgeCircular = false;
        isLastCloseCombatDodgeBack = false;

        chargeRatio = GetCurrentDodgeRatio(closeCombatModeOn);
        if (pawn != null)
        {
            pawn.UpdateEvent(EventHash.MC.DodgeCharge, chargeRatio);
        }
        dodgeDistance = GetDodgeDistance(chargeRatio, closeCombatModeOn);

        if (closeCombatModeOn && currentEnemy != null)
        {
            // v1 points flat from the pawn to the enemy, v1Inv from the enemy to the pawn.
            Vector3 v1 = Helper.GetFlatVectorBetweenPoints(transform.position, currentEnemy.transform.position);
            Vector3 v1Inv = -v1;
            float distToEnemy = v1Inv.magnitude;
            DirectionPath dodgeDirection = GetRelativeDirection(v1, direction);
            float dodgeCircularSign = GetDodgeCircularSign(transform.position, currentEnemy.transform.position, direction);

            isDodgeCircular = false;
            if (dodgeDirection == DirectionPath.Left || dodgeDirection == DirectionPath.Right)
            {
                if (distToEnemy > playerPawn.dodgeCloseCombatDestinationMinDistance)
                {
                    isDodgeCircular = true;
                }
                else
                {
                    isDodgeCircular = false;
                }
            }

            if (isDodgeCircular)
            {
                dodgeCircularInfo.destinationCalculated = false;
                // Arc length is radius times the side angle in radians, e.g. 4 units away at 45
                // degrees gives about 3.14.
                dodgeCircularInfo.distanceToMove = distToEnemy * (Mathf.Deg2Rad * GetDodgeCloseCombatSideAngle(chargeRatio));
                dodgeCircularInfo.pivot = currentEnemy.transform.position;
                dodgeCircularInfo.radius = distToEnemy;
                dodgeCircularInfo.sign = dodgeCircularSign;
                frameMovementToExecute = Vector3.zero;
            }
            else
            {
                if (dodgeDirection == DirectionPath.Left || dodgeDirection == DirectionPath.Right)
                {
                    // The enemy-to-pawn vector at the minimum distance is rotated by
                    // dodgeCloseCombatSideAngle toward the dodge side; direction and distance are
                    // then recomputed from the pawn to that point.
                    Vector3 delta = v1Inv.normalized * playerPawn.dodgeCloseCombatDestinationMinDistance;
                    delta = Quaternion.AngleAxis(playerPawn.dodgeCloseCombatSideAngle * dodgeCircularSign, Vector3.up) * delta;
                    direction = currentEnemy.transform.position + delta - transform.position;
                    dodgeDistance = direction.magnitude;
                    direction.Normalize();
                }
                else if (dodgeDirection == DirectionPath.Front)
                {
                    // A front dodge may pass the enemy but is limited to closeCombatRadius plus
                    // the current distance, which ends on the circle's far side.
                    direction = v1.normalized;
                    if (!GameManager.Instance.combat2DOn)
                    {
                        dodgeDistance = Mathf.Min(dodgeDistance, Tweakables.instance.ccmSettings.closeCombatRadius + Helper.GetDistance2DFromPoints(currentEnemy.transform.position, pawn.transform.position));
                    }
                }
                else
                {
                    // A back dodge is limited to closeCombatRadius minus the current distance,
                    // e.g. radius 5 at 3 units away allows 2, ending on the circle.
                    direction = v1Inv.normalized;
                    if (!GameManager.Instance.combat2DOn)
                    {
                        dodgeDistance = Mathf.Min(dodgeDistance, Tweakables.instance.ccmSettings.closeCombatRadius - Helper.GetDistance2DFromPoints(currentEnemy.transform.position, pawn.transform.position));
                    }
                    isLastCloseCombatDodgeBack = true;
                }
                destination = transform.position + direction * dodgeDistance;
            }
        }
        else
        {
            if (direction == Vector3.zero)
            {
                direction = transform.forward;
            }
            OrientTowards(direction);
            destination = transform.position + direction * dodgeDistance;
        }

        // Only a backward close combat dodge keeps the back dodge time that DodgeEnd will set.
        if (!isLastCloseCombatDodgeBack)
        {
            lastCloseCombatDodgeBackTime = 0.0f;
        }

        // Arc dodges get their destination in ProcessDodge. Straight ones are shortened by
        // GetEffectiveDodgeDestination, kept on the 2D plane in 2D combat, and assigned through
        // the setter, which also searches for navigable ground in close combat.
        if (!isDodgeCircular)
        {
            dodgeDestination = GetEffectiveDodgeDestination(transform.position, destination);
            if (combat2DModeOn)
            {
                dodgeDestination = Helper.GetCombat2dConstrainedPosition(GameManager.Instance.combat2dReference, dodgeDestination);
            }
            _lastDodgePosition = transform.position;
        }
    }

    /// <summary>
    /// The reticle drives actions only with mouse and keyboard, Normal control, the user setting
    /// on, outside close combat, and a nonzero reticle direction, which is zero whenever an aim
    /// axis was used this frame.
    /// </summary>
    private bool ShouldUseReticleActionDirection()
    {
        bool shouldUseReticleActionDirection = false;
        if (UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard && 
            controlType == ControlType.Normal && 
            SettingsManager.Instance.Data._inputSettings.UseReticleForActionDirection &&
            !closeCombatModeOn &&
            !Helper.IsZero(currentKMActionDirection))
        {
            shouldUseReticleActionDirection = true;
        }
        return shouldUseReticleActionDirection;
    }

    /// <summary>
    /// A ratio of exactly 0, a partial charge and a full charge each use their own side angle.
    /// </summary>
    private float GetDodgeCloseCombatSideAngle(float chargeRatio) 
    {
        float dodgeSideAngle = 0;
        if (chargeRatio == 0)
        {
            dodgeSideAngle = playerPawn.dodgeCloseCombatSideAngle;
        }
        else if (chargeRatio < 1f)
        {
            dodgeSideAngle = playerPawn.dodgeChargeNotFullCloseCombatSideAngle;
        }
        else
        {
            dodgeSideAngle = playerPawn.dodgeChargeFullCloseCombatSideAngle;
        }
        return dodgeSideAngle;
    }

    /// <summary>
    /// Requires the cooldown since the last dodge end to have passed, a state that allows dodging,
    /// and no hit reaction trigger pending.
    /// </summary>
    private bool CanDodge()
    {
        bool canDodge = false;
        if (timeSinceLastDodge > Tweakables.instance.mcSettings.dodgeCooldownTimer && pawn.pawnStateController.currentState.CanDodge())
        {
            if (!IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.ReceiveHit) && !IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.THitGround))
            {
                canDodge = true;
            }
        }
        return canDodge;
    }

    /// <summary>
    /// Returns to idle and restarts the dodge cooldown; a backward close combat dodge also records
    /// its end time.
    /// </summary>
    public void DodgeEnd()
    {
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
        timeSinceLastDodge = 0;
        if (isLastCloseCombatDodgeBack)
        {
            lastCloseCombatDodgeBackTime = Time.time;
        }
        if (DebugDodgeDestination.DebugDodgeDestinationActive)
        {
            DebugDodgeDestination.DisplayDodgeDestination(transform.position, characterController.radius, Color.blue, 2f);
        }
    }

    public void OnDodgingEnter()
    {
        SetCollisionForDodgeStart();
        if (dodgeVfxHandler)
        {
            dodgeVfxHandler.Activate(true);
        }
    }

    public void OnDodgingExit()
    {
        SetCollisionForDodgeEnd();
        if (dodgeVfxHandler)
        {
            dodgeVfxHandler.Activate(false);
        }
    }
    /// <summary>
    /// While a close combat dodge is charging with sideways input, shows the dodge shape where the
    /// arc dodge would end at the current charge; in every other case the shape is hidden. Acts
    /// only when the indicator exists, is active, and close combat has an enemy.
    /// </summary>
    private void ProcessDodgeIndicator(Vector3 direction)
    {
        if (dodgeIndicator != null && currentEnemy != null && closeCombatModeOn && dodgeIndicator.gameObject.activeSelf)
        {
            bool isVisible = false;
            if (pawnStateController.currentState.IsDodgingCharge())
            {
                if (direction != Vector3.zero)
                {
                    var dodgeDirection = GetRelativeDirection(transform.position, currentEnemy.transform.position, direction);
                    if (dodgeDirection == DirectionPath.Left || dodgeDirection == DirectionPath.Right)
                    {
                        float dist = Helper.GetDistance2DFromPoints(transform.position, currentEnemy.transform.position);
                        float chargeRatio = GetCurrentDodgeRatio(true);
                        float sideDist = dist * (Mathf.Deg2Rad * GetDodgeCloseCombatSideAngle(chargeRatio));
                        float dodgeCircularSign = GetDodgeCircularSign(transform.position, currentEnemy.transform.position, direction);
                        Vector3 destination = GetCircularDodgeDestination(sideDist, Tweakables.instance.mcSettings.swordAttackBackAngleThreshold, transform.position, currentEnemy.transform.position, Helper.GetDistance2DFromPoints(transform.position, currentEnemy.transform.position), dodgeCircularSign);
                        dodgeIndicator.DodgeShape.gameObject.SetActive(true);
                        dodgeIndicator.SetDodgeShapePosition(destination);
                        isVisible = true;
                    }
                }
            }
            if (!isVisible)
            {
                dodgeIndicator.DodgeShape.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clamps dodgeTimer into the charge window of close combat or normal mode.
    /// </summary>
    private float GetCurrentEffectiveDodgeTimer(bool closeModeCombat)
    {
        return Mathf.Clamp(dodgeTimer, closeModeCombat ? playerPawn.closeCombatDodgeChargeTimeMin : playerPawn.dodgeChargeTimeMin, closeModeCombat ? playerPawn.closeCombatDodgeChargeTimeMax : playerPawn.dodgeChargeTimeMax);
    }

    /// <summary>
    /// Returns (clamped timer minus min) divided by (max minus min), e.g. min 0.2, max 1.2 and a
    /// timer of 0.7 give 0.5; any timer at or below min gives 0.
    /// </summary>
    private float GetCurrentDodgeRatio(bool closeCombat)
    {
        float effectiveDodgeChargeTimer = GetCurrentEffectiveDodgeTimer(closeCombat);
        float min = 0;
        float max = 0;
        if (closeCombat)
        {
            min = playerPawn.closeCombatDodgeChargeTimeMin;
            max = playerPawn.closeCombatDodgeChargeTimeMax;
        }
        else
        {
            min = playerPawn.dodgeChargeTimeMin;
            max = playerPawn.dodgeChargeTimeMax;
        }
        return (effectiveDodgeChargeTimer - min) / (max - min);
    }

    public float GetCurrentDodgeRatio()
    {
        return GetCurrentDodgeRatio(closeCombatModeOn);
    }

    /// <summary>
    /// Linear in the ratio, e.g. distances 3 to 7 at ratio 0.5 give 5.
    /// </summary>
    private float GetDodgeDistance(float chargeRatio, bool closeCombat)
    {
        float min = 0;
        float max = 0;
        if (closeCombat)
        {
            min = playerPawn.closeCombatDodgeChargeDistanceMin;
            max = playerPawn.closeCombatDodgeChargeDistanceMax;
        }
        else
        {
            min = playerPawn.dodgeChargeDistanceMin;
            max = playerPawn.dodgeChargeDistanceMax;
        }

        return min + chargeRatio * (max - min);
    }

    /// <summary>
    /// Sign of the vertical part of the cross product between the enemy-to-pawn vector and the move
    /// direction. E.g. a pawn north of the enemy with input to the east gives +1, and a positive
    /// rotation about up in GetCircularDodgeDestination carries the pawn east around the enemy.
    /// </summary>
    private float GetDodgeCircularSign(Vector3 dodgerPosition, Vector3 pivot, Vector3 moveDirection)
    {
        Vector3 relativeDir = Helper.GetFlatVectorBetweenPoints(pivot, dodgerPosition);
        Vector3 cross = Vector3.Cross(relativeDir, moveDirection);
        float dodgeCircularSign = 1.0f;
        if (cross.y < 0)
        {
            dodgeCircularSign = -1.0f;
        }
        return dodgeCircularSign;
    }

    /// <summary>
    /// Turns the arc length into an angle (length over radius, in radians, then degrees), applies
    /// the sign, and rotates the pivot-to-position vector by it at the radius less 0.05. Because it
    /// starts from the current position, ProcessDodge can call it each frame for one step. E.g.
    /// radius 4 and length 3.14 rotate about 45 degrees.
    /// </summary>
    public Vector3 GetCircularDodgeDestination(float dodgeDistance, float maxDodgeAngle, Vector3 currentPosition, Vector3 pivot, float radius, float sign)
    {
        Vector3 relativeDir =  Helper.GetFlatVectorBetweenPoints(pivot, currentPosition);

        float currentRadius = radius;
        float arcAngle = dodgeDistance / currentRadius;
        float angleToRotate = Mathf.Rad2Deg * arcAngle;
        angleToRotate *= sign;
        float dist = currentRadius - 0.05f;
        Vector3 relativeDelta = Quaternion.AngleAxis(angleToRotate, Vector3.up) * (relativeDir.normalized * dist);
        Vector3 destination = pivot + relativeDelta;
        return destination;
    }

    /// <summary>
    /// Sweeps the character capsule against the dodgeable layer along the move; on a hit it returns
    /// 95 percent of the distance to the hit along that direction, otherwise the full offset. The
    /// capsule ends are the bottom and top sphere centres derived from the controller's center,
    /// height and radius.
    /// </summary>
    public Vector3 GetValidDodgeMove(Vector3 startPoint, Vector3 endPoint)
    {
        Vector3 point1 = transform.position + characterController.center + Vector3.up * (-characterController.height * 0.5f + characterController.radius);
        Vector3 point2 = point1 + Vector3.up * (characterController.height - characterController.radius * 2.0f);

        RaycastHit hitInfo;

        if (Physics.CapsuleCast(point1, point2, characterController.radius, (endPoint - startPoint).normalized, out hitInfo, (endPoint - startPoint).magnitude, 1 << LayerMask.NameToLayer(NORRELIAStrings.layerDodgeable)))
        {
            if (debugDodge)
            {
                UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(startPoint + (endPoint - startPoint).normalized * hitInfo.distance, characterController.radius, Color.magenta);
            }
            if (DebugDodgeDestination.DebugDodgeDestinationActive)
            {
                DebugDodgeDestination.DisplayDodgeDestination(startPoint + (endPoint - startPoint).normalized * hitInfo.distance, characterController.radius, Color.magenta, 2);
            }
            return (endPoint - startPoint).normalized * hitInfo.distance * 0.95f;
        }
        return endPoint - startPoint;
    }

    /// <summary>
    /// True when the capsule, shifted by the move, overlaps nothing on the dodgeable layer.
    /// </summary>
    public bool NextDodgeMoveValid(Vector3 nextDodgeMove)
    {
        Vector3 point1 = transform.position + characterController.center + Vector3.up * (-characterController.height * 0.5f + characterController.radius);
        Vector3 point2 = point1 + Vector3.up * (characterController.height - characterController.radius * 2.0f);

        point1 += nextDodgeMove;
        point2 += nextDodgeMove;

        if (debugDodge)
        {           
            Color c = Physics.CheckCapsule(point1, point2, characterController.radius, 1 << LayerMask.NameToLayer(NORRELIAStrings.layerDodgeable)) ? Color.red : Color.green;
            UnitySingleton<GizmosHelper>.Instance.DrawPersistantCapsule(point1, point2, characterController.radius, c);
        }
        return !Physics.CheckCapsule(point1, point2, characterController.radius, 1 << LayerMask.NameToLayer(NORRELIAStrings.layerDodgeable));
    }

    /// <summary>
    /// A valid destination is returned unchanged. Otherwise, when CheckPath reports a blocking hit,
    /// close combat first tries a point just past the blocker's character controller: distance to
    /// its owner plus 1.1 times the two radii. Failing that, the destination is pulled back to the
    /// hit distance minus 1.1 character radii, e.g. a hit at 3 with radius 0.5 gives 2.45.
    /// </summary>
    public Vector3 GetEffectiveDodgeDestination(Vector3 origin, Vector3 destination)
    {
        if (!CheckValidPawnPosition(destination))
        {
            RaycastHit hit;
            if (!CheckPath(destination, out hit))
            {
                Vector3 delta = destination - origin;
                bool found = false;
                if (closeCombatModeOn)
                {
                    GameObject owner = Helper.GetGameplayObjectOwner (hit.transform.gameObject);
                    if (owner) {
                        CharacterController cc = owner.GetComponent<CharacterController>();
                        if (cc) {
                            float distToCCOwner = (cc.transform.position - origin).magnitude;
                            float dist = distToCCOwner + (cc.radius + characterController.radius) * 1.1f;                        
                            Vector3 dest = origin + delta.normalized * dist;
                            if (CheckValidPawnPosition(dest))
                            {
                                destination = dest;
                                found = true;
                            }
                        }
                    }
                }
                if(!found)
                {
                    float dist = hit.distance - characterController.radius * 1.1f;
                    destination = origin + delta.normalized * dist;
                }
            }
        }
        return destination;
    }
    #endregion

    #region ColliderManagement
    /// <summary>
    /// Tells the collision manager the pawn is dodging and removes its navmesh obstacle; the dodge
    /// end restores both.
    /// </summary>
    public void SetCollisionForDodgeStart()
    {
        UnitySingleton<PawnsCollisionManager>.Instance.OnMCDodge (true);

        if (pawn.navMeshObstacle != null)
        {
            pawn.navMeshObstacle.enabled = false;
        }
    }

    public void SetCollisionForDodgeEnd()
    {
        UnitySingleton<PawnsCollisionManager>.Instance.OnMCDodge (false);
        if (pawn.navMeshObstacle != null)
        {
            pawn.navMeshObstacle.enabled = true;
        }
    }
    #endregion

    #region ProcessMethods
    /// <summary>
    /// Moves an active dodge toward dodgeDestination at dodgeSpeed, measured on the horizontal
    /// plane, and calls DodgeEnd within 0.1 units. Arc dodges step by rotating around the pivot by
    /// the frame distance; straight ones move along the line. When the destination was flagged as
    /// overlapping, each step is tested, and a blocked step moves only up to the obstacle and ends
    /// the dodge.
    /// </summary>
    private void ProcessDodge()
    {
        // Frames without elapsed time make no progress.
        if ( Time.deltaTime == 0 )
        {
            return;
        }
        if (!pawnStateController.currentState.nextStateTriggered && pawn.damageable.hp > 0 && pawnStateController.currentState.IsDodging())
        {
            // The arc destination is computed once, from the pawn's position on the first dodging
            // frame.
            if (isDodgeCircular && !dodgeCircularInfo.destinationCalculated)
            {
                dodgeDestination = GetCircularDodgeDestination(dodgeCircularInfo.distanceToMove, Tweakables.instance.mcSettings.swordAttackBackAngleThreshold, transform.position, dodgeCircularInfo.pivot, dodgeCircularInfo.radius, dodgeCircularInfo.sign);
                dodgeCircularInfo.destinationCalculated = true;
            }

            Vector3 toDest = dodgeDestination - transform.position;
            toDest = new Vector3(toDest.x, 0, toDest.z);
            float distToDest = toDest.magnitude;
            if (distToDest < 0.1f)
            {
                DodgeEnd();
            }
            else
            {
                bool overshot = false;
                // E.g. speed 20 and deltaTime 0.02 move 0.4; with 0.3 left the step is 0.3 and
                // marked as the last.
                float moveAmount = playerPawn.dodgeSpeed * Time.deltaTime;
                if (moveAmount > distToDest)
                {
                    moveAmount = distToDest;
                    overshot = true;
                }
                Vector3 frameMove;
                if (isDodgeCircular)
                {
                    Vector3 destinationNow;
                    if (overshot)
                    {
                        destinationNow = dodgeDestination;
                    }
                    else
                    {
                        destinationNow = GetCircularDodgeDestination(moveAmount, Tweakables.instance.mcSettings.swordAttackBackAngleThreshold, transform.position, dodgeCircularInfo.pivot, dodgeCircularInfo.radius, dodgeCircularInfo.sign);
                    }
                    frameMove = Helper.GetFlatVectorBetweenPoints(transform.position, destinationNow);
                }
                else
                {
                    Vector3 oneMove = toDest.normalized;
                    frameMove = oneMove * moveAmount;
                }

                if (_dodgeFrameCheck && !NextDodgeMoveValid(frameMove))
                {
                    if (debugDodge)
                    {
                        UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(_lastDodgePosition, characterController.radius, Color.yellow);
                    }
                    // base.ExecuteMove skips this class's navmesh snapping, so dodge steps move
                    // exactly as computed.
                    base.ExecuteMove(GetValidDodgeMove(transform.position, transform.position + frameMove));
                    DodgeEnd();
                }
                else
                {
                    if (DebugDodgeDestination.DebugDodgeDestinationActive)
                    {
                        DebugDodgeDestination.DisplayDodgeDestination(_lastDodgePosition, characterController.radius, Color.yellow, 2f);
                        DebugDodgeDestination.DisplayDodgeDestination(transform.position + frameMove, characterController.radius, Color.green, 2f);
                    }
                    base.ExecuteMove(frameMove);
                }
                _lastDodgePosition = transform.position + frameMove;
            }
        }
    }

    /// <summary>
    /// Strafe aiming in ResidentEvil control: horizontal aim turns the pawn at
    /// thirdPersonRotationSpeed degrees per second, and small input with the enemy in view snaps to
    /// the old aim assist. The animator aim angle is set to 0 while the body itself turns.
    /// </summary>
    public void OnInputCameraRotate(float aimX, float aimY)
    {
        Vector3 aimDirection;
        float angle = aimX * playerPawn.thirdPersonRotationSpeed * Time.deltaTime;
        aimDirection = Quaternion.AngleAxis(angle, Vector3.up) * transform.forward;

        if (Mathf.Abs(aimX) < playerPawn.thirdPersonStickAssistedAimThreshold && IsEnemyInLineOfSight())
        {
            aimDirection = GetAssistedAimDirection(aimDirection);
        }

        OrientTowards(aimDirection);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.AimAngleDegrees, 0.0f);
    }

    public void OnInputGunAim(Vector3 aimDirection)
    {
        if (pawnStateController.currentState.CanAimGun())
        {
            if (Tweakables.instance.aimingSettings.useNewSystem)
            {
                aimDirection = GetAssistedAimDirectionEx(aimDirection);
                SetLineRenderer(1, transform.position, transform.position + aimDirection.normalized * 10f);

                aimDirection = GetSmoothedAimDirection(aimDirection);
                SetLineRenderer(2, transform.position, transform.position + aimDirection.normalized * 10f);
            }
            else
            {
                aimDirection = GetAssistedAimDirection(aimDirection);
            }

            lastAimDirection = aimDirection;
            AimGun(aimDirection);
        }
        else if (pawnStateController.currentState.CanUnsheatheGun())
        {
            if (aimDirection != Vector3.zero)
            {
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.UnsheatheGun);
            }
            else
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, false);
            }
        }
        else
        {
            SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, false);
        }
    }

    /// <summary>
    /// A zero aim keeps aiming only while the laser is on and reflects charge idle in
    /// IsChargeAiming. A nonzero aim sets aiming or charge aiming by state, then moves the animator
    /// aim angle toward the wanted angle by at most GetMaxAimTurnSpeed per second. Beyond
    /// maxAimAngleLeft or maxAimAngleRight the angle stays at the limit and the body turns by the
    /// excess; arenaDodgeDirection follows the result.
    /// </summary>
    private void AimGun(Vector3 aimDirection)
    {
        if (aimDirection == Vector3.zero)
        {
            if (pawnStateController.currentState.IsGunChargingStart())
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, false);
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, false);
            }
            else
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, IsLaserEnabled());
                if (pawnStateController.currentState.IsGunChargingIdle())
                {
                    SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, true);
                }
                else
                {
                    SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, false);
                }
            }
        }
        else
        {
            if (pawnStateController.currentState.IsGunChargingStart())
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, false);
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, false);
            }
            else if (pawnStateController.currentState.IsGunChargingIdle())
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, true);
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, false);
            }
            else
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsAiming, true);
                SetAnimParameter(UnitySingleton<HashManager>.Instance.IsChargeAiming, false);
            }

            float angle = Helper.GetOrientedAngleDegrees(transform.forward, aimDirection);

            float diffAngleDegrees = angle - lastAimAngleDegrees;

            // The change is clamped per frame with its sign kept, e.g. from 50 toward 80 with a
            // limit of 20 this frame gives 70.
            diffAngleDegrees = Mathf.Min(Mathf.Abs(diffAngleDegrees), GetMaxAimTurnSpeed() * Time.deltaTime) * Mathf.Sign(diffAngleDegrees);
            angle = lastAimAngleDegrees + diffAngleDegrees;
            lastAimAngleDegrees = angle;

            // Strictly inside the limits the angle is used as is.
            if (angle == 0 || (angle < 0 && angle > maxAimAngleLeft || angle > 0 && angle < maxAimAngleRight ))
            {
                // Do nothing
            }
            else
            {
                // E.g. a right limit of 60 and angle 70 set the animator to 60 and turn the body
                // 10 degrees.
                float delta = 0.0f;
                if (angle > 0)
                {
                    delta = angle - maxAimAngleRight;
                    angle = maxAimAngleRight;
                }
                else
                {
                    delta = angle - maxAimAngleLeft;
                    angle = maxAimAngleLeft;
                }
                
                Vector3 newAimDirection = (Quaternion.AngleAxis(delta, Vector3.up) * transform.forward);
                LookAt(pawn.transform.position + newAimDirection);
            }
            lastAimAngleDegrees = angle;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.AimAngleDegrees, angle);
            arenaDodgeDirection = Quaternion.AngleAxis(angle, Vector3.up) * transform.forward;
        }
    }

    /// <summary>
    /// A state that cannot charge shoots on the press; chargeable states wait for hold or release.
    /// </summary>
    private void OnShootWasPressed(Vector3 aimDirection)
    {
        gunChargeTimer = 0.0f;
        if (!pawnStateController.currentState.CanGunCharge())
        {
            pawnStateController.currentState.OnShoot();
        }
    }

    /// <summary>
    /// Holding starts a charge where possible, and the charge time grows only in the charge idle
    /// state.
    /// </summary>
    private void OnShootIsPressed(Vector3 aimDirection)
    {
        if (pawnStateController.currentState.CanGunCharge() && !pawnStateController.currentState.IsGunCharging())
        {
             SetAnimTrigger(UnitySingleton<HashManager>.Instance.GunChargeStart);
        }

        if ( pawnStateController.currentState.IsGunChargingIdle())
        {
            gunChargeTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Releasing during charge start cancels to idle; during a charge the capped time sets the
    /// ratio and a charged shot fires; otherwise the state shoots normally.
    /// </summary>
    private void OnShootWasReleased(Vector3 aimDirection)
    {
        if (pawnStateController.currentState.IsGunChargingStart())
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
        }
        else if (pawnStateController.currentState.IsGunCharging())
        {
            gunChargeTimer += Time.deltaTime;
            gunChargeTimer = Mathf.Min(gunChargeTimer, playerPawn.shootChargeTimeMax);

            float chargeRatio = GetGunChargeRatio();
            Vector3 dir = GetDirectionWithBuffer(aimDirection, false);
            GunChargeShoot(dir, chargeRatio);
        }
        else
        {
            pawnStateController.currentState.OnShoot();
        }
    }

    /// <summary>
    /// E.g. a maximum of 2 and a timer of 1.5 give 0.75.
    /// </summary>
    public float GetGunChargeRatio()
    {
        return Mathf.Clamp01(gunChargeTimer / playerPawn.shootChargeTimeMax);
    }

    public bool CanShootContinuousBullet()
    {
        return Time.time - shootContinuousTimeLastBullet > shootContiniousIntervalTime;
    }

    public override void ShootContinuousStart()
    {
        shootContinuousOn = true;
    }

    public override void ShootContinuousEnd()
    {
        shootContinuousOn = false;
        shootContinuousEndTimeStamp = Time.time;
    }

    /// <summary>
    /// Fires one uncharged bullet per interval while continuous fire is on.
    /// </summary>
    private void ProcessContinuousShoot()
    {
        if (shootContinuousOn)
        {
            if (CanShootContinuousBullet())
            {
                shootContinuousTimeLastBullet = Time.time;
                ShootProjectile(0.0f);
            }
        }
    }

    private void GunChargeShoot(Vector3 direction, float shootChargeRatio)
    {
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.GunChargeShoot);
        ShootCharge(shootChargeRatio);
    }

    /// <summary>
    /// Shoots along the flattened forward of the gun bone.
    /// </summary>
    private void ShootProjectile(float chargeRatio = 0.0f)
    {
        Vector3 dirShoot = new Vector3(gunLocator.transform.forward.x, 0, gunLocator.transform.forward.z);
        dirShoot.Normalize();

        // An uncharged shot waits while the muzzle is more than 5 degrees off the last aim, e.g.
        // still turning 8 degrees away; clearing the interval clock lets the next frame try again
        // at once.
        if (chargeRatio == 0.0f && lastAimDirection != Vector3.zero)
        {
            float shootVectorAimDeltaAngle = Vector3.Angle(lastAimDirection, dirShoot);
            if (shootVectorAimDeltaAngle > 5.0f)
            {
                shootContinuousTimeLastBullet = 0.0f;
                return;
            }
        }

        if (chargeRatio == 0.0f)
        {
            InstantShoot(dirShoot);
        }
        else
        {
            ChargedShoot(dirShoot, chargeRatio);
        }
    }

    /// <summary>
    /// Takes a pooled bullet and fires it from the instant shot locator.
    /// </summary>
    protected virtual void InstantShoot(Vector3 direction)
    {
        var bullet = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(BulletPrefab);
        bullet.Init(pawn, GetCurrentInstantShootGunLocator().position, direction);
        bullet.Trigger();
        GameEventManager.ShootProjectile(gameObject, false);
    }

    protected virtual Transform GetCurrentInstantShootGunLocator()
    {
        return gunLocator;
    }

    /// <summary>
    /// Ratios below 1 use the not-full prefab. The pooled bullet's property list is cleared and
    /// given a single high velocity property.
    /// </summary>
    protected virtual void ChargedShoot(Vector3 direction, float chargeRatio)
    {
        GameObject prefab;
        if (chargeRatio < 1.0f)
        {
            prefab = BulletChargeNotFullPrefab;
        }
        else
        {
            prefab = BulletChargeFullPrefab;
        }
        Projectile bullet = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(prefab);
        bullet.Init(pawn, gunLocator.position, direction);

        HighVelocityProjectileProperty hvProperty = UnitySingleton<PoolManager>.Instance.GetNewBehaviour<HighVelocityProjectileProperty>();
        hvProperty.Init(bullet);
        // Cleared first because the bullet comes from a pool and may still hold properties from an
        // earlier use.
        bullet.properties.Clear();
        bullet.properties.Add (hvProperty);

        bullet.Trigger();
        GameEventManager.ShootProjectile(gameObject, true);
    }


    private void ShootCharge(float shootChargeRatio)
    {
        if (pawn != null)
        {
            pawn.UpdateEvent(EventHash.MC.GunCharge, shootChargeRatio);
        }
        ShootProjectile(shootChargeRatio);
    }

    private void OnBoostChargeWasPressed()
    {
        ProcessBoostChargeStart();
    }

    private void OnBoostChargeIsPressed()
    {
        ProcessBoostChargeStart();
    }

    private void OnBoostChargeWasReleased()
    {
    }

    /// <summary>
    /// Boost charging only starts in close combat and when the state allows it.
    /// </summary>
    private void ProcessBoostChargeStart()
    {
        if (closeCombatModeOn && pawnStateController.currentState.CanBoostCharge())
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.TBoostChargeStart);
        }
    }

    /// <summary>
    /// The squared stick length is compared with the squared move threshold, e.g. a threshold of
    /// 0.3 becomes 0.09; mouse fire also counts with mouse and keyboard.
    /// </summary>
    private bool IsBoostChargePressed()
    {
        bool boostChargePressed = false;
        float aimX = UnitySingleton<InputControlManager>.Instance.AimX();
        float aimY = UnitySingleton<InputControlManager>.Instance.AimY();
        float sqrAimValue = aimX * aimX + aimY * aimY;
        if (sqrAimValue > Tweakables.instance.mcSettings.stickInputMoveThresholdValue * Tweakables.instance.mcSettings.stickInputMoveThresholdValue)
        {
            boostChargePressed = true;
        }
        if (!boostChargePressed && UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard)
        {
            if (UnitySingleton<InputControlManager>.Instance.KMContinouseShootIsPressed() || UnitySingleton<InputControlManager>.Instance.KMContinouseShootWasPressed())
            {
                boostChargePressed = true;
            }
        }
        return boostChargePressed;
    }

    /// <summary>
    /// While charging, letting go ends the charge and holding fills boostRatio at one over
    /// boostChargeIncrementSpeed per second; reaching 1 turns the boost on, and the setter resets
    /// the ratio to 0. E.g. an increment speed of 2 fills in 2 seconds. Outside charging, with no
    /// boost, the ratio drains at one over boostChargeDecrementSpeed per second, or at once when
    /// that speed is 0.
    /// </summary>
    private void ProcessBoost()
    {
        if (pawnStateController.currentState.IsBoostCharging())
        {
            if (!IsBoostChargePressed())
            {
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.TBoostChargeEnd);
            }
            else if (!boostActive)
            {
                boostRatio += Time.deltaTime / Tweakables.instance.mcSettings.boostChargeIncrementSpeed;
                if (boostRatio >= 1.0f)
                {
                    boostActive = true;
                }
            }
        }
        else
        {
            if (!boostActive)
            {
                if (Tweakables.instance.mcSettings.boostChargeDecrementSpeed > 0.0f)
                {
                    boostRatio -= Time.deltaTime / Tweakables.instance.mcSettings.boostChargeDecrementSpeed;
                }
                else
                {
                    boostRatio = 0.0f;
                }
            }
        }
        boostRatio = Mathf.Clamp(boostRatio, 0.0f, 1.0f);
    }
    #endregion

    /// <summary>
    /// Needs a target and a state that can reorient the slash impulse. Then it homes in close
    /// combat, or when close combat could start; otherwise only within
    /// swordSlashTargetMaxDistanceArenaMode and with the slash direction inside the sword aim
    /// assist radius.
    /// </summary>
    public bool ShouldTargetSlash(float distance)
    {
        return slashTarget != null && pawn.pawnStateController.currentState.CanSlashImpulseReorient() && (closeCombatModeOn || IsTriggerCloseCombatPossible () || !closeCombatModeOn && distance < playerPawn.swordSlashTargetMaxDistanceArenaMode && IsDirectionWithAimAssistTowardsEnemy(slashDirection, true));
    }

    public bool IsTargetingSwordChargedSlash()
    {
        return IsDirectionWithAimAssistTowardsEnemy(transform.forward, true);
    }

    #region Target Management
    /// <summary>
    /// Each enabled target joins the aim assist candidates, with a debug line when that debug mode
    /// is on.
    /// </summary>
    void OnDamageableEnable(ProxyDamageable damageable)
    {
        damageableTargetList.Add(damageable);
        if (Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming)
        {
            targetLineRenderers.Add(CreateLineRenderer(Color.red));
        }
    }

    void OnDamageableDisable(ProxyDamageable damageable)
    {
        if (Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming && targetLineRenderers.Count > 0)
        {
            targetLineRenderers[0].enabled = false;
            targetLineRenderers.RemoveAt(0);
        }
        damageableTargetList.Remove(damageable);
    }

    /// <summary>
    /// Old assist: returns the unnormalized enemy direction when the raw direction passes within
    /// the assist radius.
    /// </summary>
    private Vector3 GetAssistedAimDirection(Vector3 rawAimDirection, bool forSword = false)
    {
        Vector3 aimDirection = rawAimDirection;
        if (IsDirectionWithAimAssistTowardsEnemy(rawAimDirection, forSword))
        {
            aimDirection = GetEnemyDirection();
        }
        return aimDirection;
    }

    /// <summary>
    /// Picks the target with the highest dot product against refDirection, measured flat from 0.5
    /// above the pawn, and skips pawn targets that should not be auto-aimed by bullets. Returns
    /// null when no target qualifies.
    /// </summary>
    private ProxyDamageable GetClosestDamageableTarget(Vector3 refDirection)
    {
        ProxyDamageable bestTarget = null;
        int bestTargetIndex = -1;
        float bestDotProduct = float.NegativeInfinity;
        for(int i = 0; i < damageableTargetList.Count; i++)
        {
            var target = damageableTargetList[i];
            PawnDamageable pTarget = target as PawnDamageable;
            if (pTarget && !pTarget.pawn.aiPawn.aiPawn.aiPawnController.ShouldBeAutoAimedByBullets())
            {
                if (Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming)
                {
                    targetLineRenderers[i].enabled = false;
                }
                continue;
            }
            Vector3 myPos = transform.position + new Vector3(0.0f, 0.5f, 0.0f);
            Vector3 otherPos = target.transform.position;
            otherPos.y = myPos.y;
            Vector3 dirToTarget = otherPos - myPos;

            float dotProduct = Vector3.Dot(refDirection, dirToTarget.normalized);
            if (dotProduct > bestDotProduct)
            {
                bestDotProduct = dotProduct;
                bestTarget = target;
                bestTargetIndex = i;
            }

            if (Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming)
            {
                targetLineRenderers[i].SetPosition(0, myPos);
                targetLineRenderers[i].SetPosition(1, otherPos);
                targetLineRenderers[i].SetColors(Color.red, Color.red);
                targetLineRenderers[i].enabled = true;
            }
            gunAimProcessed = 1;
        }


        if (Tweakables.instance.aimingSettings.debugMCGunMultiTargetAiming)
        {
            if (bestTargetIndex >= 0)
            {
                targetLineRenderers[bestTargetIndex].SetColors(Color.green, Color.green);
            }
        }

        return bestTarget;
    }
    
    /// <summary>
    /// Measures the sideways miss at the target's distance as distance times the tangent of the
    /// angle. Within gunAssistedAimTargetRadius the miss is scaled by gunAssistedAimTargetModifier;
    /// between that and the large radius it blends from the scaled radius up to the large radius,
    /// so the pull fades out. The result is the target direction turned toward the raw aim by the
    /// angle of that miss. E.g. target 10 away, miss 0.5, radius 1, modifier 0.2: the aim ends 0.1
    /// off target.
    /// </summary>
    private Vector3 GetAssistedAimDirectionEx(Vector3 rawAimDirection)
    {
        if (rawAimDirection == Vector3.zero)
        {
            return rawAimDirection;
        }
        ProxyDamageable closestTarget = GetClosestDamageableTarget(rawAimDirection);
        if (closestTarget == null)
        {
            return rawAimDirection;
        }

        Vector3 resultAimDirection = rawAimDirection;
        Vector3 myPos = transform.position;
        Vector3 otherPos = closestTarget.transform.position;
        otherPos.y = myPos.y;
        Vector3 dirToTarget = otherPos - myPos;


        float angle = Vector3.Angle(rawAimDirection, dirToTarget);
        if (angle < 90.0f)
        {
            // Aims 90 degrees or more away from the target keep the raw direction.
            float worldDiff = dirToTarget.magnitude * Mathf.Tan(angle * Mathf.Deg2Rad);

            float assistRadius = Tweakables.instance.aimingSettings.gunAssistedAimTargetRadius;
            float modifiedWorldDiff = 0.0f;
            float largeRadius = Tweakables.instance.aimingSettings.gunAssistedAimTargetLargeRadius;
            if (worldDiff < assistRadius)
            {
                modifiedWorldDiff = worldDiff * Tweakables.instance.aimingSettings.gunAssistedAimTargetModifier;
            }
            else if (worldDiff < largeRadius)
            {
                // RotateTowards does not overshoot, so as the blended miss grows past the real one
                // the result becomes the raw aim.
                float range = (worldDiff - assistRadius) / (largeRadius - assistRadius);
                modifiedWorldDiff = Mathf.Lerp(assistRadius * Tweakables.instance.aimingSettings.gunAssistedAimTargetModifier,
                    largeRadius,
                    range);
            }

            if (modifiedWorldDiff > 0.0f)
            {
                float modifiedAngle = Mathf.Atan2(modifiedWorldDiff, dirToTarget.magnitude);
                resultAimDirection = Vector3.RotateTowards(dirToTarget, rawAimDirection, modifiedAngle, 0.0f);
            }
        }

        return resultAimDirection;
    }

    /// <summary>
    /// Turns at most aimMaxAngularSpeed degrees per second from the last aim, e.g. 360 degrees per
    /// second over 0.02 seconds allows 7.2 degrees. A turn of 90 degrees or more jumps straight to
    /// the desired aim.
    /// </summary>
    private Vector3 GetSmoothedAimDirection(Vector3 desiredAimDirection)
    {
        if (desiredAimDirection == Vector3.zero)
        {
            return desiredAimDirection;
        }

        Vector3 resultAimDirection = desiredAimDirection;

        if (lastAimDirection != Vector3.zero)
        {
            float angleDelta = Vector3.Angle(lastAimDirection, desiredAimDirection);
            if (angleDelta < 90.0f)
            {
                float degreesPerSec = Tweakables.instance.aimingSettings.aimMaxAngularSpeed;
                resultAimDirection = Vector3.RotateTowards (lastAimDirection, desiredAimDirection, degreesPerSec * Mathf.Deg2Rad * Time.deltaTime, 0.0f);
            }
        }
        return resultAimDirection;
    }

    /// <summary>
    /// True when the raw direction, carried to the enemy's distance, passes within the old gun
    /// assist radius, or the sword radius when forSword. Without an enemy the pawn's forward stands
    /// in as the enemy direction at distance 1.
    /// </summary>
    private bool IsDirectionWithAimAssistTowardsEnemy(Vector3 rawAimDirection, bool forSword = false)
    {
        bool result = false;
        Vector3 enemyDir = GetEnemyDirection();
        float angle = Vector3.Angle(rawAimDirection, enemyDir);
        if (angle < 90.0f)
        {
            float worldDiff = enemyDir.magnitude * Mathf.Tan(angle * Mathf.Deg2Rad);

            float assistRadius = Tweakables.instance.aimingSettings.gunAssistedAimTargetRadiusOld;
            if (forSword)
            {
                assistRadius = Tweakables.instance.aimingSettings.swordAssistedAimTargetRadius;
            }
            if (worldDiff < assistRadius)
            {
                result = true;

            }
        }

        return result;
    }
    #endregion

    /// <summary>
    /// Not normalized; the length is the distance to the enemy, which the assist code needs.
    /// Without an enemy it is the forward vector.
    /// </summary>
    private Vector3 GetEnemyDirection()
    {
        Vector3 enemyDir = currentEnemy ? currentEnemy.transform.position - transform.position : transform.forward;
        return enemyDir;
    }

    /// <summary>
    /// A zero direction falls back on the last stick direction, move or aim, while it is younger
    /// than stickDirectionInputTimeBuffer, and on the facing after that.
    /// </summary>
    private Vector3 GetDirectionWithBuffer(Vector3 currentDirection, bool forMove = true)
    {
        if (currentDirection != Vector3.zero)
        {
            return currentDirection;
        }
        var direction = forMove ? lastNonNullActionDirection : lastNonNullAimDirection;
        var timestamp = forMove ? lastNonNullActionDirectionTimeStamp : lastNonNullAimDirectionTimeStamp;
        if (Time.time - timestamp < Tweakables.instance.mcSettings.stickDirectionInputTimeBuffer)
        {
            return direction;
        }

        return transform.forward;
    }

    private DirectionPath GetRelativeDirection(Vector3 instigatorPos, Vector3 destinationPos, Vector3 direction)
    {
        Vector3 mcToDest = Helper.GetFlatVectorBetweenPoints(instigatorPos, destinationPos);
        return GetRelativeDirection(mcToDest, direction);
    }

    /// <summary>
    /// A zero input counts as Front. In 2D only Front and Back exist, split at 90 degrees.
    /// Otherwise Front is below swordAttackFrontAngleThreshold, Back above
    /// swordAttackBackAngleThreshold, and the sign of the cross product's vertical part splits the
    /// rest into Right and Left; e.g. reference north and input east give 90 degrees and positive
    /// y, so Right.
    /// </summary>
    private DirectionPath GetRelativeDirection(Vector3 vectorRef, Vector3 vectorInput)
    {
        DirectionPath result = new DirectionPath();

        var angle = Vector3.Angle(vectorRef, vectorInput);

        if (combat2DModeOn)
        {
            if (vectorInput == Vector3.zero || angle < 90.0f)
            {
                result = DirectionPath.Front;
            }
            else
            {
                result = DirectionPath.Back;
            }
        }
        else
        {
            if (vectorInput == Vector3.zero || angle < Tweakables.instance.mcSettings.swordAttackFrontAngleThreshold)
            {
                result = DirectionPath.Front;
            }
            else if (angle > Tweakables.instance.mcSettings.swordAttackBackAngleThreshold)
            {
                result = DirectionPath.Back;
            }
            else if (Vector3.Cross(vectorRef, vectorInput).y > 0)
            {
                result = DirectionPath.Right;
            }
            else
            {
                result = DirectionPath.Left;
            }
        }

        return result;
    }

    private bool IsRelativeDirectionBack(Vector3 vectorRef, Vector3 vectorInput)
    {
        bool result = false;

        var angle = Vector3.Angle(vectorRef, vectorInput);
        if (angle > Tweakables.instance.mcSettings.swordAttackBackAngleThreshold)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// At zero hp and not already on the ground, forces a knockdown with a fixed force of 10 and a
    /// front angle when the state allows it and none is pending. A last credit is spent here, so
    /// GroundStandUp, which needs credits, does not stand the pawn up.
    /// </summary>
    private void ProcessDeath()
    {
        if (pawn.damageable.hp <= 0 && !pawn.pawnStateController.currentState.IsOnGround(false))
        {
            if (pawn.pawnStateController.currentState.CanTriggerDeathAnimation() && !IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.THitGround))
            {
                SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, 10.0f);
                SetAnimParameter(UnitySingleton<HashManager>.Instance.PReceiveHitAngleDegrees, 0.0f);
                hitGroundNotFromHit = true;
                pawn.rootMotionController.disabled = true;
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
            }

            if (playerPawn.CurrentCredits == 1)
            {
                playerPawn.CurrentCredits--;
            }
        }
    }

    /// <summary>
    /// The melee indicator shows over a stunned current enemy outside in-game sequences and is
    /// hidden in every other case.
    /// </summary>
    private void ProcessMelee()
    {
        if (meleeIndicator != null)
        {
            bool indicateMelee = false;
            if (currentEnemy != null && GameManager.Instance.gameSubState != GameSubState.InGameSequence)
            {
                if (IsPotentialMeleeAttack(currentEnemy))
                {
                    indicateMelee = true;
                    meleeIndicator.gameObject.SetActive(true);
                }
            }

            if (!indicateMelee)
            {
                meleeIndicator.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Arena only. Sets the dodge indicator phase: 1 during sequences and outside close combat, 2
    /// in 3D close combat. It shows the close combat circle around the enemy in 3D close combat and
    /// the trigger indicator while the enemy is weakened outside close combat.
    /// </summary>
    private void ProcessCloseCombatMode()
    {
        if (pawn.gameStateOwner != GameState.Arena)
        {
            return;
        }
        bool validTargetForCloseCombat = false;
        bool showCCMSymbol = false;
        float distToClosestEnemy = 0.0f;
        bool showMeleeReadySymbol = false;

        if (currentEnemy != null)
        {
            float minPhase = 0.0f;
            float dist = Helper.GetDistance2DFromPoints(transform.position, currentEnemy.transform.position);
            distToClosestEnemy = dist;
            if (GameManager.Instance.gameSubState == GameSubState.InGameSequence)
            {
                minPhase = 1.0f;
                closeCombatValidationTimer = 0.0f;
            }
            else if (closeCombatModeOn && !combat2DModeOn)
            {
                showCCMSymbol = true;
                closeCombatOnTheEdge = false;
                minPhase = 2.0f;
            }
            else
            {
                var inWeakenedState = currentEnemy.pawnController.IsWeakened();
                if (inWeakenedState)
                {
                    showCCMSymbol = false;
                    showMeleeReadySymbol = true;
                    minPhase = 1.0f;
                }
                else
                {
                    showCCMSymbol = false;
                    minPhase = 1.0f;
                    closeCombatValidationTimer = 0.0f;
                }
            }
            dodgeIndicator.SetPhase(minPhase);
        }

        if (!validTargetForCloseCombat)
        {
            closeCombatValidationTimer = 0;
        }

        if (showCCMSymbol)
        {
            dodgeIndicator.SetPosition(currentEnemy.transform.position);
            dodgeIndicator.transform.forward = Helper.GetFlatVectorBetweenPoints(transform.position, currentEnemy.transform.position);
            // Without the fixed circle setting the circle passes through the pawn.
            if (!Tweakables.instance.ccmSettings.closeCombatShowFixedCircle) {
                dodgeIndicator.SetCircleRadius(distToClosestEnemy);
            }
            dodgeIndicator.gameObject.SetActive(true);
        }
        else
        {
            dodgeIndicator.gameObject.SetActive(false);
        }

        if (showMeleeReadySymbol)
        {
            closeCombatTriggerIndicatorGo.SetActive(true);
        }
        else
        {
            closeCombatTriggerIndicatorGo.SetActive(false);
        }
    }

    /// <summary>
    /// Cancels pending sword and boost charge triggers and hides the melee indicator when a
    /// sequence starts.
    /// </summary>
    private void OnInGameSequenceStart(GameSequenceType sequenceType)
    {
        if (dodgeIndicator)
        {
            dodgeIndicator.SetPhase(1.0f);
        }

        if (meleeIndicator)
        {
            meleeIndicator.gameObject.SetActive(false);
        }

        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackLastComboHit);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttack);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackPrepare);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TBoostChargeStart);
    }

    /// <summary>
    /// A dodge that runs into a surface steeper than slopeLimit ends. floor is set when grounded
    /// and the contact normal's elevation, asin of normal.y in degrees, is at least slopeLimit;
    /// e.g. with slopeLimit 45 a surface tilted up to 45 degrees counts.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (pawnStateController.currentState.IsDodging() && Vector3.Angle(hit.normal, Vector3.up) > playerPawn.characterController.slopeLimit)
        {
            DodgeEnd();
        }

        if (playerPawn.characterController.isGrounded && Mathf.Asin(hit.normal.y) * Mathf.Rad2Deg >= playerPawn.characterController.slopeLimit)
        {
            floor = hit.transform;
        }
        else
        {
            floor = null;
        }
    }

    /// <summary>
    /// Returns the sword collider's HitResolver as a one-element array, or an empty array with a
    /// warning when the collider or component is missing.
    /// </summary>
    protected override HitResolver[] GetHitResolverArray()
    {
        Transform mcSwordCollider = transform.Find(NORRELIAStrings.mcSwordColliderPath);
        HitResolver hitResolver;
        HitResolver[] hitResolverArray = new HitResolver[0];
        if (mcSwordCollider != null)
        {
            hitResolver = mcSwordCollider.GetComponent<HitResolver>();
            if (hitResolver != null)
            {
                hitResolverArray = new HitResolver[] { hitResolver };
            }
            else
            {
                Debug.LogWarning("PlayerPawnController : can't find HitResolver component on MC's Sword Collider (path : " + name + "/" + NORRELIAStrings.mcSwordColliderPath + ")." +
                                 "MC will probably make no damage");
            }
        }
        else
        {
            Debug.LogWarning("PlayerPawnController : can't find Sword Collider transform from MC's root (path : " + name + "/" + NORRELIAStrings.mcSwordColliderPath + ")." +
                             "MC will probably make no damage");
        }

        return hitResolverArray;
    }

    /// <summary>
    /// Handles every hit event. When this pawn is the target it reacts with a parry, grilling
    /// laser, knockdown, normal reaction or zero-damage flinch, and clears actions on effective
    /// damage. When it is the instigator it counts the hit streak, may enter close combat, ends
    /// boost on sword hits and stops its impulse on pawn hits. Game sequence hits only reset on
    /// effective damage.
    /// </summary>
    private void OnHit(HitResolution hitResolution)
    {
        if (hitResolution.isGameSequence)
        {
            if (hitResolution.IsPawnTarget(pawn) && (int)hitResolution.effectiveDamage != 0)
            {
                ResetVariablesOnEffectiveReceiveHit();
            }
        }
        else
        {
            if (hitResolution.IsPawnTarget(pawn))
            {
                lastHitType = hitResolution.hitProperties.type;
                if (hitResolution.parried)
                {
                    if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet)
                    {
                        Projectile projectile = hitResolution.instigatorGOO as Projectile;
                        if (projectile != null)
                        {
                            Vector3 dir;
                            if (projectile.owner != null)
                            {
                                dir = projectile.owner.transform.position - pawn.transform.position;
                            }
                            else
                            {
                                dir = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).transform.position - pawn.transform.position;
                            }
                            Vector3 relativeDirection = dir.normalized;
                            // The repel time is distance times MCProjectileRepelDistanceRatio over
                            // MCProjectileRepelSpeed, e.g. 10 away, ratio 0.5 and speed 20 give
                            // 0.25 seconds.
                            float duration = dir.magnitude * Tweakables.instance.mcSettings.MCProjectileRepelDistanceRatio / Tweakables.instance.mcSettings.MCProjectileRepelSpeed;
                            projectile.Repel (pawn,relativeDirection, Tweakables.instance.mcSettings.MCProjectileRepelSpeed, duration, false, 0.5f);
                        }
                    }
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryHit);
                }
                else if ((int)hitResolution.effectiveDamage != 0)
                {
                    if (hitResolution.WillTriggerGrab())
                    {
                    }
                    else if ((hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.GrillingLaser) != 0)
                    {
                        // The grilling reaction fires once; further grill hits only renew the
                        // timer.
                        if (!pawnStateController.currentState.IsReceivingHitSpecial()) {
                            SetAnimParameter(UnitySingleton<HashManager>.Instance.ReceiveHitType, 1);
                            SetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit); 
                        }
                        receiveHitSpecialTimer = playerPawn.grillHitTime;
                    }
                    else if (hitResolution.hitProperties.isKnockdown || pawn.damageable.hp == 0.0f)
                    {
                        // A knockdown hit, or one that leaves hp at 0, sends the pawn to the
                        // ground.
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, (float)(int)hitResolution.hitProperties.hitImpulseForce);
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.PReceiveHitAngleDegrees, GetReceiveHitAngleDegrees(hitResolution));
                        SetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
                    }
                    else
                    {
                    
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, (float)(int)hitResolution.hitProperties.hitImpulseForce);
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.PReceiveHitAngleDegrees, GetReceiveHitAngleDegrees(hitResolution)); 
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.ReceiveHitType, 0);
                        SetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit);
                    }

                    // Recovery time depends on lastHitType, set above.
                    CheckForHitRecoverMode();
                    ResetVariablesOnEffectiveReceiveHit();
                }
                else
                {
                    // A hit with no effective damage still plays a reaction but keeps the current
                    // actions.
                    SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, (float)(int)hitResolution.hitProperties.hitImpulseForce);
                    SetAnimParameter(UnitySingleton<HashManager>.Instance.PReceiveHitAngleDegrees, GetReceiveHitAngleDegrees(hitResolution));
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit);
                }
            }
            else if (pawn.damageable.hp > 0.0f && hitResolution.IsPawnInstigator(pawn))
            {
                if (hitResolution.parried && hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.TParriedRecover);
                }
                // A sword hit on a weakened enemy within melee range switches to close combat.
                if (IsTriggerCloseCombatPossible (hitResolution)) {
                    closeCombatModeOn = true;
                }
                if ((int)hitResolution.effectiveDamage != 0)
                {
                    hitStreak++;
                    if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
                    {
                        boostActive = false;
                    }
                    if(pawnStateController.currentState.IsLastComboHit())
                    {
                        SoundManager.Instance.PostEvent(Tweakables.instance.mcSettings.LastSlashComboEffectiveHitEvent, gameObject);
                    }
                }
                if(hitResolution.targetPawnOwner != null)
                {
                    impulseReceiver.StopCurrentImpulse();
                }
            }

            // A hit that leaves hp at 0 cancels any queued frame movement.
            if (pawn.damageable.hp == 0.0f && hitResolution.IsPawnTarget (pawn))
            {
                frameMovementToExecute = Vector3.zero;
            }
        }
    }

    private void OnMCStartReceiveSoundWaveHit()
    {
        SetAnimParameter(UnitySingleton<HashManager>.Instance.ReceiveHitType, 2);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit);
    }

    private void OnMCReceiveSoundWaveHit(Vector3 direction, float distance)
    {
        ExecuteMove(direction, distance);
    }

    private void OnMCStopReceiveSoundWaveHit()
    {
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TReceiveSoundWaveHitEnd);
    }

    /// <summary>
    /// Cancels everything in progress when an effective hit lands: hit streak, boost, charge timers
    /// and all pending sword, dodge, gun and parry triggers; turning dodgeStateOn off restores
    /// collision.
    /// </summary>
    private void ResetVariablesOnEffectiveReceiveHit()
    {
        hitStreak = 0;
        boostActive = false;
        frameMovementToExecute = Vector3.zero;
        dodgeTimer = 0;
        swordChargeTimer = 0;
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackLastComboHit);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttack);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordAttackPrepare);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOn);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.SwordChargeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.SwordChargeAttack);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.Dodge);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TDodgeChargeExecute);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.DodgeChargeStart);
        dodgeStateOn = false;
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.GunChargeStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.GunChargeShoot);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryStart);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TParriedRecover);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryHit);
        ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ParryEnd);
    }

    /// <summary>
    /// Any damage cancels a pending dodge. A blow that would bring hp to 0 outside close combat,
    /// without god mode and with more than one credit left, raises MCKONotCCMNotGameOver.
    /// </summary>
    public override void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        base.ReceiveDamages(damage, hitResolution);

        if (IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.Dodge) ||  IsAnimTriggerAlreadySet(UnitySingleton<HashManager>.Instance.TDodgeChargeExecute))
        {
            ResetAnimTrigger(UnitySingleton<HashManager>.Instance.Dodge);
            ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TDodgeChargeExecute);
            dodgeStateOn = false;
        }
        if (!pawn.godMode && pawn.damageable.hp - damage <= 0.0f && !GameManager.Instance.closeCombatModeOn && playerPawn.CurrentCredits > 1)
        {
            GameEventManager.MCKONotCCMNotGameOver();
        }
    }

    /// <summary>
    /// A hit that did no damage can still start close combat, or trigger a melee on a stunned
    /// target.
    /// </summary>
    private void OnHitIgnore(HitResolution hitResolution)
    {
        if (pawn.damageable.hp > 0.0f && !hitResolution.isGameSequence && hitResolution.IsPawnInstigator(pawn))
        {
            if (IsTriggerCloseCombatPossible (hitResolution)) {
                closeCombatModeOn = true;
            }

            if (hitResolution.targetPawnOwner != null && IsPotentialMeleeAttack(hitResolution.targetPawnOwner))
            {
                GameEventManager.TriggerMelee();
            }
        }
    }

    /// <summary>
    /// Stops the freefall clock. On a non-temporary floor with a valid last position, stores the
    /// pawn position in the floor's local space as the teleport target, and a falling pawn that is
    /// not teleporting returns to idle.
    /// </summary>
    private void OnPawnPlatformOn(GameObject go)
    {
        if (go == gameObject) 
        {
            freefallStartTime = 0.0f;
            gotOnPawnPlatformOnOnce = true;
            if (floor != null && !floor.CompareTag(NORRELIAStrings.tagTemporaryPlatform) && lastPositionIsValid)
            {
                _lastMovingPlatformLocalPosition = floor.transform.InverseTransformPoint (pawn.transform.position);
                _lastValidMovingPlatform = floor; 
                if (pawn.pawnStateController.currentState.IsFalling() && !pawn.pawnStateController.currentState.IsTeleporting())
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
                }
            }
        }
    }

    /// <summary>
    /// Ignored during sequences, dodges and teleports. The first event starts the freefall clock.
    /// Later events, after at least one platform-on, start falling after half of
    /// freefallTimeBeforeTeleport, and once falling teleport out after the full time when a valid
    /// platform is known; e.g. with 2 seconds the fall starts after 1 and the teleport after 2.
    /// </summary>
    private void OnPawnPlatformOff(GameObject go)
    {
        if (go == gameObject && GameManager.Instance.gameSubState != GameSubState.InGameSequence && 
            !pawn.pawnStateController.currentState.IsDodging() && !pawn.pawnStateController.currentState.IsTeleporting())
        {
            if (freefallStartTime != 0f && !lockFreefall && gotOnPawnPlatformOnOnce) 
            {
                if(!pawn.pawnStateController.currentState.IsFalling() && !pawn.pawnStateController.currentState.IsTeleporting() && Time.time - freefallStartTime > Tweakables.instance.mcSettings.freefallTimeBeforeTeleport / 2.0f)
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.TFallingStart);
                }
                else if(pawn.pawnStateController.currentState.IsFalling() && 
                   !pawn.pawnStateController.currentState.IsTeleporting() && 
                   Time.time - freefallStartTime > Tweakables.instance.mcSettings.freefallTimeBeforeTeleport &&
                   _lastValidMovingPlatform != null)
                {
                    SetAnimTrigger(UnitySingleton<HashManager>.Instance.TFallingTeleportOut);
                }
            }
            else 
            {
                freefallStartTime = Time.time;
            }
        }
    }

    /// <summary>
    /// Converts the stored local point on the last valid platform back to world space and keeps
    /// only its height for the current x and z. It then searches from the platform point toward
    /// that position through MovingPlatformManager, constrained to the 2D plane in 2D combat.
    /// </summary>
    public override void TeleportLastValidPosition()
    {
        Vector3 localPosition = _lastValidMovingPlatform.TransformPoint(_lastMovingPlatformLocalPosition);

        Vector3 pos = transform.position;
        pos.y = localPosition.y;

        Vector3 fixedPosition = MovingPlatformManager.FindNearestPointFromEnd (localPosition, pos, pawn, true, false, false, debugDodge);
        if (combat2DModeOn)
        {
            fixedPosition = Helper.GetCombat2dConstrainedPosition(GameManager.Instance.combat2dReference, fixedPosition);
        }
        transform.position = fixedPosition;
    }

    /// <summary>
    /// A melee needs a stunned target, a state that can slash, and a flat distance under
    /// meleeTriggerRadius.
    /// </summary>
    private bool CanTriggerMeleeAttack(Pawn target) {
        bool result = false;
        if (IsPotentialMeleeAttack (target) && pawnStateController.currentState.CanSlash ()
            && Helper.GetDistance2DFromPoints(transform.position, target.transform.position) < Tweakables.instance.mcSettings.meleeTriggerRadius) {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// A target is meleeable only while its current state is stunned; null links give false.
    /// </summary>
    private bool IsPotentialMeleeAttack(Pawn target)
    {
        bool result = false;
        if (target != null && target.pawnStateController != null && target.pawnStateController.currentState != null && target.pawnStateController.currentState.IsStun())
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// When an override returns true, ProcessControlReference takes the rotation from the camera's
    /// CameraControlReference on path states.
    /// </summary>
    protected virtual bool CheckControlReference()
    {
        return false;
    }

    /// <summary>
    /// Aligns the control reference with the camera's flattened forward; a camera looking straight
    /// up or down uses its up vector instead. On path states it keeps the previous frame while the
    /// camera jumps more than 1 unit or turns more than 10 degrees during movement, so held input
    /// keeps its world direction across cuts; otherwise it records the current camera as the new
    /// reference.
    /// </summary>
    private void ProcessControlReference()
    {
        Camera camera = null;
        if (Camera.main)
        {
            camera = Camera.main;
        }
        else if (Camera.allCamerasCount > 0)
        {
            camera = Camera.allCameras[0];
        }
        if (camera)
        {
            Vector3 cameraForward = camera.transform.forward;
            cameraForward.y = 0.0f;
            if (cameraForward != Vector3.zero)
            {
                currentControlReferenceGO.transform.rotation = Quaternion.LookRotation (cameraForward, Vector3.up);
            }
            else
            {
                // Straight down or up, the camera's up vector is horizontal and gives the screen's
                // up direction on the ground.
                Vector3 upVector = camera.transform.forward.y < 0.0f ? Vector3.up : -Vector3.up;
                currentControlReferenceGO.transform.rotation = Quaternion.LookRotation(camera.transform.up, upVector); 
            }
            Vector3 cameraPosition = camera.transform.position;
            if (GameManager.IsGameStatePath(pawn.gameStateOwner))
            {
                // Kept until ProcessCameraReferenceChange sees the stick released or weakened.
                if (cameraReferenceInfo.usingPreviousCameraForward)
                {
                    currentControlReferenceGO.transform.rotation = cameraReferenceInfo.lastUsedControlReferenceGO.transform.rotation;
                }
                else
                {
                    if(CheckControlReference())
                    {
                        CameraControlReference cameraControlReference = camera.GetComponent<CameraControlReference>();
                        if(cameraControlReference && cameraControlReference.controlReference)
                        {
                            currentControlReferenceGO.transform.rotation = cameraControlReference.controlReference.transform.rotation;
                        }
                    }
                    bool checkRefChange = false;
                    if (!cameraReferenceInfo.dataValid)
                    {
                        checkRefChange = true;
                    }
                    else if (lastMoveDirection != Vector3.zero)
                    {
                        float distance = (cameraPosition - cameraReferenceInfo.lastUsedCameraPosition).magnitude;
                        float angleChange = Vector3.Angle(currentControlReferenceGO.transform.forward, cameraReferenceInfo.lastUsedControlReferenceGO.transform.forward);

                        if (distance > 1.0f)
                        {
                            cameraReferenceInfo.usingPreviousCameraForward = true;

                        }
                        else if (angleChange > 10.0f)
                        {
                            cameraReferenceInfo.usingPreviousCameraForward = true;
                        }
                        if (cameraReferenceInfo.usingPreviousCameraForward)
                        {
                            currentControlReferenceGO.transform.rotation = cameraReferenceInfo.lastUsedControlReferenceGO.transform.rotation;
                        }
                        else
                        {
                            checkRefChange = true;
                        }
                    }
                    else
                    {
                        checkRefChange = true;
                    }

                    // The current camera becomes the reference that later frames compare against.
                    if (checkRefChange)
                    {
                        cameraReferenceInfo.dataValid = true;
                        cameraReferenceInfo.lastUsedCameraPosition = cameraPosition;
                        cameraReferenceInfo.lastUsedControlReferenceGO.transform.rotation = currentControlReferenceGO.transform.rotation;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enabling sets a range of 30 and disabling sets 0.
    /// </summary>
    public void EnableLaserAim (bool enable) {
        if (laserAim) {
            if (enable) {
                laserAim.enabled = true;
                laserAim.distance = 30;
            } else {
                laserAim.enabled = false;
                laserAim.distance = 0;
            }
        }
    }

    /// <summary>
    /// Marks the laser as on target when the enemy can be auto-aimed and passes within 0.5 units of
    /// the laser's forward line at the enemy's distance.
    /// </summary>
    public void UpdateLaserColor () {
        if (laserAim) {
            bool hasTarget = false;
            if (currentEnemy && currentEnemy.aiPawn.aiPawnController.ShouldBeAutoAimedByBullets()) {
                Vector3 enemyDirection = GetEnemyDirection ();

                float angle = Vector3.Angle (enemyDirection, laserAim.transform.forward);

                if (angle < 90.0f) {
                    float worldDiff = enemyDirection.magnitude * Mathf.Tan (angle * Mathf.Deg2Rad);
                    if (worldDiff < 0.5f) {
                        hasTarget = true;
                    }
                }
            }

            laserAim.gotTarget = hasTarget;
        }
    }

    /// <summary>
    /// Close combat can start against a weakened enemy that supports it, within meleeTriggerRadius,
    /// and only from sword hits or with no hit given.
    /// </summary>
    private bool IsTriggerCloseCombatPossible (HitResolution hitResolution = null) {
        bool validTargetForCloseCombat = false;
        if (currentEnemy != null)
        {
            if (hitResolution == null || hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
            {
                var inWeakenedState = currentEnemy.pawnController.IsWeakened();
                if (inWeakenedState && currentEnemy.aiPawn.aiPawnController.HasCCM())
                {
                    if (Helper.GetFlatVectorBetweenPoints(transform.position, currentEnemy.transform.position).magnitude <= Tweakables.instance.mcSettings.meleeTriggerRadius)
                    {
                        validTargetForCloseCombat = true;
                    }
                }
            }
        }

        return validTargetForCloseCombat;
    }

    /// <summary>
    /// Destroys each projectile with a collider on either projectile layer within
    /// mcParryProjectileDestroyRadius.
    /// </summary>
    private void DestroyNearbyProjectiles()
    {
        float mcParryProjectileDestroyRadius = Tweakables.instance.mcSettings.mcParryProjectileDestroyRadius;
        Collider[] projectileList = Physics.OverlapSphere(transform.position, mcParryProjectileDestroyRadius, LayerMask.GetMask(new string[] { NORRELIAStrings.layerProjectile, NORRELIAStrings.layerProjectileMC }));
        for (int i = 0; i < projectileList.Length; i++)
        {
            Projectile projectile = projectileList[i].GetComponentInParent<Projectile>();
            projectile.Destroy ();
        }
    }

    private void OnChangePhaseEnd()
    {
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.GoToIdle);
    }

    /// <summary>
    /// Recovery time by last hit type: bullet, area of effect, or the default for all others.
    /// </summary>
    public override void CheckForHitRecoverMode()
    {
        if (lastHitType == HitProperties.EHitType.Bullet)
        {
            SetHitRecoverMode(Tweakables.instance.mcSettings.projectileHitRecoverModeTime);
        }
        else if (lastHitType == HitProperties.EHitType.AoE)
        {
            SetHitRecoverMode(Tweakables.instance.mcSettings.aoeHitRecoverModeTime);
        }
        else
        {
            SetHitRecoverMode(Tweakables.instance.mcSettings.defaultHitRecoverModeTime);
        }
    }

    public override void OnGameSequenceHit(HitProperties hitProperties)
    {
        if (hitProperties.type == HitProperties.EHitType.Sword)
        {
            pawn.PlaySound(SoundEvent.SlashCombo);
        }
        else if (hitProperties.type == HitProperties.EHitType.Bullet)
        {
            pawn.PlaySound(SoundEvent.ProjectileShoot);
        }
        base.OnGameSequenceHit(hitProperties);
    }

    /// <summary>
    /// Builds the Resources path from the name plus a CloseCombat suffix, e.g. SwordAttack1 loads
    /// HitProperties/SwordAttack/CloseCombatMode/SwordAttack1CloseCombat; a missing asset is logged
    /// and returns null.
    /// </summary>
    private ScriptableHitProperties GetCloseCombatHitPropertiesForName(string name)
    {
        string anotherName = name + "CloseCombat";
        string str = "HitProperties/SwordAttack/CloseCombatMode/" + anotherName;
        ScriptableHitProperties scriptableHitProperties = Resources.Load(str, typeof(ScriptableHitProperties)) as ScriptableHitProperties;
        if (scriptableHitProperties == null)
        {
            Debug.LogWarning("Error loading " + str);
        }
        return scriptableHitProperties;
    }
    private void AddCloseCombatHitPropertiesToDict(string name, Dictionary<string, ScriptableHitProperties> dict)
    {
        ScriptableHitProperties shp = GetCloseCombatHitPropertiesForName(name);
        if (shp)
        {
            dict.Add (name, shp);
        }
    }

    /// <summary>
    /// Outside close combat the given asset is used. In close combat an active boost picks a taunt
    /// boost variant by charge level, 0, 1 or anything higher; otherwise the close combat variant
    /// stored under the given asset's name.
    /// </summary>
    public override ScriptableHitProperties GetEffectiveScriptableHitProperties(ScriptableHitProperties shp, int chargeLevel = 0) {
        if (closeCombatModeOn) {
            if (boostActive) {
                if (chargeLevel == 0) {
                    return closeCombatHitProperties ["SwordAttackTauntBoost"];
                } else if (chargeLevel == 1) {
                    return closeCombatHitProperties ["SwordAttackTauntBoostChargeNotFull"];
                } else {
                    return closeCombatHitProperties ["SwordAttackTauntBoostChargeFull"];
                }
            }
            return closeCombatHitProperties [shp.name];
        }
        return shp;
    }

    private void OnHealProjectilePickedup(GameObject go, HitProperties properties)
    {
        if (go == gameObject)
        {
            pawn.PlaySound(SoundEvent.Regen);
        }
    }

    private void OnCameraWillChange(CameraManager.CameraType nextCameraType) {

        if (nextCameraType == CameraManager.CameraType.ThirdPerson) {
            controlType = ControlType.ThirdPerson;
        } else if (nextCameraType == CameraManager.CameraType.ResidentEvil) {
            controlType = ControlType.ResidentEvil;
        } else {
            controlType = ControlType.Normal;
        }
    }

    public override void ProcessShowDebug()
    {
        base.ProcessShowDebug();
        if (pawnStateController.currentState.IsDodging() && isDodgeCircular && dodgeCircularInfo.destinationCalculated)
        {
            Debug.DrawLine(dodgeCircularInfo.pivot, dodgeDestination, Color.green);
        }
    }

    /// <summary>
    /// Only ResidentEvil control strafes: while the gun charges or shoots continuously, and for
    /// residentEvilStrafeAfterShootBuffer after continuous shooting ends.
    /// </summary>
    private bool ShouldStrafeMove()
    {
        bool shouldStrafe = false;

        if (controlType == ControlType.ThirdPerson)
        {
            shouldStrafe = false;
        }
        else if (controlType == ControlType.ResidentEvil)
        {
            if (pawnStateController.currentState.IsGunCharging() || pawnStateController.currentState.IsGunShootContinuous())
            {
                shouldStrafe = true;
            }
            else if ( Time.time - shootContinuousEndTimeStamp < playerPawn.residentEvilStrafeAfterShootBuffer)
            {
                shouldStrafe = true;
            }
        }

        return shouldStrafe;
    }

    /// <summary>
    /// A sequence disables input and stops movement at once; a pause leaves the flag alone; any
    /// other substate enables input.
    /// </summary>
    private void OnChangeGameSubState(GameSubState gameSubState)
    {
        if (gameSubState == GameSubState.InGameSequence)
        {
            playerInputDisabled = true;
            OnInputMove(Vector3.zero, 0.0f);
        }
        else if (gameSubState != GameSubState.Paused)
        {
            playerInputDisabled = false;
        }
    }

    private void OnUltimateGameOver()
    {
        playerInputDisabled = true;
    }

    /// <summary>
    /// Angle from the pawn's facing to where the hit came from. A moving bullet uses its reversed
    /// velocity; otherwise the flat direction to the hit origin, which is the instigator object,
    /// its reported hit origin, or the attacking pawn for sword hits.
    /// </summary>
    private float GetReceiveHitAngleDegrees(HitResolution hitResolution)
    {
        float angle = 0.0f;
        bool projectileDirection = false;

        Vector3 instigatorPos = hitResolution.instigatorGo.transform.position;
        if (hitResolution.instigatorGOO != null)
        {
            instigatorPos = hitResolution.instigatorGOO.GetHitResolutionHitOrigin ();
        }
        if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
        {
            instigatorPos = hitResolution.instigatorPawnOwner.transform.position;
        }

        if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet)
        {
            Projectile projectile = hitResolution.instigatorGOO as Projectile;
            if (projectile)
            {
                Vector3 projVelocity = projectile.GetLastVelocity();
                if (projVelocity != Vector3.zero)
                {
                    angle = Helper.GetOrientedAngleDegrees(transform.forward, -projVelocity);
                    projectileDirection = true;
                }
            }
        }
        if (!projectileDirection)
        {
            Vector3 myPos = transform.position;
            Vector3 dirToEnemy = Helper.GetFlatVectorBetweenPoints(myPos, instigatorPos);
            angle = Helper.GetOrientedAngleDegrees(transform.forward, dirToEnemy);
        }
        return angle;
    }

    /// <summary>
    /// Casts from 1 unit above the pawn toward the enemy on the default, NPC, dodgeable and
    /// breakable layers; true only when the first hit belongs to the enemy's hierarchy.
    /// </summary>
    public bool IsEnemyInLineOfSight()
    {
        bool result = false;
        Vector3 enemyDir = currentEnemy.transform.position - transform.position;
        RaycastHit hitInfo;
        int layerMask = (1 << LayerMask.NameToLayer(NORRELIAStrings.layerDefault)) | LayerMask.GetMask(new string[] { NORRELIAStrings.layerNPC, NORRELIAStrings.layerDodgeable, NORRELIAStrings.layerBreakableGPE });

        if (Physics.Raycast(transform.position + new Vector3(0, 1f ,0), enemyDir, out hitInfo, enemyDir.magnitude, layerMask) && hitInfo.transform.IsChildOf(currentEnemy.transform))
        {
            result = true;
        }

        return result;
    }

    private bool ShouldProcessDodge()
    {
        return (GameManager.Instance.gameState == GameState.Arena && CanExecuteNewAction());
    }

    private bool ShouldProcessSword()
    {
        return (GameManager.Instance.gameState == GameState.Arena && CanExecuteNewAction());
    }

    /// <summary>
    /// Unlike the other actions, the gun is also disabled in close combat.
    /// </summary>
    private bool ShouldProcessGun()
    {
        return (GameManager.Instance.gameState == GameState.Arena && !closeCombatModeOn && CanExecuteNewAction());
    }

    private bool ShouldProcessBoostCharge()
    {
        return (GameManager.Instance.gameState == GameState.Arena && CanExecuteNewAction());
    }

    /// <summary>
    /// Runs once per enable or reset. Levels without arena combat draw the sword in Arena;
    /// otherwise the gun is drawn unless rightStickToStart leaves that to the first aim input.
    /// </summary>
    private void ProcessUnsheatheWeaponAtStart()
    {
        shouldProcessUnsheatheWeaponAtStart = false;
        if (UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat && pawn.gameStateOwner == GameState.Arena)
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.UnsheatheSword);
        }
        else if (!Tweakables.instance.npcSettings.rightStickToStart && ShouldProcessGun())
        {
            SetAnimTrigger(UnitySingleton<HashManager>.Instance.UnsheatheGun);
        }
    }

    public void OnTauntEnd()
    {
        boostActive = true;
    }

    /// <summary>
    /// The reticle mesh follows the input device in Arena outside close combat.
    /// </summary>
    private void OnInputDeviceTypeChanged(InputControlManager.EControlInputDeviceType newDeviceType)
    {
        if (reticleRenderer && !GameManager.Instance.closeCombatModeOn && pawn.gameStateOwner == GameState.Arena)
        {
            reticleRenderer.enabled = UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard;
        }
    }

    /// <summary>
    /// With mouse and keyboard in Arena the reticle hides during close combat, and leaving close
    /// combat ends any boost.
    /// </summary>
    private void OnCloseCombatModeChange(bool boolValue)
    {
        if (reticleRenderer && UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard && pawn.gameStateOwner == GameState.Arena)
        {
            reticleRenderer.enabled = !boolValue;
        }
        if (!boolValue)
        {
            boostActive = false;
        }
    }

    private void OnTogglePlayerWalkSpeed()
    {
        walkSpeedBoostDebug = !walkSpeedBoostDebug;
        if (walkSpeedBoostDebug)
        {
            pawn.PlayEvent(EventHash.MC.Run);
        }
        else
        {
            pawn.StopEvent(EventHash.MC.Run);
        }
    }

    private void OnBossFuryBegins(bool trueFuryPattern)
    {
        furyMode = true;
    }

    private void OnRequestCameraChangeToPrevious()
    {
        furyMode = false;
    }

    private void OnSkipPhase()
    {
        furyMode = false;
    }

    /// <summary>
    /// Instantiates the line renderer prefab under the pawn, 0.1 wide, in one color.
    /// </summary>
    private LineRenderer CreateLineRenderer(Color color)
    {
        GameObject lineRendererGo = GameObject.Instantiate(Resources.Load("LineRenderers/LineRenderer")) as GameObject;
        lineRendererGo.transform.parent = transform;
        LineRenderer lineRenderer = lineRendererGo.GetComponent<LineRenderer>();

        lineRenderer.SetWidth(0.1f, 0.1f);
        lineRenderer.SetColors(color, color);

        return lineRenderer;
    }

    /// <summary>
    /// Draws at muzzle height and does nothing unless debugVisual is on, the same setting under
    /// which lineRenderers is created.
    /// </summary>
    private void SetLineRenderer(int index, Vector3 start, Vector3 end)
    {
        if (Tweakables.instance.aimingSettings.debugVisual)
        {
            start.y = gunLocator.position.y;
            end.y = gunLocator.position.y;
            lineRenderers[index].SetPosition(0, start);
            lineRenderers[index].SetPosition(1, end);
        }
    }
}
