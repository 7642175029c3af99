/*
 * Drives a boss-style enemy pawn: each frame it turns the body and head toward the player or
 * another target, refills and drains a shield that gates HP damage, and enters or ends a weakened
 * state when the shield is empty. It also aims three strongside cones and keeps a short history of
 * player positions, used to measure how long the player has stayed still. The phase list assigned
 * to bossFightPhases and the index in currentPhaseNumber feed most tuning values, with fixed
 * fallbacks when no valid phase is selected. Global GameEventManager events are subscribed in
 * Awake and OnEnable and removed in the matching OnDestroy and OnDisable. Movement flags feed
 * CheckWalkableNavMeshLayers, which rebuilds the NavMeshAgent area mask.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;

/// <summary>
/// Several virtual members here only log a warning or return a fixed default, such as
/// CreateMoveEnumsDict, PlaySpecialPattern and the hooks in the Abstracts region, so a concrete
/// enemy subclass supplies the real behaviour.
/// </summary>
public class AIPawnController : PawnController {

	#region Enums
	/// <summary>
	/// Consumed by SetHeadLookTransition; Default has no case there, so passing it leaves both the
	/// head target and the last update time unchanged.
	/// </summary>
	public enum ELookAtTransition {
		Default,
		KeepAnimation,
		Forward,
		ToTarget
	}
	#endregion

	#region Events
	/// <summary>
	/// Raised at the end of the bossFightPhases setter, after every phase has been cleaned.
	/// </summary>
	public event System.Action<BossFightPhases> OnBossFightPhasesChanged;
	/// <summary>
	/// Raised whenever the phase index actually changes, including the reset to -1 from ResetPhase.
	/// </summary>
	public event System.Action<int> OnPhaseChanged;
	/// <summary>
	/// Receives the previous and the new pattern; raised only when the reference changes, not when
	/// the same pattern is assigned again.
	/// </summary>
	public event System.Action<AIBehaviorPattern, AIBehaviorPattern> OnPatternChanged;
	#endregion

	#region Public properties
	public AIPawn aiPawn { get; set; }
	/// <summary>
	/// The assigned value must be non-null with a non-null phases list, because both are iterated
	/// without checks. Each phase's normal, close-mode and optional additional BossPhase objects
	/// are cleaned against this controller and that phase's stance before listeners are told.
	/// </summary>
	public BossFightPhases bossFightPhases {
		get { return _bfp; }
		set {
			_bfp = value;
			foreach (BossFightPhase phase in _bfp.phases) {
				phase.bossPhaseContainer.normalBossPhase.Clean(this, phase.bossPhaseContainer.stance);
				phase.bossPhaseContainer.closeModeBossPhase.Clean(this, phase.bossPhaseContainer.stance);
				List<BossPhase> additionnalPhases = phase.bossPhaseContainer.GetAdditionalModePhases();
				if (additionnalPhases != null) {
					foreach (BossPhase addPhase in additionnalPhases) {
						addPhase.Clean(this, phase.bossPhaseContainer.stance);
					}
				}
			}
			if (OnBossFightPhasesChanged != null) {
				OnBossFightPhasesChanged(_bfp);
			}
		}
	}
	/// <summary>
	/// -1 means no phase is selected; every per-phase getter below accepts the index only when it
	/// is at least 0 and below phases.Count.
	/// </summary>
	private int _currentPhaseNumber = -1;
	public int currentPhaseNumber {
		get { return _currentPhaseNumber; }
		// Only a real change has effects: assigning the current number again neither raises
		// OnPhaseChanged nor restarts the phase container. ResetPatternDelays restarts it
		// explicitly when that is needed.
		protected set {
			if (_currentPhaseNumber != value) {
				_currentPhaseNumber = value;
				if (OnPhaseChanged != null) {
					OnPhaseChanged(_currentPhaseNumber);
				}
				// OnPhaseChanged fires even for an out-of-range value such as -1, but StartPhase
				// runs only for a valid index.
				if (bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber) {
					bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.StartPhase();
				}
			}
		}
	}
	/// <summary>
	/// Returns null whenever the index is out of range, so callers that dereference it need a
	/// selected phase.
	/// </summary>
	public virtual BossPhase currentPhase {
		get { return bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber ? bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.phase : null; }
	}
	/// <summary>
	/// Falls back to 20 shield points when no valid phase is selected, which is the value Awake and
	/// a reset refill to before any phases are assigned.
	/// </summary>
	public virtual float shieldHPMax {
		get { return bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber ? bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.shieldHP : 20; }
	}
	/// <summary>
	/// Falls back to shieldRefillDuration (0.5 s) when no valid phase is selected.
	/// </summary>
	public float shieldRefillTamponDuration {
		get { return bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber ? bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.shieldRefillTamponDuration : shieldRefillDuration; }
	}
	/// <summary>
	/// Falls back to headLookControllerStartAccelerationLength, 0.2, when no valid phase is
	/// selected; HandleOnCloseCombatModeChange divides by this value to scale the shield on leaving
	/// close combat.
	/// </summary>
	public float shieldCloseModeFullRefillDuration {
		get { return bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber ? bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.shieldCloseModeFullRefillDuration : headLookControllerStartAccelerationLength; }
	}
	/// <summary>
	/// Falls back to 5 seconds; Update ends a pending weakened state once this much time has passed
	/// since weakStartTime.
	/// </summary>
	public float weakenedStateDuration {
		get { return bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber ? bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.weakenedStateDuration : 5f; }
	}
	/// <summary>
	/// Starts at 1 and changes only in PhaseDidChange and HandleChangePhaseStart, which copy the
	/// stance from the current phase container.
	/// </summary>
	protected int _currentStance = 1;
	public int currentStance {
		get { return _currentStance; }
	}

	/// <summary>
	/// Fired by PrepareToBeWeak; each subscriber's Callback is invoked through the manager's
	/// OnTrigger.
	/// </summary>
	public EmbeddedDelegateManager<GameEventDelegateSubscriber> OnWeakenedDM = new EmbeddedDelegateManager<GameEventDelegateSubscriber>(s => s.Callback());
	/// <summary>
	/// Fired by PlayStun before the stun animation trigger is set.
	/// </summary>
	public EmbeddedDelegateManager<GameEventDelegateSubscriber> OnStunDM = new EmbeddedDelegateManager<GameEventDelegateSubscriber>(s => s.Callback());

	/// <summary>
	/// Marks that a shield refill is owed: set by PlayWeakened, OnMCKONotCCMNotGameOver and
	/// OnPlayerArenaRegen, cleared by every StartShieldRegen call, and read by CanRegen and
	/// HandleOnRegenFullHP.
	/// </summary>
	private bool _shouldRegen = false;
	private bool shouldRegen { get { return _shouldRegen; } set {
			if (_shouldRegen != value) {
				_shouldRegen = value;
			}
		} }

	public float shieldHp {
		get { return _shieldHp; }
		set {
			_shieldHp = value;
		}
	}
	/// <summary>
	/// Current shield points. ReceiveDamages lowers it with a floor of 0, and Update raises it
	/// during a refill and then clamps it to 0..shieldHPMax.
	/// </summary>
	protected float _shieldHp { get; set; }
	/// <summary>
	/// Set by PrepareToBeWeak and cleared by EndWeakened. While true, shield damage is skipped and
	/// Update runs the weakened timeout instead of the empty-shield checks.
	/// </summary>
	public bool shouldBeWeakened {
		get;
		set;
	}
	private bool _isWeakened = false;
	/// <summary>
	/// Set by PlayWeakened and cleared by EndWeakened only when interruptWeakened is true, so the
	/// plain timeout in Update leaves it set. While it is true, CanBeHit and
	/// ProcessDamageResolution reject every hit type except sword.
	/// </summary>
	public bool isWeakened {
		get { return _isWeakened; }
		set {
			_isWeakened = value;
		}
	}
	/// <summary>
	/// Shield points still to be added by the running refill, spread over shieldRefillDuration; 0
	/// means no refill is running.
	/// </summary>
	public float shieldHpRefillInProgress { get; set; }
	/// <summary>
	/// Time the running refill began, or -1 when none is running; CanRegen requires it to be
	/// negative.
	/// </summary>
	private float shieldRefillStartDate { get; set; }
	private float weakStartTime = 0;
	/// <summary>
	/// Time close combat mode was last entered; on exit, the time spent in it scales how much of
	/// the shield comes back.
	/// </summary>
	private float closeModeEnterStartDate = -1f;
	/// <summary>
	/// Either weakened flag counts, but only while the pawn still has HP, so a dead pawn never
	/// reports as weakened.
	/// </summary>
	public override bool IsWeakened() {
		return (shouldBeWeakened || isWeakened) && pawn.damageable.hp > 0;
	}
	/// <summary>
	/// Optional child component with at least three strongside entries, indexed 0 to 2 in Awake and
	/// Update.
	/// </summary>
	private NPCStrongsides strongsides = null;
	/// <summary>
	/// Cone direction and full width in degrees, relative to the pawn's forward and about the up
	/// axis; these and the pairs below are refreshed from the current state each frame.
	/// </summary>
	private float currentStrongsideDirection = 0;
	private float currentStrongsideAngle = 0;
	private float currentStrongsideDirection2 = 0;
	private float currentStrongsideAngle2 = 0;
	private float currentStrongsideDirection3 = 0;
	private float currentStrongsideAngle3 = 0;
	/// <summary>
	/// A range of zero or less is replaced by the close combat radius in CheckStrongsideRange.
	/// </summary>
	private float currentStrongsideRange = -1f;
	private float currentStrongsideRange2 = -1f;
	private float currentStrongsideRange3 = -1f;
	private bool _incomingSlash = false;
	/// <summary>
	/// True only inside the short window opened by PlayerWillSwordAttack (slashValidityDuration,
	/// 0.2 s), and only until the sword attack ends or a sword hit on this pawn clears it.
	/// </summary>
	public bool incomingSlash { get { return _incomingSlash && slashTimer > Time.time; }}
	
	private bool _incomingSlashIsCharged = false;
	/// <summary>
	/// Same window as incomingSlash, and also requires that the announced attack was charged.
	/// </summary>
	public bool incomingChargedSlash { get { return _incomingSlash && _incomingSlashIsCharged && slashTimer > Time.time; }}

	private float slashTimer = -1f;
	private float slashValidityDuration = 0.2f;

	/// <summary>
	/// Remaining extra hits that get the slower recover animation: -1 means none, 1 to 3 comes from
	/// SetRecoverSlowHitsAllowedRemainingAmount, and each further uncharged sword hit during a hit
	/// animation lowers it by one.
	/// </summary>
	protected int recoverSlowHitsAllowedRemainingAmount = -1;
	private bool lastHitIsSwordNotCharged = false;
	
	public bool forceGroundFall { get; set; }

	private BehaviorTree _behaviourTree = null;
	/// <summary>
	/// Looked up lazily on first access and cached; a missing component is looked up again on each
	/// access until one is found.
	/// </summary>
	public BehaviorTree behaviourTree {
		get {
			if (_behaviourTree == null) {
				_behaviourTree = GetComponent<BehaviorTree>();
			}
			return _behaviourTree;
		}
	}

	/// <summary>
	/// Cleared on game reset; nothing else in this class sets it.
	/// </summary>
	public bool hasWokenUp = false;

	public HeadLookController headLookController { get; set; }
	public BoomerangProjectileProperty currentBoomerang { get; set; }
	public YoYoProjectileProperty currentYoyo { get; set; }
		
	/// <summary>
	/// The virtual members from here down to ccmAdditionalCameraHeightOffset give generic or empty
	/// defaults that subclasses can override per enemy.
	/// </summary>
	public virtual MeleeSequenceId meleeSequenceId {
		get { return MeleeSequenceId.Generic; }
	}
	public virtual PhaseChangeSequenceId phaseChangeSequenceId {
		get { return PhaseChangeSequenceId.None; }
	}
	public virtual GameOverSequenceId gameOverSequenceId {
		get { return GameOverSequenceId.Generic; }
	}
	public virtual GrabSequenceId grabSequenceId {
		get { return GrabSequenceId.None; }
	}
	public virtual float ccmAdditionalCameraHeightOffset {
		get { return 0; }
	}
	
	/// <summary>
	/// The three counters are reset on every assignment to currentPlayedPattern, even of the same
	/// pattern. They are increased by HandleOnHit for bullet and sword hits and by
	/// HandleOnShieldHit.
	/// </summary>
	[HideInInspector] public int currentPatternBulletHitsAmount = 0;
	[HideInInspector] public int currentPatternSwordHitsAmount = 0;
	[HideInInspector] public int currentPatternShieldHitsAmount = 0;
	
	/// <summary>
	/// While either of these two flags is set, the pawn may use breakable navmesh areas, and
	/// ExecuteMove cancels any step whose path is blocked. Each flag is a single bool, so a nested
	/// Begin and End pair clears it for the outer caller as well.
	/// </summary>
	private bool nonPathMovement = false;
	private bool goToContactMovement = false;
	protected bool traversingOffMeshLink = false;
	/// <summary>
	/// Written at the very end of LateUpdate; UpdateOffmeshLink steps from it on the next frame.
	/// </summary>
	protected Vector3 lastFramePosition;
	protected Vector3 offmeshLinkStartPosition = Vector3.zero;
	/// <summary>
	/// Set when the pawn stands on a breakable area it is no longer allowed on; LateUpdate then
	/// recomputes the area mask every frame until this clears.
	/// </summary>
	protected bool shouldGetOutOfBreakableLayer = false;
	
	/// <summary>
	/// Raised by CheckStartPhasePatternInvincibility; IsInvincible also requires the current phase
	/// to still want its start pattern.
	/// </summary>
	private bool startPhasePatternInvincibility = false;
	
	// ppTimedPositions saved every 50ms
	private List<TimedPosition> ppTimedPositions;
	
	// GGTC
	private Vector3 ppDidNotMoveFrom;
	/// <summary>
	/// The three pairs below hold an anchor position and the time stillness began; -1 means the
	/// player is not considered still in that sense. The getters near the end of the class turn the
	/// time into an elapsed duration.
	/// </summary>
	private float ppDidNotMoveSince = -1;
	private Vector3 ppDidNotMoveLateralFrom;
	private float ppDidNotMoveLateralSince = -1;
	private Vector3 ppDidNotMoveDistanceFrom;
	private float ppDidNotMoveDistanceSince = -1;
	
	private DebugGoToContactTarget goToContactTarget = null;
	
	private bool shouldInterruptCurrentAttackPattern = false;

	[HideInInspector] public bool shouldPlayMcArenaDeathIdlePattern = false;
	
	/// <summary>
	/// Set to -1 by the KeepAnimation transition so that the next enable always re-seeds the head
	/// target; otherwise it holds the last time the head target was set or the controller was
	/// disabled.
	/// </summary>
	protected float lastHeadLookControllerUpdate = 0;
	protected Vector3 lastHeadLookControllerRelativeTarget;
	/// <summary>
	/// Start of the speed ramp for head and body turning, or -1 when no ramp is running.
	/// </summary>
	protected float headLookControllerStartTimer = -1f;
	
	/// <summary>
	/// Set or cleared by HandleOnNPCLookAt. Update uses it only when the current state does not ask
	/// to look at the player.
	/// </summary>
	protected GameObject lookAtTarget;

	protected bool isTeleporting = false;

	/// <summary>
	/// Frame number on which Update stops the agent and drops its path, or -1; PlayWeakened
	/// schedules it for the following frame.
	/// </summary>
	private int stopAndResetNavMeshAgentAt = -1;
	
	private VFXSpecialWarning vfxSpecialWarning;
	
	/// <summary>
	/// Kept squared so it can be compared directly with sqrMagnitude in the stillness test.
	/// </summary>
	private float sqrPlayerStillDistanceBuffer;
	#endregion

	#region Unity function
	public override void Awake() {
		// The square is computed before base.Awake, so it is ready even if the base class calls
		// back into this controller.
		sqrPlayerStillDistanceBuffer = Helper.Square(Tweakables.instance.mcSettings.playerStillDistanceBuffer);
		
		base.Awake();
		// The cast requires the pawn to be an AIPawn; any other pawn type throws
		// InvalidCastException here.
		aiPawn = (AIPawn)pawn;
		// Immediate refill to the full shield; with no valid phase yet, shieldHPMax gives the
		// 20-point fallback.
		StartShieldRegen(false, true);
		weakStartTime = 0;
		_incomingSlash = false;
		slashTimer = -1;
		shouldPlayMcArenaDeathIdlePattern = false;
		currentStrongsideAngle = 0;
		currentStrongsideDirection = 0;
		currentStrongsideAngle2 = 0;
		currentStrongsideDirection2 = 0;
		currentStrongsideAngle3 = 0;
		currentStrongsideDirection3 = 0;
		// The initial capacity only avoids early reallocations; Update trims entries older than
		// 1.5 s, so the list stays bounded.
		ppTimedPositions = new List<TimedPosition>(80);
		forceGroundFall = false;
		// An optional scene marker, hidden at start and shown only through
		// UpdateGoToContactTargetPosition.
		goToContactTarget = FindObjectOfType<DebugGoToContactTarget>();
		if (goToContactTarget != null) {
			goToContactTarget.gameObject.SetActive(false);
		}
		headLookController = GetComponent<HeadLookController>();
		strongsides = GetComponentInChildren<NPCStrongsides>();
		if (strongsides != null) {
			// All three cones start at the close combat radius with no direction or angle until
			// Update fills them in.
			strongsides.strongsides[0].SetSide(GetDefaultStrongsideRange());
			strongsides.strongsides[1].SetSide(GetDefaultStrongsideRange());
			strongsides.strongsides[2].SetSide(GetDefaultStrongsideRange());
		}
		vfxSpecialWarning = GetComponentInChildren<VFXSpecialWarning>();

		// this instance of the pawn will interact with breakable GPEs
		// if the MC is in close combat mode
		CheckWalkableNavMeshLayers();
		
		// ignore pawn raycast on NPC children, because they have specific colliders
		if (hitResolverArray != null && hitResolverArray.Length > 0) {
			// Every child on the NPC layer stops colliding with every collider that carries a hit
			// resolver, so their collisions do not interfere with each other.
			int layerId = LayerMask.NameToLayer(NORRELIAStrings.layerNPC);
			for (int i = 0; i < transform.childCount; i++) {
				if (transform.GetChild(i).gameObject.layer == layerId) {
					Collider col = transform.GetChild(i).GetComponent<Collider>();
					for (int j = 0; j < hitResolverArray.Length; ++j) {
						Collider hitCol = hitResolverArray[j].GetComponent<Collider>();
						if (hitCol != null) {
							Physics.IgnoreCollision(col, hitCol, true);
						}
					}
				}
			}
		}
		
		// These two subscriptions are made in Awake and removed only in OnDestroy, so they stay
		// active while the object is disabled, unlike the ones in OnEnable.
		GameEventManager.OnNavMeshAllowedAreasChanged += CheckWalkableNavMeshLayers;
		GameEventManager.OnChangeGameState += OnChangeGameState;
	}

	public override void Start() {
		base.Start();
		// The area cost of 1 is set only when the agent is enabled at Start.
		if (navMeshAgent.enabled) {
			navMeshAgent.SetAreaCost(NavMesh.GetAreaFromName(NORRELIAStrings.navMeshAIBestPathLayer), 1f);
		}
		// The arena player pawn becomes the enemy; Update's sampling and the stand-up duration in
		// OnPlayerArenaRegen depend on it.
		currentEnemy = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
	}
		
	/// <summary>
	/// Disposes the phase data assigned through bossFightPhases before unsubscribing.
	/// </summary>
	public override void OnDestroy() {
		if (_bfp != null) {
			_bfp.Dispose();
		}
		GameEventManager.OnNavMeshAllowedAreasChanged -= CheckWalkableNavMeshLayers;
		GameEventManager.OnChangeGameState -= OnChangeGameState;
		base.OnDestroy();
	}
	
	public override void OnEnable() {
		base.OnEnable();
		CheckWalkableNavMeshLayers();
		GameEventManager.OnCloseCombatModeChange += HandleOnCloseCombatModeChange;
		GameEventManager.OnMCKONotCCMNotGameOver += OnMCKONotCCMNotGameOver;
		GameEventManager.OnPlayerSwordAttackEnd += OnPlayerSwordAttackEnd;
		GameEventManager.OnHit += HandleOnHit;
		GameEventManager.OnTriggerPhaseChange += HandleChangePhaseStart;
		GameEventManager.OnInGameSequenceEnd += HandleOnInGameSequenceEnd;
		GameEventManager.OnRegenFullHP += HandleOnRegenFullHP;
		GameEventManager.OnNPCLookAt += HandleOnNPCLookAt;
		GameEventManager.OnBoomerangProjectileStart += HandleOnBoomerangProjectileStart;
		GameEventManager.OnBoomerangProjectileEnd += HandleOnBoomerangProjectileEnd;
		GameEventManager.OnYoYoProjectileStart += HandleOnYoYoProjectileStart;
		GameEventManager.OnYoYoProjectileEnd += HandleOnYoYoProjectileEnd;
	}
	
	public override void OnDisable() {
		base.OnDisable();
		GameEventManager.OnCloseCombatModeChange -= HandleOnCloseCombatModeChange;
		GameEventManager.OnMCKONotCCMNotGameOver -= OnMCKONotCCMNotGameOver;
		GameEventManager.OnPlayerSwordAttackEnd -= OnPlayerSwordAttackEnd;
		GameEventManager.OnHit -= HandleOnHit;
		GameEventManager.OnTriggerPhaseChange -= HandleChangePhaseStart;
		GameEventManager.OnInGameSequenceEnd -= HandleOnInGameSequenceEnd;
		GameEventManager.OnRegenFullHP -= HandleOnRegenFullHP;
		GameEventManager.OnNPCLookAt -= HandleOnNPCLookAt;
		GameEventManager.OnBoomerangProjectileStart -= HandleOnBoomerangProjectileStart;
		GameEventManager.OnBoomerangProjectileEnd -= HandleOnBoomerangProjectileEnd;
		GameEventManager.OnYoYoProjectileStart -= HandleOnYoYoProjectileStart;
		GameEventManager.OnYoYoProjectileEnd -= HandleOnYoYoProjectileEnd;
	}
	
	/// <summary>
	/// Weakness is ended before the shield is refilled in full, and the base reset runs last, after
	/// all local state has been restored.
	/// </summary>
	public override void OnGameReset() {
		hasWokenUp = false;
		if (IsWeakened()) {
			EndWeakened(true);
		}
		StartShieldRegen(false, true);
		// A generated pawn state gets its own reset hook so it can drop any state tied to this
		// controller.
		if (this.pawnStateController.currentState != null && this.pawnStateController.currentState is AutoGeneratedPawnState) {
			((AutoGeneratedPawnState)this.pawnStateController.currentState).OnPawnControllerReset();
		}
		// reset animator
		if (animator.enabled && animator.isInitialized) {
			// Triggers left set before a reset would fire on the next animator update, so each one
			// is cleared. This runs only on an enabled, initialized animator.
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TStun);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TWeak);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TEndAutomatizedLoop);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TRegen);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGroundStandUp);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TParryHit);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGuard);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGuardHit);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabStart);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabSuccess);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TChangePhaseStart);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGameOverStart);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TMeleeStart);
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PGuarding, false);
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PUsingLegsMovement, false);
		}
		// Zeroed angles make every strongside cone empty until the next state query, so
		// IsPlayerInStrongside falls back to its default argument.
		currentStrongsideAngle = 0;
		currentStrongsideDirection = 0;
		currentStrongsideAngle2 = 0;
		currentStrongsideDirection2 = 0;
		currentStrongsideAngle3 = 0;
		currentStrongsideDirection3 = 0;
		_incomingSlash = false;
		slashTimer = -1;
		recoverSlowHitsAllowedRemainingAmount = -1;
		lastHitIsSwordNotCharged = false;
		forceGroundFall = false;
		shouldPlayMcArenaDeathIdlePattern = false;
		// The player history and all three stillness timers restart from scratch.
		ppTimedPositions.Clear();
		ppDidNotMoveSince = -1;
		ppDidNotMoveLateralSince = -1;
		ppDidNotMoveDistanceSince = -1;
		// An off-mesh link in progress is completed before the path is stopped, so the agent is
		// not left on the link.
		if (navMeshAgent.isOnOffMeshLink) {
			navMeshAgent.CompleteOffMeshLink();
		}
		if (navMeshAgent.hasPath) {
			navMeshAgent.Stop();
		}
		stopAndResetNavMeshAgentAt = -1;
		traversingOffMeshLink = false;
		goToContactMovement = false;
		nonPathMovement = false;
		shouldGetOutOfBreakableLayer = false;
		// Subclasses can opt out of the agent being re-enabled and warped back to the spawn pose.
		if (ShouldNavmeshAgentValuesBeResettedToDefaultAtReset()) {
			navMeshAgent.enabled = true;
			navMeshAgent.Warp(initialPosition);
			transform.rotation = initialRotation;
			CheckWalkableNavMeshLayers();
		}
		startPhasePatternInvincibility = false;
		shouldInterruptCurrentAttackPattern = false;
		currentBoomerang = null;
		currentYoyo = null;
		// gameReset true is passed on to every pattern's interval reset, and the current phase
		// container is restarted.
		ResetPatternDelays(true);
		if (animator.enabled && animator.isInitialized) {
			// Forces the idle state at once instead of waiting for transitions.
			animator.Play(UnitySingleton<HashManager>.Instance.NormalIdle);
		}
		base.OnGameReset();
	}

	protected virtual void OnChangeGameState(GameState previousState, GameState newState) {
	}

	public override void Update() {
		base.Update();
		// The first five frames skip everything after base.Update, presumably so dependencies set
		// up in other Start calls exist first; the pawn neither turns, refills its shield nor
		// samples during them.
		if (Time.frameCount < 5) {
			return;
		}
		// Runs the stop scheduled by PlayWeakened exactly one frame later. A frame that is missed
		// because the value was overwritten never fires.
		if (stopAndResetNavMeshAgentAt == Time.frameCount) {
			stopAndResetNavMeshAgentAt = -1;
			StopAndResetNavMeshAgentPath();
		}
		// Once the player is airborne again and alive, an idle pattern played for the player's
		// knockout is interrupted.
		if (shouldPlayMcArenaDeathIdlePattern && !UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().pawnStateController.currentState.IsOnGround() && UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().damageable.hp > 0) {
			shouldPlayMcArenaDeathIdlePattern = false;
			if (currentPlayedPattern != null && currentPhase != null && currentPlayedPattern.patternType == BossPhase.EPatternType.Idle) {
				InterruptCurrentPattern();
			}
		}
		// The look-at and facing modes are exclusive and tried in a fixed order: the player, then
		// the lookAtTarget set by an event, then the state's face-player request, then the state's
		// face-object target.
		if (ShouldLookAtMC()) {
			ExecuteLookAtMCUpdate();
		} else if (lookAtTarget != null) {
			ExecuteLookAtUpdate(lookAtTarget.transform.position);
		} else if (pawnStateController.currentState.FaceMC()) {
			ExecuteFaceMCUpdate();
		} else if (pawnStateController.currentState.FaceGameObject() != null) {
			ExecuteFaceGameObjectUpdate(pawnStateController.currentState.FaceGameObject());
		}
		// When the forced timer runs out, the end event is raised only if the state itself is not
		// still unstoppable.
		if (unstoppableTimer > 0 && unstoppableTimer <= Time.time) {
			unstoppableTimer = -1;
			if (!IsUnstoppable()) {
				GameEventManager.UnstoppableEnd(gameObject);
			}
		}
		// The refill adds shieldHpRefillInProgress * deltaTime / 0.5 each frame. Example: 10
		// points to add gives 20 per second. On the frame past the end, with the end 0.02 s ago
		// and deltaTime 0.016, it adds (0.016 + 0.02) * 20 = 0.72, then clears the refill. The
		// clamp keeps the result within 0..shieldHPMax.
		if (shieldHpRefillInProgress > 0) {
			if (Time.time > shieldRefillStartDate + shieldRefillDuration) {
				_shieldHp += (Time.deltaTime - (shieldRefillStartDate + shieldRefillDuration - Time.time)) * shieldHpRefillInProgress / shieldRefillDuration;
				shieldHpRefillInProgress = 0;
				shieldRefillStartDate = -1;
			} else {
				_shieldHp += Time.deltaTime * shieldHpRefillInProgress / shieldRefillDuration;
			}
			_shieldHp = Mathf.Clamp(_shieldHp, 0, shieldHPMax);
		}
		// weaken when no shield, if can be weakened
		if (!shouldBeWeakened && !UnitySingleton<GameManager>.Instance.closeCombatModeOn) {
			if (HasWeakanedState()) {
				if (_shieldHp <= 0 && !isWeakened && !CanRegen()) {
					PrepareToBeWeak();
				}
			} else if (_shieldHp <= 0 && pawn.damageable.hp > 0) {
				this.pawn.damageable.ApplyDamageDirect(this.pawn.damageable.hp, null);
			}
		} else if (shouldBeWeakened && Time.time - weakStartTime > weakenedStateDuration) {
			EndWeakened();
		}
		
		if (strongsides != null) {
			if (pawnStateController.currentState != null) {
				// The state writes all nine values; when there is no state, the previous frame's
				// values are kept.
				pawnStateController.currentState.GetStrongside(out currentStrongsideDirection, out currentStrongsideAngle, out currentStrongsideRange, out currentStrongsideDirection2, out currentStrongsideAngle2, out currentStrongsideRange2, out currentStrongsideDirection3, out currentStrongsideAngle3, out currentStrongsideRange3);
			}
			float currentStrongsideRangeToApply = CheckStrongsideRange(currentStrongsideRange);
			float currentStrongsideRange2ToApply = CheckStrongsideRange(currentStrongsideRange2);
			float currentStrongsideRange3ToApply = CheckStrongsideRange(currentStrongsideRange3);
			// Each cone's direction is the pawn forward rotated about the up axis by the stored
			// degrees.
			strongsides.strongsides[0].SetSide(Quaternion.AngleAxis(currentStrongsideDirection, Vector3.up) * transform.forward, currentStrongsideAngle, currentStrongsideRangeToApply);
			strongsides.strongsides[1].SetSide(Quaternion.AngleAxis(currentStrongsideDirection2, Vector3.up) * transform.forward, currentStrongsideAngle2, currentStrongsideRange2ToApply);
			strongsides.strongsides[2].SetSide(Quaternion.AngleAxis(currentStrongsideDirection3, Vector3.up) * transform.forward, currentStrongsideAngle3, currentStrongsideRange3ToApply);
		}
		// Sampling pauses while time scale is 0 or there is no enemy. The test compares the oldest
		// sample, so once the oldest is more than 0.05 s old a new sample is added on each frame.
		if (TimeManager.timeScale > 0 && currentEnemy != null) {
			if (ppTimedPositions.Count == 0 || ppTimedPositions[0].time < Time.time - 0.05f) {
				ppTimedPositions.Add(new TimedPosition(Time.time, UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position));
				// A grounded player counts as not still in all three senses.
				if (currentEnemy.pawnStateController.currentState.IsOnGround()) {
					ppDidNotMoveSince = -1;
					ppDidNotMoveLateralSince = -1;
					ppDidNotMoveDistanceSince = -1;
				} else {
					Vector3 toMCRelative = (currentEnemy.transform.position - transform.position).normalized;
					// GGTC
					if (ppDidNotMoveSince < 0 && ppTimedPositions.Count > 2) {
						// Still when the newest sample is within about 0.03 units (squared 0.001)
						// of the sample two entries back. The start time is taken from that older
						// sample, so the measured duration includes it.
						if ((ppTimedPositions[ppTimedPositions.Count - 1].position - ppTimedPositions[ppTimedPositions.Count - 3].position).sqrMagnitude < 0.001f) {
							ppDidNotMoveSince = ppTimedPositions[ppTimedPositions.Count - 3].time;
							ppDidNotMoveFrom = ppTimedPositions[ppTimedPositions.Count - 3].position;
						}
					} else if (ppDidNotMoveSince > 0) {
						// Stillness ends once the player strays farther than the tweakable buffer
						// from the anchor.
						if ((ppTimedPositions[ppTimedPositions.Count - 1].position - ppDidNotMoveFrom).sqrMagnitude > sqrPlayerStillDistanceBuffer) {
							ppDidNotMoveSince = -1;
						}
					}
					// GGTC align
					if (ppDidNotMoveLateralSince < 0 && ppTimedPositions.Count > 2) {
						// Lateral stillness uses only the motion component perpendicular, on the
						// horizontal plane, to the pawn-to-player direction. Radial movement
						// toward or away from the pawn does not end it.
						if (Math.Abs(Vector3.Dot(ppTimedPositions[ppTimedPositions.Count - 1].position - ppTimedPositions[ppTimedPositions.Count - 3].position, Quaternion.AngleAxis(90, Vector3.up) * toMCRelative)) < 0.01f) {
							ppDidNotMoveLateralSince = ppTimedPositions[ppTimedPositions.Count - 3].time;
							ppDidNotMoveLateralFrom = ppTimedPositions[ppTimedPositions.Count - 3].position;
						}
					} else if (ppDidNotMoveLateralSince > 0) {
						if (Math.Abs(Vector3.Dot(ppTimedPositions[ppTimedPositions.Count - 1].position - ppDidNotMoveLateralFrom, Quaternion.AngleAxis(90, Vector3.up) * toMCRelative)) > Tweakables.instance.mcSettings.playerAlignementStillDistanceBuffer) {
							ppDidNotMoveLateralSince = -1;
						}
					}
					// GGTC dist
					if (ppDidNotMoveDistanceSince < 0 && ppTimedPositions.Count > 2) {
						// Distance stillness uses only the motion component along the
						// pawn-to-player direction, so circling around the pawn does not end it.
						if (Math.Abs(Vector3.Dot(ppTimedPositions[ppTimedPositions.Count - 1].position - ppTimedPositions[ppTimedPositions.Count - 3].position, toMCRelative)) < 0.01f) {
							ppDidNotMoveDistanceSince = ppTimedPositions[ppTimedPositions.Count - 3].time;
							ppDidNotMoveDistanceFrom = ppTimedPositions[ppTimedPositions.Count - 3].position;
						}
					} else if (ppDidNotMoveDistanceSince > 0) {
						if (Math.Abs(Vector3.Dot(ppTimedPositions[ppTimedPositions.Count - 1].position - ppDidNotMoveDistanceFrom, toMCRelative)) > Tweakables.instance.mcSettings.playerDistanceStillDistanceBuffer) {
							ppDidNotMoveDistanceSince = -1;
						}
					}
				}
			}
			// Samples older than 1.5 s are dropped from the front; the list stays in time order
			// because samples are only appended.
			while (ppTimedPositions.Count > 0 && ppTimedPositions[0].time < Time.time - 1.5f) {
				ppTimedPositions.RemoveAt(0);
			}
		}
	}
	
	/// <summary>
	/// A positive requested range is used only outside close combat. Example: -1 in any mode, or 5
	/// with close combat on, both give closeCombatRadius; 5 with close combat off gives 5.
	/// </summary>
	protected virtual float CheckStrongsideRange(float requestedRange) {
		return requestedRange > 0 && !UnitySingleton<GameManager>.Instance.closeCombatModeOn ? requestedRange : Tweakables.instance.ccmSettings.closeCombatRadius;
	}

	protected virtual bool ShouldLookAtMC() {
		return pawnStateController.currentState.LookAtMC();
	}

	/// <summary>
	/// The off-mesh step runs before lastFramePosition is stored, so the next frame's step starts
	/// from this frame's final position.
	/// </summary>
	public override void LateUpdate() {
		base.LateUpdate();
		UpdateOffmeshLink();
		if (shouldGetOutOfBreakableLayer) {
			CheckWalkableNavMeshLayers();
		}
		lastFramePosition = transform.position;
	}
	#endregion

	#region Offmesh links
	/// <summary>
	/// Moves the pawn across a link by hand at walking speed and hands control back to the agent
	/// once the end is passed. The area mask is recomputed at entry and exit, because traversing a
	/// link permits breakable areas.
	/// </summary>
	public virtual void UpdateOffmeshLink() {
		if (navMeshAgent.isOnOffMeshLink) {
			if (!traversingOffMeshLink) {
				traversingOffMeshLink = true;

				// this instance of the pawn will interact with breakable GPEs
				// when its on an offmesh link
				CheckWalkableNavMeshLayers();

				// The previous frame's position is used as the start, so the travel direction
				// stays fixed for the whole link.
				offmeshLinkStartPosition = lastFramePosition;
			}
			// Falls back to the pawn's max walk speed when the agent speed is 0.1 or lower.
			// Example: speed 4 at deltaTime 0.02 moves 0.08 units this frame.
			float distPerFrame = (navMeshAgent.speed > 0.1f ? navMeshAgent.speed : aiPawn.maxWalkSpeed) * Time.deltaTime;
			Vector3 newPosition = lastFramePosition + (navMeshAgent.currentOffMeshLinkData.endPos - offmeshLinkStartPosition).normalized * distPerFrame;
			transform.position = newPosition;
			float dot = Vector3.Dot(navMeshAgent.currentOffMeshLinkData.endPos - offmeshLinkStartPosition, navMeshAgent.currentOffMeshLinkData.endPos - transform.position);
			// A dot product of zero or less means the remaining vector to the end now points
			// against the link direction, so the end has been reached or passed.
			if (dot <= 0) {
				traversingOffMeshLink = false;

				// end of offmesh link, so take back standard layers
				CheckWalkableNavMeshLayers();

				// The destination is saved before CompleteOffMeshLink and passed back to
				// SetDestination after the warp, which plans a fresh path from the landing point.
				Vector3 destination = navMeshAgent.destination;
				navMeshAgent.CompleteOffMeshLink();
				navMeshAgent.Warp(newPosition);
				navMeshAgent.Resume();
				SetDestination(destination);
			} else {
				if (pawnStateController.currentState.ShouldOrientOnTravel()) {
					OrientTowards(navMeshAgent.currentOffMeshLinkData.endPos - offmeshLinkStartPosition);
				}
			}
		} else if (traversingOffMeshLink) {
			traversingOffMeshLink = false;

			// end of offmesh link, so take back standard layers
			CheckWalkableNavMeshLayers();
		}
	}

	public virtual bool IsJumpingOnOffMeshLink() {
		return false;
	}

	public bool IsTraversingOffmeshLink() {
		return traversingOffMeshLink;
	}
	#endregion

	#region Rotation
	/// <summary>
	/// Height is ignored, and no turn happens within 0.1 units of the player, which keeps Normalize
	/// off a near-zero vector.
	/// </summary>
	public virtual void ExecuteFaceMCUpdate(float speedMod = 1) {
		Vector3 toTarget = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position;
		toTarget.y = 0;
		if (toTarget.sqrMagnitude > 0.01f) {
			toTarget.Normalize();
			Helper.ProgressiveRotate(transform, toTarget, pawnStateController.currentState.GetFaceMCMaxRotationSpeed() * speedMod, Time.deltaTime);
		}
	}

	/// <summary>
	/// Unlike the player version, the direction keeps its vertical part and has no minimum
	/// distance.
	/// </summary>
	public virtual void ExecuteFaceGameObjectUpdate(GameObject target) {
		Vector3 toTarget = (target.transform.position - transform.position).normalized;
		Helper.ProgressiveRotate(transform, toTarget, pawnStateController.currentState.GetFaceMCMaxRotationSpeed(), Time.deltaTime);
	}

	/// <summary>
	/// Forward aims the head at a point 10 units ahead and 1.7 up. ToTarget limits the horizontal
	/// angle to half of headLookFieldAngle and keeps the distance and height. Example: with a 120
	/// degree field, a target 90 degrees to the side is moved to 60 degrees.
	/// </summary>
	public void SetHeadLookTransition(ELookAtTransition transitionType, Vector3 targetPosition) {
		switch (transitionType) {
			case ELookAtTransition.KeepAnimation:
				lastHeadLookControllerUpdate = -1;
				break;
			case ELookAtTransition.Forward:
				lastHeadLookControllerUpdate = Time.time;
				headLookController.target = transform.position + transform.forward * 10 + transform.up * 1.7f;
				break;
			case ELookAtTransition.ToTarget:
				lastHeadLookControllerUpdate = Time.time;
				Vector3 toTarget = targetPosition;
				float offsetY = targetPosition.y - transform.position.y;
				toTarget.y = transform.position.y;
				float angle = Helper.GetOrientedAngleDegrees(transform.forward, toTarget - transform.position);
				if (Mathf.Abs(angle) > aiPawn.headLookFieldAngle / 2) {
					float clampAngle = Mathf.Clamp(angle, -aiPawn.headLookFieldAngle / 2, aiPawn.headLookFieldAngle / 2);
					targetPosition = Quaternion.AngleAxis(clampAngle, Vector3.up) * transform.forward * (toTarget - transform.position).magnitude + new Vector3(0, offsetY, 0) + transform.position;
				}
				headLookController.target = targetPosition;
				break;
		}
	}

	public virtual void EnableHeadLookController(bool enable) {
		if (enable) {
			// When the head was not updated on the previous frame, the target is re-seeded 5 units
			// along the first segment's downward axis and a speed ramp starts. The start time sits
			// 0.001 s in the past so the first ramp ratio is above zero.
			if (Time.time - lastHeadLookControllerUpdate > Time.deltaTime) {
				headLookController.target = -headLookController.segments[0].lastTransform.up * 5 + headLookController.segments[0].lastTransform.position;
				headLookControllerStartTimer = Time.time - 0.001f;
			}
			lastHeadLookControllerRelativeTarget = headLookController.target - transform.position;
		} else {
			// Recording the disable time lets a re-enable on the next frame keep the current
			// target instead of re-seeding it.
			lastHeadLookControllerUpdate = Time.time;
		}
		headLookController.enabled = enable;
	}
	
	public virtual bool ExecuteLookAtMCUpdate() {
		Transform playerTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
		// Aims 1.5 units above the player's origin along the player's up axis.
		Vector3 lookTarget = playerTransform.position + playerTransform.up * 1.5f;
		return ExecuteLookAtUpdate(lookTarget);
	}

	/// <summary>
	/// The body turns only past 40% of the head field, and the head chases a clamped target at a
	/// limited speed. The body's measured turn rate is added to the head speed so the head is not
	/// left behind. Returns false without doing anything when there is no head controller or no
	/// state.
	/// </summary>
	public virtual bool ExecuteLookAtUpdate(Vector3 lookTarget, float specificHeadSpeed = -1f, float specificBodySpeed = -1f) {
		if (headLookController != null && pawnStateController.currentState != null) {
			if (!headLookController.enabled) {
				EnableHeadLookController(true);
			}
			// The target is re-seeded when it has collapsed to within about 0.32 units of the
			// pawn, or when no relative target has been stored yet.
			if ((headLookController.target - transform.position).sqrMagnitude < 0.1f || Helper.IsZero(lastHeadLookControllerRelativeTarget)) {
				headLookController.target = -headLookController.segments[0].lastTransform.up * 5 + headLookController.segments[0].lastTransform.position;
				lastHeadLookControllerRelativeTarget = headLookController.target - transform.position;
			}
			Vector3 toTarget = lookTarget;
			float offsetY = lookTarget.y - transform.position.y;
			toTarget.y = transform.position.y;
			float angle = Helper.GetOrientedAngleDegrees(transform.forward, toTarget - transform.position);
			float finalAngularSpeed = 0;
			float initialAbsAngle = Mathf.Abs(angle);
			// Example with a 100 degree field: the body turns beyond 40 degrees, and the head
			// limit is 50 degrees.
			if (initialAbsAngle > aiPawn.headLookFieldAngle * 0.8f / 2) {
				float bodyMaxRotationSpeed = specificBodySpeed < 0 ? pawnStateController.currentState.GetLookAtMCBodyRotationSpeed() : specificBodySpeed;
				// Between the two limits the default body speed ramps linearly across a band of
				// 10% of the field. Example with a 100 degree field: at 45 degrees the speed is
				// (45 - 40) / 10 = 0.5 of full, reaching full speed at 50.
				if (specificBodySpeed < 0 && initialAbsAngle < aiPawn.headLookFieldAngle / 2) {
					bodyMaxRotationSpeed *= (initialAbsAngle - aiPawn.headLookFieldAngle * 0.8f / 2) / (aiPawn.headLookFieldAngle * headLookControllerStartAccelerationLength / 2);
				}
				if (headLookControllerStartTimer > 0 && Time.time - headLookControllerStartTimer <= headLookControllerStartAccelerationLength) {
					// During the start ramp the speed is scaled by elapsed time / 0.2. Example:
					// 0.05 s after enabling gives a quarter of full speed.
					bodyMaxRotationSpeed *= (Time.time - headLookControllerStartTimer) / headLookControllerStartAccelerationLength;
				}
				Helper.ProgressiveRotate(transform, toTarget - transform.position, bodyMaxRotationSpeed, Time.deltaTime);
				// compute last degre / second
				float newAngle = Helper.GetOrientedAngleDegrees(transform.forward, toTarget - transform.position);
				// The body's actual angular speed this frame; it is 0 when the body did not turn.
				finalAngularSpeed = Mathf.Abs((newAngle - angle) / Time.deltaTime);
				angle = newAngle;
			} 
			if (Mathf.Abs(angle) > aiPawn.headLookFieldAngle / 2) {
				float clampAngle = Mathf.Clamp(angle, -aiPawn.headLookFieldAngle / 2, aiPawn.headLookFieldAngle / 2);
				lookTarget = Quaternion.AngleAxis(clampAngle, Vector3.up) * transform.forward * (toTarget - transform.position).magnitude + new Vector3(0, offsetY, 0) + transform.position;
			}
			// A head speed of zero or less falls back to the state's speed, while the body treats
			// only negative values as unset.
			float headMaxRotationSpeed = specificHeadSpeed > 0 ? specificHeadSpeed : pawnStateController.currentState.GetLookAtMCHeadRotationSpeed();
			if (headLookControllerStartTimer > 0 && Time.time - headLookControllerStartTimer <= headLookControllerStartAccelerationLength) {
				headMaxRotationSpeed *= (Time.time - headLookControllerStartTimer) / headLookControllerStartAccelerationLength;
			}
			if (headMaxRotationSpeed > 0) {
				// add body last degree / second to head max speed
				ExecuteSpecificLookAtUpdate(lookTarget, headMaxRotationSpeed + finalAngularSpeed);
				// if too far, reduce it !
				headLookController.target = transform.position + lastHeadLookControllerRelativeTarget;
				float dif = Vector3.Angle(headLookController.target - transform.position, lookTarget - transform.position);
				float time = dif / (headMaxRotationSpeed + finalAngularSpeed);
				if (time > 0) {
					float reductionRatio = Mathf.Min(1, Time.deltaTime / time);
					lookTarget = transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(headLookController.target - transform.position, lookTarget - transform.position, reductionRatio);
				}
			} else {
				// With no positive head speed the subclass hook gets -1, and the head target jumps
				// straight to the clamped goal.
				ExecuteSpecificLookAtUpdate(lookTarget, -1);
			}
			headLookController.target = lookTarget;
			lastHeadLookControllerRelativeTarget = lookTarget - transform.position;
			// The ramp ends once its 0.2 s length has passed; -1 disables the scaling above.
			if (Time.time - headLookControllerStartTimer >= headLookControllerStartAccelerationLength) {
				headLookControllerStartTimer = -1;
			}
			return true;
		}
		return false;
	}

	protected virtual void ExecuteSpecificLookAtUpdate(Vector3 lookTarget, float effectiveHeadRotationSpeed) {
	}

	private void HandleOnNPCLookAt(GameObject go, bool boolValue) {
		// A true flag makes the given object the look target and enables the head controller;
		// false clears it and disables the controller.
		lookAtTarget = boolValue ? go : null;
		EnableHeadLookController(boolValue);
	}
	#endregion

	#region Projectiles
	/// <summary>
	/// Boomerang and yo-yo handlers only store or clear the projectile and notify the
	/// OnNonDestructibleProjectile hook.
	/// </summary>
	protected virtual void HandleOnBoomerangProjectileStart(BoomerangProjectileProperty bpp) {
		currentBoomerang = bpp;
		OnNonDestructibleProjectile(true);
	}
	
	protected virtual void HandleOnBoomerangProjectileEnd(BoomerangProjectileProperty bpp) {
		currentBoomerang = null;
		OnNonDestructibleProjectile(false);
	}
	
	protected virtual void HandleOnYoYoProjectileStart(YoYoProjectileProperty ypp) {
		currentYoyo = ypp;
		OnNonDestructibleProjectile(true);
	}
	
	protected virtual void HandleOnYoYoProjectileEnd(YoYoProjectileProperty ypp) {
		currentYoyo = null;
		OnNonDestructibleProjectile(false);
	}
	
	protected virtual void OnNonDestructibleProjectile(bool start) {
	}
	
	/// <summary>
	/// A live boomerang takes precedence over a yo-yo; with neither, the result is 0.
	/// </summary>
	public float GetNonDestructibleProjectileRemainingTime() {
		if (currentBoomerang != null) {
			return currentBoomerang.timeLeft;
		} else if (currentYoyo != null) {
			return currentYoyo.projectileOwner.remainingLifeTime;
		}
		return 0;
	}
	#endregion

	#region Damage
	/// <summary>
	/// The base class processes the damage first. The shield takes damage only when no weakness is
	/// pending and HP damage is not in effect, and it floors at 0. Example: shield 5 and damage 8
	/// leaves 0, and the other 3 are not carried anywhere.
	/// </summary>
	public override void ReceiveDamages(float damage, HitResolution hitResolution) {
		base.ReceiveDamages(damage, hitResolution);
		if (!shouldBeWeakened && !ShouldReceiveHPDamages()) {
			_shieldHp -= damage;
			_shieldHp = Mathf.Max(_shieldHp, 0);
		}
	}

	/// <summary>
	/// HP takes damage in close combat mode, or once the shield is empty for a pawn that has no
	/// close combat mode.
	/// </summary>
	public virtual bool ShouldReceiveHPDamages() {
		return UnitySingleton<GameManager>.Instance.closeCombatModeOn || (_shieldHp <= 0 && !HasCCM());
	}

	public virtual bool WaitForPawnOnGroundToStartPhaseChange(int comingPhase) {
		return true;
	}

	/// <summary>
	/// Advances only while a next phase exists. Example with 3 phases: index -1 goes to 0, but at
	/// index 2 the test 3 &gt; 3 fails, so a living pawn dies and the call returns false. Without
	/// phase data it does nothing and returns false.
	/// </summary>
	public bool MoveToNextPhase() {
		if (bossFightPhases != null && bossFightPhases.phases != null) {
			if (bossFightPhases.phases.Count > _currentPhaseNumber + 1) {
				currentPhaseNumber++;
				return true;
			} else {
				if (pawn.isAlive) {
					Die();
				}
			}
		}
		return false;
	}

	public void ResetPhase() {
		// Through the setter this raises OnPhaseChanged(-1) when a phase was selected, but starts
		// no phase.
		currentPhaseNumber = -1;	// reset
	}
	#endregion

	#region Patterns
	/// <summary>
	/// The three getters each build any missing dictionaries on first access. One that cannot be
	/// built stays null and is attempted again on every access.
	/// </summary>
	public Dictionary<string, AIBehaviorPattern> behaviorPatternsDict {
		get {
			if (_behaviorPatternsDict == null) {
				CreatePatternsDicts();
			}
			return _behaviorPatternsDict;
		}
	}

	public Dictionary<int, Dictionary<int, string>> patternsNames {
		get {
			if (_patternsNames == null) {
				CreatePatternsDicts();
			}
			return _patternsNames;
		}
	}

	public Dictionary<string, System.Enum> movesEnums {
		get {
			if (_movesEnums == null) {
				CreatePatternsDicts();
			}
			return _movesEnums;
		}
	}

	/// <summary>
	/// Patterns are read from a per-character text resource, and the Resources.Load result serves
	/// only as an existence check before the file is parsed. Each value must be a string holding a
	/// pattern definition. Name lookups are then built from the current phase, or the first phase
	/// when none is selected.
	/// </summary>
	public void CreatePatternsDicts() {
		if (_behaviorPatternsDict == null) {
			string charPatPath = BossPhase.GetCharacterPatternsFilePath(pawn.pawnName);
			TextAsset file = (TextAsset)Resources.Load(charPatPath);
			if (file != null) {
				Dictionary<string, object> patterns = Helper.LoadDictionaryFromFile(charPatPath);
				_behaviorPatternsDict = new Dictionary<string, AIBehaviorPattern>();
				foreach (KeyValuePair<string, object> pair in patterns) {
					_behaviorPatternsDict.Add(pair.Key, new AIBehaviorPattern((string)pair.Value));
				}
			} else {
				Debug.LogWarning("Warning: no attack pattern found for " + pawn.pawnName);
			}
		}
		if (_patternsNames == null) {
			BossPhase phase = currentPhase != null ? currentPhase : bossFightPhases != null && bossFightPhases.phases.Count > 0 ? bossFightPhases.phases[0].bossPhase : null;
			if (phase != null) {
				_patternsNames = new Dictionary<int, Dictionary<int, string>>();
				// Names are grouped under fixed keys: 3 for idle, 0 for attack, 1 for defense and
				// 2 for gap closer. A duplicate id within one type makes Dictionary.Add throw.
				int[] idleIds = phase.GetPatternsIds(BossPhase.EPatternType.Idle);
				_patternsNames.Add(3, new Dictionary<int, string>());
				for (int i = 0; i < idleIds.Length; i++) {
					_patternsNames[3].Add(idleIds[i], phase.GetPatternNameAlloc(BossPhase.EPatternType.Idle, idleIds[i]));
				}
				int[] attackIds = phase.GetPatternsIds(BossPhase.EPatternType.Attack);
				_patternsNames.Add(0, new Dictionary<int, string>());
				for (int i = 0; i < attackIds.Length; i++) {
					_patternsNames[0].Add(attackIds[i], phase.GetPatternNameAlloc(BossPhase.EPatternType.Attack, attackIds[i]));
				}
				int[] defenseIds = phase.GetPatternsIds(BossPhase.EPatternType.Defense);
				_patternsNames.Add(1, new Dictionary<int, string>());
				for (int i = 0; i < defenseIds.Length; i++) {
					_patternsNames[1].Add(defenseIds[i], phase.GetPatternNameAlloc(BossPhase.EPatternType.Defense, defenseIds[i]));
				}
				int[] gapCloserIds = phase.GetPatternsIds(BossPhase.EPatternType.GapCloser);
				_patternsNames.Add(2, new Dictionary<int, string>());
				for (int i = 0; i < gapCloserIds.Length; i++) {
					_patternsNames[2].Add(gapCloserIds[i], phase.GetPatternNameAlloc(BossPhase.EPatternType.GapCloser, gapCloserIds[i]));
				}
			}
		}
		if (_movesEnums == null) {
			// Subclasses fill _movesEnums here; the base version only warns, so the dictionary
			// stays null and every movesEnums access retries.
			CreateMoveEnumsDict();
		}
	}
	
	protected virtual void CreateMoveEnumsDict() {
		Debug.LogWarning("Warning: this function should always be overriden and base function not called.");
	}

	protected AIBehaviorPattern _currentPlayedPattern;
	public virtual AIBehaviorPattern currentPlayedPattern {
		get { return _currentPlayedPattern; }
		// Assigning null also clears the current move. The hit counters reset on every assignment,
		// OnPatternChanged fires only on a real change, and ChangedPlayedPattern runs every time.
		set {
			AIBehaviorPattern previousPlayedPattern = _currentPlayedPattern;
			_currentPlayedPattern = value;
			if (_currentPlayedPattern == null) {
				currentPlayedMove = null;
			}
			currentPatternBulletHitsAmount = 0;
			currentPatternSwordHitsAmount = 0;
			currentPatternShieldHitsAmount = 0;
			if (_currentPlayedPattern != previousPlayedPattern) {
				if (OnPatternChanged != null) {
					OnPatternChanged(previousPlayedPattern, _currentPlayedPattern);
				}
			}
			ChangedPlayedPattern(previousPlayedPattern);
		}
	}
	
	public AIBehaviorPattern currentGrabPattern;
	protected AIBehaviorPatternPossibilityMove _currentPlayedMove;
	public virtual AIBehaviorPatternPossibilityMove currentPlayedMove {
		get { return _currentPlayedMove; }
		// The frame stamp is updated only for a non-null move, but the play-move event is raised
		// for every assignment, null included.
		set {
			_currentPlayedMove = value;
			if (value != null) {
				currentMoveSetDate = Time.frameCount;
			}
			GameEventManager.PawnPlayMove(this.pawn, _currentPlayedMove);
		}
	}

	[HideInInspector] public int currentMoveSetDate = 0;	// used to prevent changes in the same frame - should not be used for other purposes.

	/// <summary>
	/// Set and cleared by the pair of methods in the FSM region; while set, CanDefend refuses.
	/// </summary>
	private bool isDoingUninterruptibleAction = false;

	/// <summary>
	/// Clears the pending grab pattern, resets every pattern's interval timer and restarts the
	/// current phase container. The patterns dictionary must load, because it is enumerated without
	/// a null check.
	/// </summary>
	public void ResetPatternDelays(bool gameReset = false, bool regenFullHp = false) {
		currentGrabPattern = null;
		foreach (KeyValuePair<string, AIBehaviorPattern> pair in behaviorPatternsDict) {
			pair.Value.ResetIntervalTimer(gameReset, regenFullHp);
		}
		if (bossFightPhases != null && bossFightPhases.phases != null && _currentPhaseNumber >= 0 && bossFightPhases.phases.Count > _currentPhaseNumber) {
			bossFightPhases.phases[_currentPhaseNumber].bossPhaseContainer.StartPhase();
		}
	}
	
	/// <summary>
	/// A null previous pattern also leaves the interrupt request as it was.
	/// </summary>
	public virtual void ChangedPlayedPattern(AIBehaviorPattern previousPlayedPattern) {
		// Security : reset shouldInterruptCurrentPattern if we are not on a GapCloseDash or GapCloseTeleport.
		if (previousPlayedPattern != null && previousPlayedPattern.patternType != BossPhase.EPatternType.GapCloser) {
			shouldInterruptCurrentAttackPattern = false;
		}
	}
	
	/// <summary>
	/// The phase index must be valid, because it is indexed without checks. The method sets the
	/// phase camera, HP maximum and full HP, refills the shield immediately, applies the stance for
	/// the first phase only, and clears every live projectile.
	/// </summary>
	public virtual void PhaseDidChange() {
		GameEventManager.SetDefaultArenaCamera(bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.arenaCameraType);
		pawn.damageable.SetMaxHP(bossFightPhases.phases[currentPhaseNumber].phaseHp);
		pawn.damageable.GiveFullHP();
		this.StartShieldRegen(false, true);
		// stance
		if (currentPhaseNumber == 0 && bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.GetMaxAllowedStance() > 1) {
			_currentStance = bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance;
			// Current and previous stance parameters get the same value here, unlike
			// HandleChangePhaseStart, which passes the old stance as previous.
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PStance, (float)_currentStance);
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PPreviousStance, (float)_currentStance);
			BossStanceChanged();
		}
		UnitySingleton<ActiveProjectilesManager>.Instance.DestroyAllActiveProjectiles();
		GameEventManager.RequestDestroyAllSpecialProjectiles();
	}
	
	/// <summary>
	/// The previous stance comes from the phase before the current one, or is 1 for the first
	/// phase. The index must be valid. The stance changed event fires only when the stance differs.
	/// </summary>
	protected virtual void HandleChangePhaseStart() {
		int previousStance;
		if (currentPhaseNumber > 0) {
			previousStance = bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance;
		} else {
			previousStance = 1;
		}
		if (bossFightPhases != null && bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.GetMaxAllowedStance() > 1) {
			_currentStance = bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance;
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PStance, (float)_currentStance);
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PPreviousStance, (float)previousStance);
		}
		if (previousStance != _currentStance) {
			GameEventManager.BossStanceChanged(previousStance, currentStance);
		}
	}

	/// <summary>
	/// A finished phase change sequence reapplies the stance and resets pattern delays. A finished
	/// melee that ends the fight ends it at once. A finished grab re-arms its pattern's delay.
	/// Every sequence type clears the interrupt request.
	/// </summary>
	protected virtual void HandleOnInGameSequenceEnd(GameSequenceType sequenceType) {
		if (sequenceType == GameSequenceType.PhaseChange) {
			int previousStance;
			if (currentPhaseNumber > 0) {
				previousStance = bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance;
			} else {
				// The first phase compares against stance 0, so with the default stance 1
				// BossStanceChanged runs after its phase change sequence.
				previousStance = 0;
			}
			if (previousStance != currentStance) {
				BossStanceChanged();
			}
			ResetPatternDelays();
		} else if (sequenceType == GameSequenceType.MeleeAttack && HasBossFightEnded()) {
			UnitySingleton<GameManager>.Instance.EndFightImmediately();
		} else if (sequenceType == GameSequenceType.Grab) {
			if (currentGrabPattern != null)  {
				currentGrabPattern.ResetDelayAfterPlayed();
				currentGrabPattern = null;
			}
			// A grab that dropped the pawn to 0 HP while it is still alive and airborne, with the
			// player alive, makes it fall to the ground with impulse 10. The fight ends at once if
			// that was the final phase.
			if (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).damageable.hp > 0 && pawn.damageable.hp <= 0 && pawn.isAlive && !pawnStateController.currentState.IsOnGround()) {
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, 10f);
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
				forceGroundFall = true;
				if (HasBossFightEnded()) {
					UnitySingleton<GameManager>.Instance.EndFightImmediately();
				}
			}
		}
		shouldInterruptCurrentAttackPattern = false;
	}

	public bool ShouldForceGroundFall() {
		return forceGroundFall;
	}

	/// <summary>
	/// The mask is rebuilt because the default walkable areas are queried per pawn. The event
	/// carries the current stance as both old and new values.
	/// </summary>
	public virtual void BossStanceChanged() {
		CheckWalkableNavMeshLayers();
		GameEventManager.BossStanceChanged(currentStance, currentStance);		
	}
	#endregion

	#region Events
	/// <summary>
	/// Entering close combat stamps the time and ends any weakness. Leaving it refills the shield
	/// at once in proportion to the time spent inside. Example: a 4 s full refill duration and 1 s
	/// inside gives ratio 0.25, so the shield is raised to 25% of max but never lowered. A running
	/// attack pattern is interrupted on exit.
	/// </summary>
	protected virtual void HandleOnCloseCombatModeChange(bool ccm) {
		ResetPatternDelays();
		shouldInterruptCurrentAttackPattern = false;
		startPhasePatternInvincibility = false;
		if (ccm) {
			closeModeEnterStartDate = Time.time;
			if (IsWeakened()) {
				EndWeakened(true);
			}
		} else {
			// restart HP shield
			float ratio = Time.time - closeModeEnterStartDate < shieldCloseModeFullRefillDuration ? (Time.time - closeModeEnterStartDate) / shieldCloseModeFullRefillDuration : 1;
			StartShieldRegen(false, true, ratio);
			if (currentPlayedPattern != null && currentPlayedPattern.patternType == BossPhase.EPatternType.Attack) {
				InterruptCurrentPattern();
			}
		}
		CheckStartPhasePatternInvincibility();
		CheckWalkableNavMeshLayers();
	}

	/// <summary>
	/// Only raises the flag; it stays raised until a close combat change or reset clears it.
	/// </summary>
	protected void CheckStartPhasePatternInvincibility() {
		if (currentPhase != null && currentPhase.ShouldPlayStartPhasePattern()) {
			// Invincibility for startPhase
			startPhasePatternInvincibility = true;
		}
	}
	
	/// <summary>
	/// A refill is owed only if the shield is below max; the death idle flag is handled in Update.
	/// </summary>
	protected virtual void OnMCKONotCCMNotGameOver() {
		shouldPlayMcArenaDeathIdlePattern = true;
		if (_shieldHp < shieldHPMax) {
			shouldRegen = true;
		}
	}
	#endregion

	#region NavMesh / Pathfinding
	// called every time a move is made so that AI can't walk on breakable objects at MC's stance
	public bool CanWalkOnBreakableGPELayer() {
		// Any of the four conditions allows it.
		return traversingOffMeshLink || nonPathMovement || goToContactMovement || UnitySingleton<GameManager>.Instance.closeCombatModeOn;
	}
	
	// called every time a move is made so that AI can recovery unprecise moves slightly over breakable stuffz
	public void CheckWalkableNavMeshLayers() {
		shouldGetOutOfBreakableLayer = false;
		// When breakable areas are not allowed, the nearest navmesh point within 10 units is
		// sampled over both default and breakable areas. If its area shares no bit with the
		// defaults, the pawn stands on a breakable area: that area stays allowed so the pawn can
		// walk off, and the flag makes LateUpdate recheck each frame.
		int authorisedLayers = UnitySingleton<NavMeshManager>.Instance.GetDefaultWalkableNPCNavMeshLayers(aiPawn);
		if (CanWalkOnBreakableGPELayer()) {
			// can go on GPE allowed layers
			authorisedLayers |= UnitySingleton<NavMeshManager>.Instance.breakableGPELayer;
		} else {
			// cannot go on GPE allowed layers (MC is not in breakable layer stance)
			NavMeshHit navmeshHit;
			NavMesh.SamplePosition(transform.position, out navmeshHit, 10, authorisedLayers | UnitySingleton<NavMeshManager>.Instance.breakableGPELayer);
			if ((navmeshHit.mask & authorisedLayers) == 0) {
				// on GPE layer
				authorisedLayers |= UnitySingleton<NavMeshManager>.Instance.breakableGPELayer;
				shouldGetOutOfBreakableLayer = true;
			}
		}
		navMeshAgent.areaMask = authorisedLayers;
	}
	
	public virtual bool CanGoOnTempNavmeshLayers() {
		return true;
	}
	
	public virtual int GetAdditionnalAuthorizedNavmeshLayers() {
		return 0;
	}
	
	// should be called before non path related movement (teleport and teleport gap closer)
	public void BeginNonPathMovement() {
		// Begin and End must be paired around the movement; each changes the flag and immediately
		// rebuilds the area mask.
		nonPathMovement = true;
		CheckWalkableNavMeshLayers();
	}
	public void EndNonPathMovement() {
		nonPathMovement = false;
		CheckWalkableNavMeshLayers();
	}

	public void BeginGoToContactMovement() {
		goToContactMovement = true;
		CheckWalkableNavMeshLayers();
	}
	public void EndGoToContactMovement() {
		goToContactMovement = false;
		CheckWalkableNavMeshLayers();
	}
	#endregion

	#region Strongsides
	/// <summary>
	/// Uses a signed angle: Vector3.Angle gives 0 to 180, made negative when the player is left of
	/// the pawn. Directions above 180 are mapped to negative, and each cone is narrowed by 3
	/// degrees per side. Example: direction 0 and width 90 accept -42 to 42. Distance uses the
	/// default close combat radius, not each cone's range. With all widths at 0 the default
	/// argument is returned.
	/// </summary>
	public bool IsPlayerInStrongside(bool successIfNoStrongside = false) {
		if (currentStrongsideAngle > 0 || currentStrongsideAngle2 > 0 || currentStrongsideAngle3 > 0) {
			float relativeAngle = Vector3.Angle(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position, transform.forward);
			if (Vector3.Dot(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position, transform.right) < 0) {
				relativeAngle *= -1;
			}
			float curDir = currentStrongsideDirection > 180 ? currentStrongsideDirection - 360 : currentStrongsideDirection;
			bool firstStrongside = relativeAngle > curDir - (currentStrongsideAngle / 2) + 3 && relativeAngle < curDir + (currentStrongsideAngle / 2) - 3;
			float curDir2 = currentStrongsideDirection2 > 180 ? currentStrongsideDirection2 - 360 : currentStrongsideDirection2;
			bool secondStrongside = relativeAngle > curDir2 - (currentStrongsideAngle2 / 2) + 3 && relativeAngle < curDir2 + (currentStrongsideAngle2 / 2) - 3;
			float curDir3 = currentStrongsideDirection3 > 180 ? currentStrongsideDirection3 - 360 : currentStrongsideDirection3;
			bool thirdStrongside = relativeAngle > curDir3 - (currentStrongsideAngle3 / 2) + 3 && relativeAngle < curDir3 + (currentStrongsideAngle3 / 2) - 3;
			bool isInRange = (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position).sqrMagnitude <= Helper.Square(GetDefaultStrongsideRange());
			return (firstStrongside || secondStrongside || thirdStrongside) && isInRange;
		}
		return successIfNoStrongside;
	}
	#endregion

	#region Pattern Interruption
	public virtual void InterruptCurrentPattern() {
		// Only raises a request; ShouldInterruptCurrentAttackPattern consumes it.
		shouldInterruptCurrentAttackPattern = true;
	}
	
	/// <summary>
	/// Returns the value before any clearing. With reset false, the request survives while the
	/// player is on the ground and is cleared once the player is airborne.
	/// </summary>
	public bool ShouldInterruptCurrentAttackPattern(bool reset = true) {
		bool atShouldInterruptCurrentAttackPattern = shouldInterruptCurrentAttackPattern;
		if (shouldInterruptCurrentAttackPattern) {
			// Interrupt next MC movements as GapCloserTeleport
			if (reset || !UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsOnGround()) {
				shouldInterruptCurrentAttackPattern = false;
			}
		}
		return atShouldInterruptCurrentAttackPattern;
	}
	#endregion

	#region FSM
	public virtual bool CanDefend(BossPhase.EAttackType attackType) {
		// Also refuses on the same frame PlayHit triggered a hit animation.
		return pawnStateController.currentState.CanDefend(attackType) && !isDoingUninterruptibleAction && !(lastHitTriggerFrame == Time.frameCount);
	}

	public virtual bool CanAttack() {
		return true;
	}

	public virtual bool CanChangePhase() {
		// Allowed when the pawn is grounded, or when the subclass does not need to wait for the
		// ground before the coming phase.
		return pawnStateController.currentState.IsOnGround(true) || !WaitForPawnOnGroundToStartPhaseChange(currentPhaseNumber + 1);
	}

	public virtual bool IsInAutomaticSequence() {
		return pawnStateController.currentState.IsInAutomaticSequence();
	}

	public void BeganUninterruptibleAction() {
		isDoingUninterruptibleAction = true;
	}
	
	public void EndedUninterruptibleAction() {
		isDoingUninterruptibleAction = false;
	}
	
	private float unstoppableTimer = -1f;
	/// <summary>
	/// A new duration replaces the timer even if shorter than the remaining time. The start event
	/// fires only when the pawn was not already unstoppable.
	/// </summary>
	public void ForceUnstoppable(float duration) {
		bool wasUnstoppable = IsUnstoppable();
		unstoppableTimer = Time.time + duration;
		if (!wasUnstoppable) {
			GameEventManager.UnstoppableStart(gameObject);
		}
	}

	public virtual bool ShouldDefendAgainstChainedHits() {
		return true;
	}

	public virtual bool IsUnstoppable() {
		return unstoppableTimer > Time.time || pawnStateController.currentState.IsUnstoppable();
	}

	public override bool CanBeHit(HitResolution hitResolution) {
		// While weakened, only sword hits can land.
		if (isWeakened && hitResolution.hitProperties.type != HitProperties.EHitType.Sword) {
			return false;
		}
		return base.CanBeHit(hitResolution);
	}

	public override bool IsInvincible() {
        // currentPhase must be non-null whenever the start-phase flag is raised, because it is
        // dereferenced directly.
        return base.IsInvincible() || (startPhasePatternInvincibility && currentPhase.ShouldPlayStartPhasePattern());
	}

	public virtual bool CanBeStunned() {
		return true;
	}

	public override bool ShouldHitDeactivateSwordColliders(HitResolution hitResolution) {
		// Uses the base CanBeHit, so the weakened filter above does not apply. Light bullet hits
		// and hits that deal no damage leave the sword colliders active.
		return base.CanBeHit(hitResolution) && !(hitResolution.hitProperties.type == HitProperties.EHitType.Bullet && hitResolution.hitProperties.hitImpulseForce == EImpulse.Light)
			&& hitResolution.effectiveDamage != EDamage.None;
	}

	public virtual bool IsGuardBrokenBy(HitResolution hitResolution) {
		// The guard breaks when the player is outside the guard angle from the pawn's forward, on
		// a bullet of medium impulse or more, or on a charged sword hit.
		return Vector3.Angle(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - pawn.transform.position, pawn.transform.forward) > ((AIPawn)pawn).guardAngle ||
			(hitResolution.hitProperties.type == HitProperties.EHitType.Bullet && hitResolution.hitProperties.hitImpulseForce >= EImpulse.Medium) || 
				(hitResolution.hitProperties.type == HitProperties.EHitType.Sword && hitResolution.hitProperties.charged);
	}
	#endregion

	#region Movement
	public override void ExecuteMove(Vector3 moveDirection, float speed) {
		// The direction is normalized, so only speed and frame time set the length.
		ExecuteMove(moveDirection.normalized * Time.deltaTime * speed);
	}

	public override void ExecuteMove(Vector3 moveOffset) {
		// Only moves within about 37 degrees of the player direction (cosine above 0.8) are
		// limited. Inside 1.2 units the move is cancelled; otherwise it is shortened to stop at
		// 1.2. Example: player 2 units away and a 1 unit move straight at them is cut to 0.8. The
		// distance floor of 0.1 keeps the division finite.
		if (pawnStateController.currentState != null && pawnStateController.currentState.ShouldAvoidCollisionPenetratingOtherPawn()) {
			Pawn playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState);
			if (playerPawn != null) {
				Vector3 toOther = playerPawn.transform.position - transform.position;
				float dist = toOther.magnitude;
				float offsetDistance = moveOffset.magnitude;
				if (offsetDistance > 0) {
					if (dist < 0.1f) {
						dist = 0.1f;
					}
					if (Vector3.Dot(moveOffset / offsetDistance, toOther / dist) > 0.8f) {
						if (dist < minDistToMC) {
							moveOffset = Vector3.zero;
						} else if (Vector3.Dot(moveOffset, toOther / dist) >= dist - minDistToMC) {
							moveOffset = moveOffset * (dist - minDistToMC) / offsetDistance;
						}
					}
				}
			}
		}
		if (nonPathMovement || goToContactMovement) {
			// cancel move on raycast bridges and climable objects so that teleports can't land on them
			if (Helper.IsPathBlocked(transform.position - moveOffset.normalized * headLookControllerStartAccelerationLength, transform.position + moveOffset + moveOffset.normalized, pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), CanFly(), true, CanWalkOnBreakableGPELayer())) {
				moveOffset = Vector3.zero;
			}
		}
		// With an enabled agent the step goes through NavMeshAgent.Move so the agent stays in
		// sync; otherwise the base class moves the transform.
		if (navMeshAgent.enabled) {
			navMeshAgent.Move(moveOffset);
		} else {
			base.ExecuteMove(moveOffset);
		}
		if (pawnStateController.currentState != null && pawnStateController.currentState.ShouldUpdateWalkRatios() && Time.deltaTime > 0) {
			// The speed passed on is the step length per second, recomputed from this frame's
			// final offset.
			UpdateWalkRunAndAimRatios(moveOffset, moveOffset.magnitude / Time.deltaTime);
		}
	}
	#endregion

	#region NavMesh
	public bool SetDestination(Vector3 destination) {
		NavMeshPath maskTestedPath = new NavMeshPath();
		// Only a complete path is applied. A partial or failed one returns false and leaves the
		// agent's current path in place.
		return CalculatePath(destination, maskTestedPath) && maskTestedPath.status == NavMeshPathStatus.PathComplete && navMeshAgent.SetPath(maskTestedPath);
	}
	
	public bool CalculatePath(Vector3 destination, NavMeshPath path) {
		return navMeshAgent.CalculatePath(destination, path);
	}

	public void StopAndResetNavMeshAgentPath(bool stop = true, bool reset = true) {
		// Either step can be skipped through its flag.
		if (stop) {
			navMeshAgent.Stop();
		}
		if (reset) {
			navMeshAgent.ResetPath();
		}
	}

	public void Warp(Vector3 newPosition) {
		// A disabled agent cannot warp, so the pawn stays put and only a warning is logged.
		if (navMeshAgent.enabled) {
			navMeshAgent.Warp(newPosition);
		} else {
			Debug.LogWarning("Warning: trying to warp a pawn with disabled navMeshAgent.");
		}
	}
	#endregion

	#region Special Pattern
	public virtual bool PlaySpecialPattern(string enumName) {
		Debug.LogWarning("Warning: PlaySpecialPattern should always be overriden.");
		return false;
	}
	protected void CheckCurrentSpecialPatternForNextSpecialPattern(string nextMoveName) {
		if (pawnStateController.currentState.IsDoingMove(nextMoveName)) {
			// the next move is currently played, allow restart for combos (ex: could continue behavior with double wing tremor, but wouldn't work with wing tremors and bouncing tremors)
			pawnStateController.allowStateRestart = true;
		}
	}

	public virtual void StopSpecialPattern() {
	}

	public virtual void ExecuteFreeMovement(Vector3 movementDirectionAndAmplitude) {
		// The input's length scales the agent speed, so a half-length vector moves at half speed.
		ExecuteMove(movementDirectionAndAmplitude * Time.deltaTime * navMeshAgent.speed);
		if (pawn.pawnStateController.currentState.ShouldOrientOnTravel()) {
			OrientTowards(movementDirectionAndAmplitude);
		}
	}
	#endregion

	#region Animator
	public override void SetAnimTrigger(int hashId) {
		// Every trigger, not only hit ones, is also sent as an interruption request for shoot
		// patterns.
		base.SetAnimTrigger(hashId);
		GameEventManager.InterruptShootPattern(hashId, pawn);
	}

	public virtual void PlayHit(HitInfo hitInfo) {
		bool lastHitIsCcmNoBackSlashDefense = false;
		// The close-combat defense flag is read before ClearDefenses runs on the phase.
		if (currentPhase != null) {
			lastHitIsCcmNoBackSlashDefense = currentPhase.lastHitIsCcmNoBackSlashDefense;
			currentPhase.ClearDefenses();
		}
		lastHitIsSwordNotCharged = false;

		// play hit animation depending on received hit impulse
		SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, (float)hitInfo.hitProperties.hitImpulseForce);
		// A knockdown takes the ground-hit animation and leaves the slow recover flag cleared, so
		// GetHitAnimDuration returns -1.
		if (hitInfo.hitProperties.isKnockdown) {
			SetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
		} else {
			if (hitInfo.hitProperties.type == HitProperties.EHitType.Sword && !hitInfo.hitProperties.charged) {
				// slow down recovery momentarily since MC is hitting a stunned enemy
				lastHitIsSwordNotCharged = true;
				// The first uncharged sword hit outside a hit animation sets the slow recover
				// budget; each one during the animation uses up one from it.
				if (!pawnStateController.currentState.IsPlayingHitAnimation()) {
					SetRecoverSlowHitsAllowedRemainingAmount(lastHitIsCcmNoBackSlashDefense);
				} else {
					recoverSlowHitsAllowedRemainingAmount--;
				}
			}
			SetAnimTrigger(UnitySingleton<HashManager>.Instance.ReceiveHit);
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
		}
		// Marks the frame so CanDefend refuses on it.
		lastHitTriggerFrame = Time.frameCount;
	}
	
	private int lastHitTriggerFrame = -1;

	/// <summary>
	/// Assuming the thresholds rise from four hits to two, example values 0.3, 0.5 and 0.7 with
	/// progress 0.4 give 2 more slow hits; progress 0.8 gives -1. In the close-combat case, a pawn
	/// that can still defend a back slash or charged slash gets no slow hits, and the phase flag is
	/// cleared.
	/// </summary>
	protected virtual void SetRecoverSlowHitsAllowedRemainingAmount(bool lastHitIsCcmNoBackSlashDefense = false) {
		if (lastHitIsCcmNoBackSlashDefense) {
			// Special Cheating for NoBackSlashDefense in CCM
			if (CanDefend(BossPhase.EAttackType.BackSlash) || CanDefend(BossPhase.EAttackType.ChargedSlash)) {
				recoverSlowHitsAllowedRemainingAmount = -1;
				currentPhase.lastHitIsCcmNoBackSlashDefense = false;
				return;
			}
		}
		float currentProgress = pawnStateController.currentState.GetCurrentRecoverProgress();
		recoverSlowHitsAllowedRemainingAmount = currentProgress < aiPawn.maxRecover4Hits ? 3 : (currentProgress < aiPawn.maxRecover3Hits ? 2 : (currentProgress < aiPawn.maxRecover2Hits ? 1 : -1));
	}
	
	public virtual float GetHitAnimDuration() {
		// Returns the tweakable slow duration while budget remains after an uncharged sword hit,
		// or -1 otherwise.
		if (lastHitIsSwordNotCharged && recoverSlowHitsAllowedRemainingAmount > 0) {
			return Tweakables.instance.npcSettings.recoverHitAnimDuration;
		}
		return -1f;
	}

	public virtual void OnPawnOutOfReceiveHitState() {
		// Leaving the hit state clears the budget and, if the fight is over and an end-fight melee
		// applies, starts it.
		recoverSlowHitsAllowedRemainingAmount = -1;
		if (CanTriggerEndFightMelee()) {
			GameEventManager.BossLastHit();
			GameEventManager.TriggerMelee();
		}
	}

	/// <summary>
	/// Phase defenses are cleared before the stun delegates and the animation trigger.
	/// </summary>
	public virtual void PlayStun() {
		if (currentPhase != null) {
			currentPhase.ClearDefenses();
		}
		OnStunDM.OnTrigger();
		SetAnimTrigger(UnitySingleton<HashManager>.Instance.TStun);
		ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
	}
	
	public virtual void PlayVFXSpecialWarning(VFXSpecialWarning.Position position) {
		vfxSpecialWarning.Trigger(position);
	}

	public virtual bool HasCCM() {
		return true;
	}

	/// <summary>
	/// By default only pawns with close combat mode can be weakened; the others die when the shield
	/// empties, as handled in Update.
	/// </summary>
	public virtual bool HasWeakanedState() {
		return HasCCM();
	}
	
	public virtual bool CanFly() {
		return false;
	}

	/// <summary>
	/// Starts the timeout and notifies listeners; the weakened animation and shield reset happen in
	/// PlayWeakened.
	/// </summary>
	public virtual void PrepareToBeWeak() {
		shouldBeWeakened = true;
		weakStartTime = Time.time;
		OnWeakenedDM.OnTrigger();
	}

	/// <summary>
	/// Empties the shield, cancels any refill and marks a refill as owed. The weakened timeout
	/// restarts from now, and the agent stop is deferred to the next frame through
	/// stopAndResetNavMeshAgentAt.
	/// </summary>
	public virtual void PlayWeakened() {
		_shieldHp = 0;
		shouldRegen = true;
		shieldHpRefillInProgress = 0;
		shieldRefillStartDate = -1;
		weakStartTime = Time.time;
		isWeakened = true;
		SetAnimTrigger(UnitySingleton<HashManager>.Instance.TWeak);
		SetAnimParameter(UnitySingleton<HashManager>.Instance.Weakened, true);
		ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
		ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TStun);
		stopAndResetNavMeshAgentAt = Time.frameCount + 1;
		GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
	}
	
	/// <summary>
	/// Without interruptWeakened only the pending flag clears; the VFX and animator flag end in
	/// both cases.
	/// </summary>
	protected virtual void EndWeakened(bool interruptWeakened = false) {
		shouldBeWeakened = false;
		if (interruptWeakened) {
			isWeakened = false;
		}
		GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
		SetAnimParameter(UnitySingleton<HashManager>.Instance.Weakened, false);
	}
	#endregion

	#region Triggered events
	public virtual void StartShieldRegen(bool playRegenFeedback, bool immediate = false, float ratio = 1) {
		// Regeneration always ends weakness first, and IsWeakened already ignores a dead pawn.
		if (IsWeakened()) {
			EndWeakened(true);
		}
		// The target is shieldHPMax times ratio. Example: max 20 and shield 5 with a non-immediate
		// refill schedules 15 points over 0.5 s. With ratio below 1, a shield above the target is
		// kept.
		float calculatedShieldHPMax = shieldHPMax * ratio;
		if (_shieldHp < calculatedShieldHPMax) {
			if (immediate) {
				_shieldHp = calculatedShieldHPMax;
				shieldHpRefillInProgress = 0;
				shieldRefillStartDate = -1;
			} else {
				shieldHpRefillInProgress = calculatedShieldHPMax - _shieldHp;
				shieldRefillStartDate = Time.time;
			}
		} else if (_shieldHp > calculatedShieldHPMax && ratio == 1) {
			_shieldHp = calculatedShieldHPMax;
			shieldHpRefillInProgress = 0;
			shieldRefillStartDate = -1;
		}
		// Clears the owed-refill flag in every case, even when the shield was already at its
		// target.
		shouldRegen = false;
		if (playRegenFeedback) {
			pawn.PlaySound(SoundEvent.Regen);
		}
	}
	
	protected virtual void HandleOnRegenFullHP(float duration) {
		// In close combat the shield refills gradually. Otherwise an owed refill or a running
		// attack pattern interrupts the pattern, and the behavior tree ticks once at once so the
		// interruption is seen this frame. Pattern delays then reset with the full-HP flag.
		if (UnitySingleton<GameManager>.Instance.closeCombatModeOn) {
			StartShieldRegen(false, false);
		} else if ((shouldRegen && currentPlayedPattern != null) || (currentPlayedPattern != null && currentPlayedPattern.patternType == BossPhase.EPatternType.Attack)) {
			InterruptCurrentPattern();
			BehaviorManager.instance.Tick();
		}
		ResetPatternDelays(gameReset:false, regenFullHp:true);
	}
	#endregion
	
	#region Respawn
	public virtual void OnPlayerArenaRegen() {
		// Invincibility lasts for the player's struggle stand-up length when available, otherwise
		// for the ground stand-up animation length.
		float invincibilityDuration = GroundStandUp.struggleStandUpAnimLength;
		if (currentEnemy && currentEnemy.playerPawn) {
			invincibilityDuration = currentEnemy.playerPawn.struggleStandUpLength;
		}
		SetTemporaryInvicibility(invincibilityDuration);
		if (IsWeakened()) {
			EndWeakened(true);
		}
		if (_shieldHp < shieldHPMax && !shouldRegen) {
			shouldRegen = true;
		}
	}
	#endregion

	#region Shield
	public float GetShieldPercentage() {
		// Reports 0 in close combat mode, where HP takes the damage.
		if (!UnitySingleton<GameManager>.Instance.closeCombatModeOn) {
			return _shieldHp / shieldHPMax;
		}
		return 0;
	}

	public virtual bool CanRegen() {
		// All conditions must hold: shield below max, a refill owed, none running, close combat
		// off and no pending weakness. Update uses this to hold off weakness while a refill is
		// owed.
		if (_shieldHp < shieldHPMax && shouldRegen && shieldRefillStartDate < 0 && !UnitySingleton<GameManager>.Instance.closeCombatModeOn && !shouldBeWeakened) {
			return true;
		}
		return false;
	}
	
	public void DebugPromptShieldStatus() {
	}
	#endregion

	public override EDamage ProcessDamageResolution(ref HitResolution hitResolution) {
		// A weakened pawn parries every non-sword hit, raising the parry event and taking no
		// damage; other hits go to the current state.
		if (isWeakened && hitResolution.hitProperties.type != HitProperties.EHitType.Sword) {
			GameEventManager.ParrySuccess(pawn.gameObject, hitResolution);
			return EDamage.None;
		}
		return pawnStateController.currentState.ProcessDamageResolution(ref hitResolution);
	}

	public virtual int GetMaxChainedHitsDefensePatternId(BossPhase.EAttackType at) {
		// currentPhase must be selected; every attack type other than chained bullets uses the
		// sword id.
		return at == BossPhase.EAttackType.ChainedBullets ? currentPhase.maxChainedBulletsDefensePatternId : currentPhase.maxChainedSwordHitsDefensePatternId;
	}

	public virtual bool IsDoingMaxChainedHitsDefensePattern() {
		if (currentPhase != null) {
			string maxBulletsChainedHitsDefensePatternName = currentPhase.GetPatternName(BossPhase.EPatternType.Defense, currentPhase.maxChainedBulletsDefensePatternId);
			string maxSwordChainedHitsDefensePatternName = currentPhase.GetPatternName(BossPhase.EPatternType.Defense, currentPhase.maxChainedSwordHitsDefensePatternId);
			// Compares the played pattern by name against both phase defense patterns.
			return (currentPlayedPattern != null && (currentPlayedPattern.patternName.Equals(maxBulletsChainedHitsDefensePatternName) || currentPlayedPattern.patternName.Equals(maxSwordChainedHitsDefensePatternName)));
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first sample taken at or after the given time. Example: with samples at 1.00,
	/// 1.05 and 1.10, asking for 1.02 gives the one at 1.05. A time later than every sample gives
	/// the newest; an empty history gives zero with a warning.
	/// </summary>
	public Vector3 GetPPPositionAt(float time) {
		if (ppTimedPositions == null || ppTimedPositions.Count == 0) {
			Debug.LogWarning("Warning: asking for pp timed position but no timed position registered.");
			return Vector3.zero;
		}
		for (int i = 0; i < ppTimedPositions.Count; ++i) {
			if (ppTimedPositions[i].time >= time) {
				return ppTimedPositions[i].position;
			}
		}
		return ppTimedPositions[ppTimedPositions.Count - 1].position;
	}
	
	public float GetPPNotMovingFor() {
		// The elapsed time since the player became still, or -1 when not still. The two getters
		// below follow the same rule for lateral and distance stillness.
		if (ppDidNotMoveSince > 0) {
			return Time.time - ppDidNotMoveSince;
		}
		return -1;
	}
	
	public float GetPPNotMovingAlignementFor() {
		if (ppDidNotMoveLateralSince > 0) {
			return Time.time - ppDidNotMoveLateralSince;
		}
		return -1;
	}
	
	public float GetPPNotMovingDistanceFor() {
		if (ppDidNotMoveDistanceSince > 0) {
			return Time.time - ppDidNotMoveDistanceSince;
		}
		return -1;
	}

	public void HideGoToContactTarget() {
		if (goToContactTarget != null) {
			goToContactTarget.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the optional scene marker and moves it; does nothing when none was found in Awake.
	/// </summary>
	public void UpdateGoToContactTargetPosition(Vector3 newPosition, bool wandering = true) {
		if (goToContactTarget != null) {
			goToContactTarget.gameObject.SetActive(true);
			goToContactTarget.UpdatePosition(newPosition, wandering);
		}
	}

	public virtual float GetSpecificGoToContactGlobalMaxDistance() {
		return -1f;
	}

	public virtual bool CanLockGoToContactTarget(float distanceToTarget, Vector3 targetPosition) {
		// Refuses targets farther than the pawn's global interrupt distance.
		if (distanceToTarget > aiPawn.goToContactGlobalInterruptDistance) {
			return false;
		}
		return true;
	}
	
	public void PlayerWillSwordAttack(bool charged) {
		// Opens a window of slashValidityDuration seconds read by incomingSlash and
		// incomingChargedSlash.
		_incomingSlash = true;
		_incomingSlashIsCharged = charged;
		slashTimer = Time.time + slashValidityDuration;
	}

	private void OnPlayerSwordAttackEnd() {
		_incomingSlash = false;
	}
	
	private void HandleOnHit(HitResolution hitResolution) {
		// Only hits on this pawn count. A sword hit also closes the incoming slash window.
		if (hitResolution.targetPawnOwner == this.pawn) {
			if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet) {
				currentPatternBulletHitsAmount++;
			} else if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword) {
				_incomingSlash = false;
				currentPatternSwordHitsAmount++;
			}
		}
	}

	public void HandleOnShieldHit() {
		currentPatternShieldHitsAmount++;
	}

	public virtual void ProcessTeleporting(bool start) {
		// Stores the flag and forwards it to the pawn collision manager.
		isTeleporting = start;
		UnitySingleton<PawnsCollisionManager>.Instance.OnNPCTeleport(isTeleporting);
	}
	
	public void StartTeleportOut() {
		UnitySingleton<PawnsCollisionManager>.Instance.OnNPCTeleport(false);	// because the pawn won't go through Teleport state since it dies, but starts teleporting out.
	}

	public virtual bool IsTeleporting() {
		return isTeleporting;
	}

	public virtual void SetTeleportGlobalDissolve(float dissolve) {
		aiPawn.guardianRenderer.SetGlobalDissolve(dissolve);
	}

	public virtual bool HandleTeleportGapCloser() {
		return false;
	}
	
	public virtual void SetAIPawnColliderActive(bool active) {
		aiPawn.aiPawnCollider.SetActive(active);
	}

	protected float GetDefaultStrongsideRange() {
		return Tweakables.instance.ccmSettings.closeCombatRadius;
	}
	
	public bool CanIBeSeenByPlayer(float safeDistance = 0f) {
		// With no safe distance the pawn's own position is tested. Otherwise the tested point lies
		// safeDistance closer to the player along the line. Example: 10 units away with a safe
		// distance of 4 tests the point 6 units from the player. A pawn within the safe distance
		// counts as seen.
		if (safeDistance == 0f) {
			return Helper.CanPositionBeSeen(transform.position, positionMargin:0.5f);
		} else {
			Vector3 playerPos = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position;
			float distToPlayer = (playerPos - transform.position).magnitude;
			float distFromPlayer = distToPlayer - safeDistance;
			if (distFromPlayer <= 0f){
				return true;
			}
			Vector3 testPos = playerPos + (transform.position - playerPos) * (distToPlayer - safeDistance) / distToPlayer;
			return Helper.CanPositionBeSeen(testPos, positionMargin:0.5f);
		}
	}
	
	public bool ShouldIGoOutOfBreakableLayer() {
		return shouldGetOutOfBreakableLayer;
	}
	
	public virtual bool IsStuckAgainstArenaEdge() {
		// Always false outside close combat mode, because the path tests are skipped by the
		// short-circuit. In 2D combat only the two directions along the reference right axis are
		// tested; otherwise forward, back, left and right are tested.
		bool shouldAvoidEnvironmentCollision = pawnStateController.currentState.ShouldAvoidEnvironmentCollision();
		bool canFly = CanFly();
		bool cantMoveThroughRaycast = UnitySingleton<GameManager>.Instance.closeCombatModeOn;
		if (UnitySingleton<GameManager>.Instance.combat2DOn) {
			cantMoveThroughRaycast = cantMoveThroughRaycast && (Helper.IsPathBlocked(transform.position, transform.position - UnitySingleton<GameManager>.Instance.combat2dReference.right * GetStuckAgainstEdgeSecurityDistance(), shouldAvoidEnvironmentCollision, canFly, true, CanWalkOnBreakableGPELayer(), true) || 
			                                   Helper.IsPathBlocked(transform.position, transform.position + UnitySingleton<GameManager>.Instance.combat2dReference.right * GetStuckAgainstEdgeSecurityDistance(), shouldAvoidEnvironmentCollision, canFly, true, CanWalkOnBreakableGPELayer(), true));
			
		} else {
			cantMoveThroughRaycast = cantMoveThroughRaycast && (Helper.IsPathBlocked(transform.position, transform.position - transform.forward * GetStuckAgainstEdgeSecurityDistance(), shouldAvoidEnvironmentCollision, canFly, true, CanWalkOnBreakableGPELayer(), true) ||
			                                   Helper.IsPathBlocked(transform.position, transform.position - transform.right * GetStuckAgainstEdgeSecurityDistance(), shouldAvoidEnvironmentCollision, canFly, true, CanWalkOnBreakableGPELayer(), true) ||
			                                   Helper.IsPathBlocked(transform.position, transform.position + transform.forward * GetStuckAgainstEdgeSecurityDistance(), shouldAvoidEnvironmentCollision, canFly, true, CanWalkOnBreakableGPELayer(), true) ||
			                                   Helper.IsPathBlocked(transform.position, transform.position + transform.right * GetStuckAgainstEdgeSecurityDistance(), shouldAvoidEnvironmentCollision, canFly, true, CanWalkOnBreakableGPELayer(), true));
		}
		return cantMoveThroughRaycast;
	}
	
	protected virtual float GetStuckAgainstEdgeSecurityDistance() {
		// Probe length for each edge test.
		return 3f;
	}

	private float GetFreeRoundDistance(bool onLeft) {
		float distRound = onLeft ? 8 : -8;
		float step = onLeft ? 4 : -4;
		int iterNumber = 20;
		Vector3 destination = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena).transform.position;
		for (int i = 0; i < iterNumber; ++i) {
			if (Helper.IsRoundPathBlocked(transform.position, distRound, destination, true, false, true, true)) {
				distRound -= step;
			} else {
				distRound += step;
			}
			step *= 0.5f;
		}
		return distRound;
	}
	
	private float GetFreeStraightSideFromMCDistance(bool onLeft) {
		Vector3 toOtherSide;
		Vector3 dest = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena).transform.position;
		if (onLeft) {
			toOtherSide = (Quaternion.AngleAxis(-90, Vector3.up) * (dest - transform.position)).normalized;
		} else {
			toOtherSide = (Quaternion.AngleAxis(90, Vector3.up) * (dest - transform.position)).normalized;
		}
		NavMeshHit hit;
		Vector3 farSidePoint;
		if (Helper.IsPathBlocked(transform.position, transform.position + toOtherSide * 6, out hit, out farSidePoint, true, CanFly(), true, CanWalkOnBreakableGPELayer())) {
			return (transform.position - farSidePoint).magnitude;
		}
		return -1;
	}
	
	private float GetFreeStraightNPCSideSistance(bool left) {
		Vector3 toSide = left ? -transform.right : transform.right;
		NavMeshHit hit;
		Vector3 farSidePoint;
		if (Helper.IsPathBlocked(transform.position, transform.position + toSide * 12, out hit, out farSidePoint, true, CanFly(), true, CanWalkOnBreakableGPELayer())) {
			return (transform.position - farSidePoint).magnitude;
		}
		return -1;
	}

	private float GetFreeStraightNPCAlignedDistance(bool front) {
		Vector3 toFront = front ? transform.forward : -transform.forward;
		NavMeshHit hit;
		Vector3 farSidePoint;
		if (Helper.IsPathBlocked(transform.position, transform.position + toFront * 12, out hit, out farSidePoint, true, CanFly(), true, CanWalkOnBreakableGPELayer())) {
			return (transform.position - farSidePoint).magnitude;
		}
		return -1;
	}
	
	#region Abstracts
	public virtual bool ShouldProjectilesBeDestroyedAtMCDeath() {
		return true;
	}
	
	public virtual bool ShouldNavmeshAgentValuesBeResettedToDefaultAtReset() {
		return true;
	}
	
	public virtual bool CanPlayPhaseStartPattern() {
		return true;
	}

	public override bool IsMainEnemy() {
		return true;
	}

	public virtual bool ShouldBeAutoAimedByBullets() {
		return true;
	}

	public virtual bool ShouldBeOutlined() {
		return true;
	}

	public virtual bool CanJumpGaps() {
		return false;
	}

	public virtual Vector3 GetGapCloserGlobalDirection() {
		return Vector3.zero;
	}

	public virtual float GetSpecificGapCloserDestinationLookupAngleStep() {
		return -1f;
	}

	public virtual float GetSpecificGapCloserDestinationLookupMaxAngle() {
		return -1f;
	}

	public virtual float GetSpecificGapCloserDestinationMargin() {
		return -1f;
	}

	public virtual float GetGapCloserTeleportSecurityMargin() {
		return -1f;
	}

	public virtual bool LookOnlyOnGroundLayersForGapCloser() {
		return true;
	}

	public virtual float GetCloseObstacleRadius() {
		return 3f;
	}

	public virtual bool CanTriggerEndFightMelee() {
		// Requires the fight to be over, no special weak ending and a melee sequence to play.
		return HasBossFightEnded() && !HasSpecialWeakForFightEnd() && meleeSequenceId != MeleeSequenceId.None;
	}

	public virtual bool HasBossFightEnded() {
		// Over only when the last phase's HP is gone for a main enemy. bossFightPhases must be
		// assigned, because its count is read directly.
		return aiPawn.damageable.hp <= 0 && IsMainEnemy() && currentPhaseNumber == bossFightPhases.phases.Count - 1;
	}

	public virtual bool HasSpecialWeakForFightEnd() {
		return false;
	}
	#endregion

	#region Public declarations
	/// <summary>
	/// Duration of each timed shield refill; also the fallback for shieldRefillTamponDuration.
	/// </summary>
	public const float shieldRefillDuration = 0.5f;
	/// <summary>
	/// Length of the head and body turning ramp. It also sets the width of the body speed band, the
	/// close-mode shield fallback and the back-off distance in ExecuteMove's path test.
	/// </summary>
	const float headLookControllerStartAccelerationLength = 0.2f;
	/// <summary>
	/// Closest distance ExecuteMove lets the pawn advance toward the player.
	/// </summary>
	public const float minDistToMC = 1.2f;
	#endregion

	#region Private declarations
	/// <summary>
	/// Backing store for bossFightPhases; disposed in OnDestroy.
	/// </summary>
	private BossFightPhases _bfp;
	private Dictionary<string, AIBehaviorPattern> _behaviorPatternsDict;
	private Dictionary<int, Dictionary<int, string>> _patternsNames;
	/// <summary>
	/// Protected so subclasses can fill it in CreateMoveEnumsDict.
	/// </summary>
	protected Dictionary<string, System.Enum> _movesEnums;
	#endregion
}
