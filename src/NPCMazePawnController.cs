/*
 * Runs a maze boss pawn through a hide-and-seek state machine, optic camouflage blending, scripted
 * off-mesh-link jumps, arm look-at aiming and animator-driven special patterns. Every state
 * request goes through the currentHideAndSeekState setter into SetHideAndSeekState. That method
 * can redirect the request, pauses or resumes ambient minions when robot spawning flips, opens the
 * trap, toggles the scene off-mesh links and broadcasts the new state with a timestamp. Update
 * then advances timed transitions from that timestamp, runs UpdateCamo, and drives the
 * pillar-closing sphere casts. The hide-and-seek state gates hits, damage, defence and attacks,
 * and the camo level feeds outlining and bullet auto-aim.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCMazePawnController : AIPawnController
{
	/// <summary>
	/// Hide-and-seek states. None means the phase is not in hide-and-seek mode; Update advances
	/// Hidden, LockedWithRobots, WaitingInLockableArea and Snipe on timers and conditions, and the
	/// others change only through callbacks or SetHideAndSeekState redirects.
	/// </summary>
	public enum EMazeHideAndSeekState
	{
		None = 0,
		LockedWithRobots = 1,
		Flee = 2,
		Hidden = 3,
		Snipe = 4,
		RunningToLockableArea = 5,
		WaitingInLockableArea = 6,
		/// <summary>
		/// Reached only through SetHideAndSeekState or Update; when the phase has
		/// endHideAndSeekInLockedArea, entering it opens the trap and deactivates every cached
		/// off-mesh link.
		/// </summary>
		ArenaFight = 7,
		/// <summary>
		/// Entered on a KO from Snipe, Hidden or Flee; it blocks hits, damage, defence and attacks
		/// until the arena death idle pattern is replaced, which switches to Flee.
		/// </summary>
		HiddenMock = 8,
	}

	/// <summary>
	/// Each value is written as an integer animator parameter by PlaySpecialPattern, so the
	/// numbers, gaps included, are what the animator receives; None (0) is treated as "no pattern"
	/// by the string overload.
	/// </summary>
	public enum EMazeSpecialPattern
	{
		None = 0,
		Stance1Guard = 1,
		Stance1GapCloserBasicForward = 2,
		Stance1BasicIdle = 4,
		Stance1ArmFreeMoveSimpleShot = 5,
		Stance1ArmSwipeLoopLRRL = 6,
		Stance1ArmSwipeLR = 7,
		Stance1ArmSwipeRL = 8,
		Stance1RaiseWallsTrap = 9,
		Stance1SnipeAimAtLoop = 10,
		Stance1SnipeCrouchShot = 11,
		Stance1SnipeGunShotCharged = 12,
		Stance1SnipeShotSimple1 = 13,
		Stance1SnipeStandingShot = 14,
		Stance1SnipeTauntLeg = 15,
		Stance1SnipeTauntSupport = 16,
		Stance1SnipeTauntUp = 17,
		Stance1SummonRobots1 = 18,
		Stance2ArmAimAtLoop = 19,
		Stance2ArmFreeMoveSimpleShot = 20,
		Stance2ArmGunShotCharged = 21,
		Stance2ArmGunShotSimple = 22,
		Stance2ArmSwipeLoopLRRL = 24,
		Stance2ArmSwipeLR = 25,
		Stance2ArmSwipeRL = 26,
		Stance2ArmTaunt = 27,
		Stance2RaiseWallsTrap = 28,
		Stance2SummonRobots = 29,
		Stance1DashGapCloser = 30,
		ForwardOOC = 31,
		Stance1DashRight = 33,
		Stance1DashBackward = 36,
		Stance2DashBackward = 37,
		Stance2GapCloserBasicForward = 38,
		Stance1GapCloserBasicBackward = 39,
		Stance2GapCloserBasicBackward = 40,
		Stance2CCMComboB = 42,
		Stance2CCMComboC = 43,
		Stance2CCMComboDBackToShot = 44,
		Stance2CCMSwipeShot60 = 45,
		Stance2CCMSwipeShop160 = 46,
		Stance2RaiseWallsFlee = 47,
		Stance2RaiseWallsDeadEnd = 48,
		Stance2RaiseWallsCover = 49,
		Stance1RaiseWallsFlee = 50,
		Stance1RaiseWallsDeadEnd = 51,
		Stance1RaiseWallsCover = 52,
		Stance1ParrySimple = 53,
		Stance1DashQuickLeft = 54,
		Stance1DashQuickRight = 55,
		Stance1DashLeft = 56,
		Stance1GunStandingShoot = 57,
		Stance1ComboA = 58,
		Stance1ParryCounterAttack = 59,
		Stance1CamoOn = 60,
		Stance13ShotsArena = 62,
		Stance1SnipeShotFrenzy2Idle = 63,
		Stance1360ShotIn = 64,
		Stance1360ShotOut = 65,
		Stance2CamoOn = 66,
		Stance2DashQuickLeft = 68,
		Stance2DashQuickRight = 69,
		Stance2ParryCounterAttack = 70,
		Stance2DoubleParryCounterAttack = 71,
		Stance23ShotCCM = 73,
		Stance2SwipeBulletRLCCM = 74,
		Stance2SwipeLaserLRCCM = 75,
		Stance1DashAttack = 76,
		Stance1CamoDashContact = 77,
		Stance1CamoComboA = 78,
		Stance1CamoDashAttack = 79,
		Stance1Camo3ShotsArena = 80,
		Stance1CamoDashBackward = 81,
		Stance1CamoDashQuickLeft = 82,
		Stance1CamoDashQuickRight = 83,
		Stance1CamoGapCloserBasicBackward = 84,
		Stance1CamoGapCloserBasicForward = 85,
		Stance2DashLeft = 86,
		Stance2DashRight = 87,
		Stance1DashDblAttack = 88,
		Stance1ParryReflect = 89,
		Stance1ParryCounterDbleAttack = 90,
		Stance1ComboE = 91,
		Stance2ChargedShotDefense = 92,
		LeftOutOfCorner = 93,
		RightOutOfCorner = 94,
		Stance2GapCloserCamoBackward = 95,
		Stance2GapCloserCamoForward = 96,
		Stance1CamoDashDblAttack = 97,
		Stance1CamoComboE = 98,
		Stance2CamoCCMComboB = 99,
		Stance2Camo3ShotCCM = 100,
		Stance1LongCamoDashLeft = 101,
		Stance1LongCamoDashRight = 102,
		Stance2360ShotWave = 103,
		Stance2DisappearIdle = 104,
		Stance2360ShotAngular1 = 105,
		Stance2360Angular1 = 106,
		Stance1StaticIdle = 107,
		Stance2360BigShockWave1 = 108,
		Stance2DashCamoForwardGapCloser = 109,
		Stance2360Angular2 = 110,
		Stance2360Angular3 = 111,
		Stance23ShotArena = 112,
		Stance2RaiseWallInerTrap = 113,
		Stance2360LoopWave = 115,
		Stance2RaiseLD6 = 116,
		Stance2RaiseLD5 = 117,
		Stance2RaiseLD4 = 118,
		Stance2FurySnipeSTART = 119,
		Stance2FurySnipe1 = 120,
		Stance2FurySnipeEND1 = 121,
		Stance2FurySnipe2 = 122,
		Stance2FurySnipe3Aim = 123,
		Stance2RifleFury1 = 124,
		Stance2RifleFury2 = 125,
		Stance2RifleFury3 = 126,
		Stance2FurySnipeEND2 = 127,
		Stance2FuryTaunt = 128,
		Stance2360BigShockWave2 = 129,
		Stance2CCMFuryTaunt = 130,
		Stance2PatternLD01 = 131,
		Stance2PatternLD03 = 132,
		Stance2PatternLD05 = 133,
		Stance1HidingIdle = 134,
		Stance1HidingTaunt = 135,
		Stance1DashQuickBackward = 136,
		Stance1MoveDashLeft = 137,
		Stance1MoveDashRight = 138,
		Stance1SnipeShotSimple2 = 139,
		Stance1360ShotCluster = 140,
		Stance2GunStandingShoot = 141,
		Stance2GunRifleShoot = 142,
		Stance2CamoGrab = 143,
		Stance2ComboF = 144,
		Stance2FadeDashLeft = 145,
		Stance2FadeDashRight = 146,
		Stance2FadeDashBackward = 147,
		Stance2FadeDashForward = 148,
		VanishDashRight = 149,
		VanishDashLeft = 150,
		Stance1SnipeShotFrenzy1Start = 151,
		Stance1SnipeShotFrenzy3Shot = 152,
		Stance1SnipeShotFrenzy4FinalShot = 153,
		Stance2FurySnipe3Shoot = 154,
		Stance2FurySnipe3FinalShoot = 155,
		Stance1SnipeTauntDownSupport = 156,
		Stance1SnipeTauntKoSupport = 157,
		Stance2ArmDownTaunt = 158,
		Stance2ArmKoTaunt = 159,
		Stance1SnipeTauntHiddenKoSupport = 160,
		Stance1HidingDownTaunt = 161,
		Stance1SnipeTauntHiddenKoSnipeSupport = 162,
		Stance2FadePhaseBackward = 163,
		Stance2FadePhaseLeft = 164,
		Stance2FadePhaseRight = 165,
		Stance1CCMIdle = 166,
		Stance2RifleNerfedFury1 = 167,
		Stance2RifleNerfedFury2 = 168
	}

	/// <summary>
	/// Caps opacity change at deltaTime / 0.2 per frame, so a full 0-to-1 swing takes at least 0.2
	/// s; UpdateOffmeshLink also uses it as the start of the jump blend window.
	/// </summary>
	private const float camo0To1MinDuration = 0.2f;

	/// <summary>
	/// The offset of each locator from its parent is subtracted from the look target for that arm
	/// in ExecuteSpecificLookAtUpdate.
	/// </summary>
	public Transform leftArmLookControllerLocator;
	public Transform rightArmLookControllerLocator;

	private EMazeSpecialPattern currentSpecialPattern;
	/// <summary>
	/// Arm targets stored relative to the pawn before the base look-at update, then rebuilt from
	/// the pawn's current position so the arm targets follow the body.
	/// </summary>
	private Vector3 lastLeftArmRelativeTarget;
	private Vector3 lastRightArmRelativeTarget;
	/// <summary>
	/// Backing field; the property setter routes changes through SetHideAndSeekState, which is the
	/// only place that assigns it.
	/// </summary>
	private EMazeHideAndSeekState _currentHideAndSeekState;
	/// <summary>
	/// Time.time of the last state change; Update measures every state timeout from it, and Hidden
	/// keeps refreshing it while the player is on the ground.
	/// </summary>
	private float currentHideAndSeekStateDate;
	/// <summary>
	/// False means the next Hidden state uses the phase's firstHideDuration instead of a random
	/// duration; reset on phase change, player arena regen and game reset.
	/// </summary>
	private bool hasHidOnce;
	/// <summary>
	/// True between entering LockedWithRobots on a phase change and spawning its swarm at the end
	/// of the phase-change sequence; while true, Update will not end that state.
	/// </summary>
	private bool waitingForLockedWithRobots;
	/// <summary>
	/// Set on a KO; cleared in the currentPlayedPattern setter when the outgoing pattern is the
	/// arena death idle pattern, which then moves the state to Flee.
	/// </summary>
	private bool waitingForMockEndToFlee;

	public Transform lastSnipePoint;
	/// <summary>
	/// Becomes true only once the pawn state reports jumping, so the pawn is held at the link start
	/// until the jump animation actually begins.
	/// </summary>
	private bool hasStartedOffmeshLinkJump;
	/// <summary>
	/// Last normalized jump time used; a frame whose time does not increase ends the traversal.
	/// </summary>
	private float previousOffmeshLinkJumpNormalizedTime;

	private NPCMinionsManager _minionsManager;

	public bool camoWaitingForPatternEnd;
	public float camoTransitionDuration = 0.5f;
	public float camoFleeFadeDuration = 1.5f;
	private float currentHiddenDuration = -1f;
	private float snipeCoverInterruptLastSightDate = -1f;
	/// <summary>
	/// Negative means disabled; otherwise counts down in Update, and each time it reaches zero the
	/// sphere casts run and it is re-armed to 0.1 s.
	/// </summary>
	private float lowerInlineCoverTimer = -1f;
	/// <summary>
	/// Frame number of the last MPE reset; on that frame UpdateCamo still uses mpeCamoValue so
	/// another source does not apply at once.
	/// </summary>
	private int mpeCamoResetDate = -1;
	/// <summary>
	/// Set to the phase's camoHitDuration on damage; while it is not negative, UpdateCamo keeps the
	/// boss fully visible.
	/// </summary>
	private float camoHitTimer = -1f;
	private MazeOpticCamo mazeOpticCamo;
	private MazeOpticCamoBone mazeOpticCamoBone;
	/// <summary>
	/// Target camo level: 1 is fully camouflaged (opacity 0), 0 is fully visible (opacity 1); read
	/// by ShouldBeOutlined and ShouldBeAutoAimedByBullets.
	/// </summary>
	private float currentCamoLevel;
	/// <summary>
	/// Set at the end of any in-game sequence to force one opacity write in the next UpdateCamo,
	/// then cleared.
	/// </summary>
	private bool forceCamoUpdateAfterIgs;
	private PawnState lowerInLineCoverStartState;
	/// <summary>
	/// Captured once in Awake; ActivateOffmeshLinks toggles all of them together, so links created
	/// later are not affected.
	/// </summary>
	private OffMeshLink[] sceneOffmeshLinks;
	private bool isUpdatingCamoThroughMPEEvents;
	private float mpeCamoValue;
	/// <summary>
	/// Cached so the collision manager is told only when full invisibility actually changes.
	/// </summary>
	private bool totallyHidden;

	public override PhaseChangeSequenceId phaseChangeSequenceId
	{
		get
		{
			// A negative phase number is treated as stance 1, and phase 0 has no predecessor so
			// its previous stance also counts as 1. Example with stances [1, 2, 2]: phase 1 gives
			// current 2, previous 1, so Maze1To2; phase 2 gives Maze2To2.
			int currentStance = this.currentPhaseNumber < 0 ? 1 : this.bossFightPhases.phases[this.currentPhaseNumber].bossPhaseContainer.stance;
			int previousStance = this.currentPhaseNumber <= 0 ? 1 : this.bossFightPhases.phases[this.currentPhaseNumber - 1].bossPhaseContainer.stance;
			switch (currentStance)
			{
				case 1:
				{
					// Stance 1 always maps to Maze1To1, whatever the previous stance was.
					return PhaseChangeSequenceId.Maze1To1;
				}

				case 2:
				{
					return previousStance == 1 ? PhaseChangeSequenceId.Maze1To2 : PhaseChangeSequenceId.Maze2To2;
				}

				default:
				{
					return PhaseChangeSequenceId.None;
				}
			}
		}
	}

	public override GameOverSequenceId gameOverSequenceId
	{
		get
		{
			// Stances other than 1 or 2 fall back to the generic sequence.
			switch (this._currentStance)
			{
				case 1:
					return GameOverSequenceId.MazeStance1;
				case 2:
					return GameOverSequenceId.MazeStance2;
				default:
					return GameOverSequenceId.Generic;
			}
		}
	}

	public override MeleeSequenceId meleeSequenceId
	{
		get
		{
			switch (this._currentStance)
			{
				case 1:
					return MeleeSequenceId.MazeStance1;
				case 2:
					return MeleeSequenceId.MazeStance2;
				default:
					return MeleeSequenceId.Generic;
			}
		}
	}

	public override AIBehaviorPattern currentPlayedPattern
	{
		get
		{
			return base.currentPlayedPattern;
		}
		set
		{
			// _currentPlayedPattern is still the outgoing pattern here, so this fires when the
			// arena death idle pattern is being replaced while a KO is pending.
			if (this._currentPlayedPattern != null && this.waitingForMockEndToFlee && this._currentPlayedPattern.patternName.Equals(this.currentPhase.GetMCArenaDeathIdlePattern().patternName))
			{
				this.waitingForMockEndToFlee = false;
				// A KO during a locked-area arena fight ends by regenerating the shield and
				// closing the pillars before fleeing; from HiddenMock it goes straight to Flee.
				if (this.currentHideAndSeekState == EMazeHideAndSeekState.ArenaFight && ((MazePhase)this.currentPhase).endHideAndSeekInLockedArea)
				{
					this.StartShieldRegen(true, false, 1f);
					GameEventManager.CloseAllPillars();
				}
				this.currentHideAndSeekState = EMazeHideAndSeekState.Flee;
			}
			base.currentPlayedPattern = value;
			// Hit visibility lasts until both the hit timer has run out and a new pattern is
			// assigned; a pattern starting earlier leaves the flag set.
			if (value != null && this.camoWaitingForPatternEnd && this.camoHitTimer <= 0f)
			{
				this.camoWaitingForPatternEnd = false;
			}
		}
	}

	public HeadLookController leftArmLookController { get; set; }

	public HeadLookController rightArmLookController { get; set; }

	public EMazeHideAndSeekState currentHideAndSeekState
	{
		get
		{
			return this._currentHideAndSeekState;
		}

		set
		{
			// Equal values are ignored, so re-requesting the current state neither resets its
			// timestamp nor re-broadcasts it.
			if (value != this._currentHideAndSeekState)
			{
				this.SetHideAndSeekState(value);
			}
		}
	}

	/// <summary>
	/// Fraction of shieldHPMax, counting refill in progress, below which Snipe or a
	/// RunningToLockableArea request can switch to ArenaFight; taken from the phase and lowered
	/// when waiting in the lockable area times out.
	/// </summary>
	public float currentShieldPercentThresholdForArenaFight { get; set; }

	public List<Transform> snipePoints { get; set; }

	public NPCMinionsManager minionsManager
	{
		get
		{
			return this._minionsManager;
		}
	}

	public VFXWeaponCharge sniperChargeVFX { get; set; }

	public VFXWeaponCharge gunChargeVFX { get; set; }

	public VFXMazeSniper sniperTargetVFX { get; set; }

	public override void Awake()
	{
		base.Awake();
		// Both caches are made once here, before Start and every Update that uses them.
		this._minionsManager = gameObject.GetComponent<NPCMinionsManager>();
		this.sceneOffmeshLinks = FindObjectsOfType<OffMeshLink>();
	}

	public override void Start()
	{
		base.Start();
		// Child transforms are found by name, so renaming them in the rig breaks these lookups.
		this.leftArmLookController = Helper.FindTransform(this.transform, "LeftHandLookController").GetComponent<HeadLookController>();
		this.rightArmLookController = Helper.FindTransform(this.transform, "RightHandLookController").GetComponent<HeadLookController>();

		// Snipe points are the children of this scene object in child order; if it is missing the
		// list stays empty and a warning is logged.
		GameObject sniperPointsObject = GameObject.Find("MazeSnipePoints");
		this.snipePoints = new List<Transform>(sniperPointsObject != null ? sniperPointsObject.transform.childCount : 0);
		if (sniperPointsObject != null)
		{
			for (int i = 0; i < sniperPointsObject.transform.childCount; i++)
			{
				this.snipePoints.Add(sniperPointsObject.transform.GetChild(i));
			}
		}
		else
		{
			Debug.LogWarning("Warning: couldn't find a game object named MazeSnipePoints.");
		}

		this.sniperChargeVFX = Helper.FindTransform(this.transform, "VFX_Maze_WeaponCharge_Sniper").GetComponent<VFXWeaponCharge>();
		this.gunChargeVFX = Helper.FindTransform(this.transform, "VFX_Maze_WeaponCharge_Gun").GetComponent<VFXWeaponCharge>();
		this.sniperTargetVFX = Helper.FindTransform(this.transform, "VFX_Maze_Sniper").GetComponent<VFXMazeSniper>();

		this.mazeOpticCamo = this.gameObject.GetComponentInChildren<MazeOpticCamo>();
		this.mazeOpticCamoBone = this.gameObject.GetComponentInChildren<MazeOpticCamoBone>();
		// Starts fully camouflaged: transition 1, opacity 0, level 1; OnGameReset restores the
		// same values.
		this.mazeOpticCamo.Transition = 1f;
		this.mazeOpticCamo.Opacity = 0f;
		this.currentCamoLevel = 1f;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnGameReset()
	{
		// Minions are killed and the state set to None before the base reset, so the setter runs
		// SetHideAndSeekState against the phase still current and reactivates the off-mesh links.
		this._minionsManager.StopAndKillMinions(true);
		this.currentHideAndSeekState = NPCMazePawnController.EMazeHideAndSeekState.None;
		this.waitingForMockEndToFlee = false;
		base.OnGameReset();
		this.hasStartedOffmeshLinkJump = false;
		this.previousOffmeshLinkJumpNormalizedTime = 0f;
		this.waitingForLockedWithRobots = false;
		GameEventManager.CloseAllPillars();
		this.camoHitTimer = -1f;
		this.camoWaitingForPatternEnd = false;
		this.forceCamoUpdateAfterIgs = false;
		this.mazeOpticCamo.Transition = 1f;
		this.mazeOpticCamo.Opacity = 0f;
		this.currentCamoLevel = 1f;
		this.hasHidOnce = false;
		this.lowerInlineCoverTimer = -1f;
		this.lowerInLineCoverStartState = null;
		this.lastSnipePoint = null;
	}

	protected override void OnChangeGameState(GameState previousState, GameState newState)
	{
		base.OnChangeGameState(previousState, newState);
		// Leaving the arena removes every minion at once.
		if (previousState == GameState.Arena)
		{
			this._minionsManager.StopAndKillMinions(true);
		}
	}

	public override void Update()
	{
		base.Update();

		// Camo is updated before the state checks, so a state change made below affects the camo
		// on the next frame.
		this.UpdateCamo();

		if (this.currentHideAndSeekState == EMazeHideAndSeekState.Hidden)
		{
			Vector3 hitPoint = Vector3.zero;
			//HACK to avoid bugs when hiding, check player StateID before swiching to attack mode
			if (UnitySingleton<PawnManager>.Instance.GetPlayerPawn().pawnStateController.currentState.IsOnGround(false))
			{
				this.currentHideAndSeekStateDate = Time.time;
			}
			//END HACK
			else if (Time.time - this.currentHideAndSeekStateDate > this.currentHiddenDuration && !Helper.IsPathPhysicallyBlocked(this.transform.position, UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position, out hitPoint))
			{
				this.currentHideAndSeekState = EMazeHideAndSeekState.Snipe;
			}
		}
		else if (this.currentHideAndSeekState == EMazeHideAndSeekState.LockedWithRobots)
		{
			// Ends once the swarm has spawned and either the phase's maximum duration has passed
			// or the minions manager no longer needs the arena locked.
			if (!this.waitingForLockedWithRobots && (Time.time - this.currentHideAndSeekStateDate > ((MazePhase)this.currentPhase).beginningLockedWithRobotsMaxDuration || !this._minionsManager.ShouldKeepMazeArenaLockedForRobots()))
			{
				this.EndLockedWithRobotsState();
			}
		}
		else if (this.currentHideAndSeekState == EMazeHideAndSeekState.WaitingInLockableArea)
		{
			// An openable trap moves straight to ArenaFight; an Idle or None-type pattern in
			// progress is interrupted, while other pattern types keep running.
			if (UnitySingleton<MazeWallManager>.Instance.CanOpenTrap(true))
			{
				this.currentHideAndSeekState = EMazeHideAndSeekState.ArenaFight;
				if (this.currentPlayedPattern != null)
				{
					if (this.currentPlayedPattern.patternType == BossPhase.EPatternType.Idle || this.currentPlayedPattern.patternType == BossPhase.EPatternType.None)
					{
						this.InterruptCurrentPattern();
					}
				}
			}
			else if (Time.time - this.currentHideAndSeekStateDate > ((MazePhase)this.currentPhase).waitingInLockableAreaMaxDuration)
			{
				// On timeout, a phase locking in the centre area regenerates a shield below
				// maximum, then the boss flees; SetHideAndSeekState lowers the arena threshold for
				// that transition.
				if (((MazePhase)this.currentPhase).lockInCenterArea && this.shieldHp < this.shieldHPMax)
				{
					this.StartShieldRegen(true, false, 1f);
				}
				this.currentHideAndSeekState = EMazeHideAndSeekState.Flee;
			}
		}
		else if (this.currentHideAndSeekState == EMazeHideAndSeekState.Snipe)
		{
			// Records the last time the straight path to the player was clear while sniping.
			if (!Helper.IsPathPhysicallyBlocked(this.transform.position, UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position, out Vector3 _))
			{
				this.snipeCoverInterruptLastSightDate = Time.time;
			}
			// Back to Hidden when the path has been blocked longer than snipeCoverInterruptDelay,
			// the sniper laser is on, the player cannot see the boss and the player is more than
			// 20 units away (squared distances, so 400).
			if (Time.time - this.snipeCoverInterruptLastSightDate > ((MazePhase)this.currentPhase).snipeCoverInterruptDelay && this.sniperTargetVFX.IsLaserEnabled() && !this.CanIBeSeenByPlayer(-2f)
				&& (UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position - this.transform.position).sqrMagnitude > Helper.Square(20))
			{
				this.InterruptCurrentPattern();
				this.currentHideAndSeekState = EMazeHideAndSeekState.Hidden;
			}
			else if ((this.shieldHp + this.shieldHpRefillInProgress) / this.shieldHPMax < this.currentShieldPercentThresholdForArenaFight && ((MazePhase)this.currentPhase).endHideAndSeekInLockedArea && !((MazePhase)this.currentPhase).lockInCenterArea && UnitySingleton<MazeWallManager>.Instance.CanOpenTrap(true))
			{
				this.currentHideAndSeekState = EMazeHideAndSeekState.ArenaFight;
			}
		}

		if (this.lowerInlineCoverTimer > 0f)
		{
			//check that we're still in the same state
			if (this.pawnStateController.currentState != this.lowerInLineCoverStartState)
			{
				this.lowerInlineCoverTimer = -1f;
			}
			else
			{
				this.lowerInlineCoverTimer -= Time.deltaTime;
				if (this.lowerInlineCoverTimer <= 0f)
				{
					//raycast between boss and player and close/open the first pillar in between
					Vector3 origin = this.transform.position + new Vector3(0.0f, 1.5f, 0.0f);
					Vector3 targetPosition = UnitySingleton<PawnManager>.Instance.GetPlayerPawn().transform.position + new Vector3(0.0f, 1.5f, 0.0f);
					RaycastHit cachedRaycastHit;
					float magnitude = (targetPosition - origin).magnitude;
					// A 1.3-radius sphere is cast at 1.5 m height from the boss toward the player
					// over the full distance; the first collider hit is temp-closed if it belongs
					// to a hexagon pillar.
					if (Physics.SphereCast(origin, 1.3f, (targetPosition - origin) / magnitude, out cachedRaycastHit, magnitude))
					{
						HexagonPillar hexPillar = UnitySingleton<MazeWallManager>.Instance.GetHexagonPillar(cachedRaycastHit.collider.gameObject);
						if (hexPillar != null)
						{
							hexPillar.TempClose();
						}
						//see if there's a second pillar in the other sense
						if (Physics.SphereCast(targetPosition, 1.3f, -(targetPosition - origin) / magnitude, out cachedRaycastHit, magnitude))
						{
							hexPillar = UnitySingleton<MazeWallManager>.Instance.GetHexagonPillar(cachedRaycastHit.collider.gameObject);
							if (hexPillar != null)
							{
								hexPillar.TempClose();
							}
						}
					}
					// Re-armed so the casts repeat about every 0.1 s while the pawn stays in the
					// recorded state.
					this.lowerInlineCoverTimer = 0.1f;
				}
			}
		}
	}

	public override void UpdateOffmeshLink()
	{
		if (this.navMeshAgent.isOnOffMeshLink)
		{
			// On the first frame on a link: start from last frame's position, fire the gap-jump
			// trigger, face the link end and reset the jump progress.
			if (!this.traversingOffMeshLink)
			{
				this.traversingOffMeshLink = true;
				this.CheckWalkableNavMeshLayers();
				this.offmeshLinkStartPosition = this.lastFramePosition;
				this.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGapJump);
				this.hasStartedOffmeshLinkJump = false;
				this.previousOffmeshLinkJumpNormalizedTime = 0f;
				this.OrientTowards(this.navMeshAgent.currentOffMeshLinkData.endPos - this.offmeshLinkStartPosition);
			}
			if (!this.hasStartedOffmeshLinkJump && this.pawnStateController.currentState.IsJumping())
			{
				this.hasStartedOffmeshLinkJump = true;
			}
			if (this.hasStartedOffmeshLinkJump)
			{
				Animator animator = this.pawn.animator;
				// During a transition the next state's info is used, so the normalized time comes
				// from the jump state being entered.
				AnimatorStateInfo currentInfo = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
				float normalizedTime = currentInfo.normalizedTime;
				if (this.pawnStateController.currentState.IsJumping() && this.previousOffmeshLinkJumpNormalizedTime < normalizedTime)
				{
					// Blend is 0 below 0.2, 1 above 0.6 and linear between. Example: normalized
					// time 0.4 gives (0.4 - 0.2) / 0.4 = 0.5, halfway between start and link end.
					float blendPosition = normalizedTime > 0.6f ? 1f : normalizedTime < camo0To1MinDuration ? 0f : (normalizedTime - camo0To1MinDuration) / 0.4f;
					Vector3 pos = Vector3.Lerp(this.offmeshLinkStartPosition, this.navMeshAgent.currentOffMeshLinkData.endPos, blendPosition);
					this.transform.position = pos;
					this.previousOffmeshLinkJumpNormalizedTime = normalizedTime;
				}
				else
				{
					// Update position
					Vector3 pos = this.navMeshAgent.currentOffMeshLinkData.endPos;
					this.transform.position = pos;

					// Reset flags
					this.traversingOffMeshLink = false;
					this.CheckWalkableNavMeshLayers();

					// End of off mesh link
					this.navMeshAgent.CompleteOffMeshLink();
					this.navMeshAgent.Warp(pos);
					this.navMeshAgent.Resume();
				}
			}
			else
			{
				// Before the jump state begins, the pawn is pinned to the link start.
				this.transform.position = this.offmeshLinkStartPosition;
			}
		}
		else if (this.traversingOffMeshLink)
		{
			// Leaving a link by any other route still clears the flag and restores walkable
			// layers.
			this.traversingOffMeshLink = false;
			this.CheckWalkableNavMeshLayers();
		}
	}

	public override bool IsJumpingOnOffMeshLink()
	{
		return this.traversingOffMeshLink;
	}

	public override bool CanFly()
	{
		// Link traversal counts as jumping and flying here, and also makes the boss invincible and
		// unable to defend.
		return this.traversingOffMeshLink;
	}

	public override void EnableHeadLookController(bool enable)
	{
		// Each arm controller is enabled only while the current pattern sets that arm's
		// character-specific flag.
		this.leftArmLookController.enabled = enable && this.currentPlayedPattern != null && this.currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_LEFT_ARM);
		if (this.leftArmLookController.enabled && Time.time - this.lastHeadLookControllerUpdate > Time.deltaTime && this.leftArmLookController.enabled)
		{
			// If the head-look update is older than one frame, the arm target is reset to 5 units
			// along the negative right axis of the first segment's last transform.
			this.leftArmLookController.target = -this.leftArmLookController.segments[0].lastTransform.right * 5f + this.leftArmLookController.segments[0].lastTransform.position;
		}
		this.rightArmLookController.enabled = enable && this.currentPlayedPattern != null && this.currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_RIGHT_ARM);
		if (this.rightArmLookController.enabled && Time.time - this.lastHeadLookControllerUpdate > Time.deltaTime && this.rightArmLookController.enabled)
		{
			this.rightArmLookController.target = -this.rightArmLookController.segments[0].lastTransform.right * 5f + this.rightArmLookController.segments[0].lastTransform.position;
		}
		base.EnableHeadLookController(enable);
	}

	public override bool ExecuteLookAtUpdate(Vector3 lookTarget, float specificHeadSpeed = -1f, float specificBodySpeed = -1f)
	{
		// Saved relative to the pawn before the base update moves anything;
		// ExecuteSpecificLookAtUpdate rebuilds the arm targets from these offsets.
		this.lastLeftArmRelativeTarget = this.leftArmLookController.target - this.transform.position;
		this.lastRightArmRelativeTarget = this.rightArmLookController.target - this.transform.position;
		return base.ExecuteLookAtUpdate(lookTarget, specificHeadSpeed, specificBodySpeed);
	}

	protected override void ExecuteSpecificLookAtUpdate(Vector3 lookTarget, float effectiveHeadRotationSpeed)
	{
		//correction to virtually make look at bone look more up when the target is too close
		//compensate for foot offset (for human height player)
		lookTarget.y -= 0.5f;
		// if the distance is too close, virtually push the lookAt target higher
		Vector3 relativeLookAtTarget = lookTarget;
		relativeLookAtTarget.y = this.transform.position.y;
		float lookAtHeadDistance = (relativeLookAtTarget - this.transform.position).magnitude;
		if (lookAtHeadDistance < 4f)
		{
			// A target closer than 4 units horizontally is pushed outward to exactly 4. Example: 2
			// units away adds the horizontal offset times (4 - 2) / 2, doubling it to 4.
			lookTarget += (relativeLookAtTarget - this.transform.position) * (4f - lookAtHeadDistance) / lookAtHeadDistance;
		}

		// Orient arm controllers.
		if (this.leftArmLookController.enabled)
		{
			// Restores last frame's arm target relative to the pawn's current position before
			// turning it.
			this.leftArmLookController.target = this.transform.position + this.lastLeftArmRelativeTarget;
			Vector3 look = lookTarget - (this.leftArmLookControllerLocator.position - this.leftArmLookControllerLocator.parent.position);
			if (effectiveHeadRotationSpeed > 0f)
			{
				// Angles are in degrees, so turn speed is degrees per second. Example: 90 degrees
				// at 180 deg/s gives lookTime 0.5 s, and a 0.02 s frame turns 0.04 of the way.
				float lookAngle = Vector3.Angle(this.leftArmLookController.target - this.transform.position, lookTarget - this.transform.position);
				float lookTime = lookAngle / effectiveHeadRotationSpeed;
				if (lookTime > 0f)
				{
					float lerpQuotient = Mathf.Min(1f, Time.deltaTime / lookTime);
					look = this.transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(this.leftArmLookController.target - this.transform.position, look - this.transform.position, lerpQuotient);
				}
			}
			this.leftArmLookController.target = look;
		}
		// Same turning as the left arm, using the right locator and stored offset.
		if (this.rightArmLookController.enabled)
		{
			this.rightArmLookController.target = this.transform.position + this.lastRightArmRelativeTarget;
			Vector3 look = lookTarget - (this.rightArmLookControllerLocator.position - this.rightArmLookControllerLocator.parent.position);
			if (effectiveHeadRotationSpeed > 0f)
			{
				float lookAngle = Vector3.Angle(this.rightArmLookController.target - this.transform.position, lookTarget - this.transform.position);
				float lookTime = lookAngle / effectiveHeadRotationSpeed;
				if (lookTime > 0f)
				{
					float lerpQuotient = Mathf.Min(1f, Time.deltaTime / lookTime);
					look = this.transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(this.rightArmLookController.target - this.transform.position, look - this.transform.position, lerpQuotient);
				}
			}
			this.rightArmLookController.target = look;
		}
	}

	protected override void HandleOnCloseCombatModeChange(bool boolValue)
	{
		// The hide-and-seek mode is re-evaluated first, so the minion check reads the new state;
		// PhaseDidChange calls them in the opposite order.
		this.CheckNewPhaseHideAndSeekMode();
		this.CheckMinionsForPhaseOrModeChange();
		base.HandleOnCloseCombatModeChange(boolValue);
	}

	public override void PhaseDidChange()
	{
		base.PhaseDidChange();
		this.hasHidOnce = false;
		// Minions are checked against the state held before CheckNewPhaseHideAndSeekMode updates
		// it.
		this.CheckMinionsForPhaseOrModeChange();
		this.CheckNewPhaseHideAndSeekMode();
	}

	protected override void OnMCKONotCCMNotGameOver()
	{
		base.OnMCKONotCCMNotGameOver();
		// In a locked-area arena fight the state is kept and Flee follows once the death idle
		// pattern ends; from Snipe, Hidden or Flee it becomes HiddenMock first.
		if (this.currentHideAndSeekState == EMazeHideAndSeekState.ArenaFight && ((MazePhase)this.currentPhase).endHideAndSeekInLockedArea)
		{
			this.waitingForMockEndToFlee = true;
		}
		else if (this._currentHideAndSeekState == EMazeHideAndSeekState.Snipe || this._currentHideAndSeekState == EMazeHideAndSeekState.Hidden || this._currentHideAndSeekState == EMazeHideAndSeekState.Flee)
		{
			this.waitingForMockEndToFlee = true;
			this.currentHideAndSeekState = EMazeHideAndSeekState.HiddenMock;
		}
	}

	public override void OnPlayerArenaRegen()
	{
		base.OnPlayerArenaRegen();
		this.minionsManager.StopAndKillMinions();
		this.hasHidOnce = false;
		// We are not in active fight, spawn minions immediatly
		if (this.currentHideAndSeekState == EMazeHideAndSeekState.LockedWithRobots)
		{
			this.EndLockedWithRobotsState();
		}
		else if (this.currentHideAndSeekState == EMazeHideAndSeekState.ArenaFight && ((MazePhase)this.currentPhase).endHideAndSeekInLockedArea)
		{
			GameEventManager.CloseAllPillars();
		}
		List<int> minionsToSpawn = this.currentPhase.minionsToSpawn;
		if (minionsToSpawn != null && minionsToSpawn.Count > 0)
		{
			// Ambient minions restart paused when the current state forbids robot spawning.
			this._minionsManager.StartAmbiantMinions(minionsToSpawn, !this.ShouldSpawnRobots(this.currentHideAndSeekState));
		}
	}

	protected override void HandleOnInGameSequenceEnd(GameSequenceType sequenceType)
	{
		base.HandleOnInGameSequenceEnd(sequenceType);
		// After a phase-change sequence in LockedWithRobots, the boss is warped to a hidden spot
		// and the pending swarm is spawned once.
		if (sequenceType == GameSequenceType.PhaseChange && this.currentHideAndSeekState == EMazeHideAndSeekState.LockedWithRobots)
		{
			this.TeleportToHiddenLocation();
			if (this.waitingForLockedWithRobots)
			{
				this.SpawnMinionsSwarm(((MazePhase)this.currentPhase).lockedWithRobotsSwarm);
				this.waitingForLockedWithRobots = false;
			}
		}
		this.forceCamoUpdateAfterIgs = true;
	}

	public override void ChangedPlayedPattern(AIBehaviorPattern previousPlayedPattern)
	{
		base.ChangedPlayedPattern(previousPlayedPattern);
		//raise all inner covers if executing virtual snipers
		if (previousPlayedPattern != null && this.currentStance == 2)
		{
			// In stance 2, every pattern change that has a previous pattern calls LowerInnerCovers
			// with None.
			UnitySingleton<MazeWallManager>.Instance.LowerInnerCovers(MazeWallManager.EMazeInnerCover.None);
		}
	}

	public void EnableLowerInlineCover(bool enable)
	{
		// 0.01 makes the first pillar cast run on the next Update; the current pawn state is
		// recorded so a state change cancels the casts.
		this.lowerInlineCoverTimer = enable ? 0.01f : -1f;
		if (enable)
		{
			this.lowerInLineCoverStartState = this.pawnStateController.currentState;
		}
	}

	public override void Die()
	{
		// Minions are removed before the base death handling.
		this._minionsManager.StopAndKillMinions();
		base.Die();
	}

	private void CheckNewPhaseHideAndSeekMode()
	{
		MazePhase phase = (MazePhase)this.currentPhase;
		if (phase.hideAndSeek)
		{
			this.currentShieldPercentThresholdForArenaFight = phase.shieldPercentThresholdForArenaFight;
			// Phase 0 has no previous phase, so a locked-with-robots start can only follow an
			// earlier phase that ended in a locked arena fight still in progress.
			MazePhase lastPhase = this.currentPhaseNumber > 0 ? (MazePhase)this.bossFightPhases.phases[this.currentPhaseNumber - 1].bossPhaseContainer.phase : null;
			if (lastPhase != null && lastPhase.endHideAndSeekInLockedArea && this._currentHideAndSeekState == EMazeHideAndSeekState.ArenaFight)
			{
				// An empty or missing swarm list logs an error and falls back to Flee with pillars
				// closed.
				if (phase.lockedWithRobotsSwarm != null && phase.lockedWithRobotsSwarm.Count > 0)
				{
					this.currentHideAndSeekState = EMazeHideAndSeekState.LockedWithRobots;
					this.waitingForLockedWithRobots = true;
				}
				else
				{
					Debug.LogError("Error: a state LockedWithRobots is supposed to happen, but no robots are defined for this state in the phase.");
					this.currentHideAndSeekState = EMazeHideAndSeekState.Flee;
					GameEventManager.CloseAllPillars();
				}
			}
			else
			{
				this.currentHideAndSeekState = EMazeHideAndSeekState.Flee;
			}
		}
		else if (this.currentHideAndSeekState != EMazeHideAndSeekState.None)
		{
			//close pillars
			GameEventManager.CloseAllPillars();
			this.currentHideAndSeekState = EMazeHideAndSeekState.None;
		}
	}

	private void CheckMinionsForPhaseOrModeChange()
	{
		List<int> minionsToSpawn = this.currentPhase.minionsToSpawn;
		// Ambient minions run, paused when the state forbids robots, only while the phase lists
		// some; otherwise every minion is stopped and killed.
		if (minionsToSpawn != null && minionsToSpawn.Count > 0)
		{
			this._minionsManager.StartAmbiantMinions(minionsToSpawn, !this.ShouldSpawnRobots(this.currentHideAndSeekState));
		}
		else
		{
			this._minionsManager.StopAndKillMinions();
		}
	}

	public void SpawnMinionsSwarm(List<int> minionsToSpawn)
	{
		this._minionsManager.StartSwarm(minionsToSpawn);
	}

	public void KillAllDrones()
	{
		if (this._minionsManager != null)
		{
			for (int cpt = 0; cpt < this._minionsManager.currentMinions.Count; cpt++)
			{
				BossMinion minion = this._minionsManager.currentMinions[cpt];
				// Minions already dying are skipped, so Kill is called once per minion.
				if (!minion.IsDying())
				{
					minion.Kill();
				}
			}
		}
	}

	private void SetHideAndSeekState(EMazeHideAndSeekState newState)
	{
		MazePhase phase = (MazePhase)this.currentPhase;
		// forbid running to hideout if we are fighting or waiting (handle case of interrupting the run to hideout state before we get there)
		if (newState == EMazeHideAndSeekState.RunningToLockableArea)
		{
			if (this._currentHideAndSeekState == EMazeHideAndSeekState.ArenaFight)
			{
				newState = EMazeHideAndSeekState.ArenaFight;
			}
			else if (UnitySingleton<MazeWallManager>.Instance.CanOpenTrap(true) && phase.endHideAndSeekInLockedArea && phase.lockInCenterArea == UnitySingleton<MazeWallManager>.Instance.IsBossInCenterArea())
			{
				newState = EMazeHideAndSeekState.ArenaFight;
				if (this.currentPlayedPattern != null)
				{
					if (this.currentPlayedPattern.patternType == BossPhase.EPatternType.Idle || this.currentPlayedPattern.patternType == BossPhase.EPatternType.None)
					{
						this.InterruptCurrentPattern();
					}
				}
			}
			else if (this._currentHideAndSeekState == EMazeHideAndSeekState.WaitingInLockableArea)
			{
				newState = EMazeHideAndSeekState.WaitingInLockableArea;
			}
			else if (this._currentHideAndSeekState == EMazeHideAndSeekState.LockedWithRobots)
			{
				newState = EMazeHideAndSeekState.LockedWithRobots; // reset timer on new pillar opening, but still waiting for robots
			}
			else if ((this._shieldHp + this.shieldHpRefillInProgress) / this.shieldHPMax < this.currentShieldPercentThresholdForArenaFight)
			{
				// fast forward to pillars openening if not mandatory
				if (!phase.endHideAndSeekInLockedArea)
				{
					newState = EMazeHideAndSeekState.ArenaFight;
				}
			}
			else
			{
				newState = EMazeHideAndSeekState.Flee;
			}
		}
		// A waiting request is skipped straight to ArenaFight when the trap can already open.
		if (newState == EMazeHideAndSeekState.WaitingInLockableArea && UnitySingleton<MazeWallManager>.Instance.CanOpenTrap(true))
		{
			newState = EMazeHideAndSeekState.ArenaFight;
			if (this.currentPlayedPattern != null)
			{
				if (this.currentPlayedPattern.patternType == BossPhase.EPatternType.Idle || this.currentPlayedPattern.patternType == BossPhase.EPatternType.None)
				{
					this.InterruptCurrentPattern();
				}
			}
		}
		//update robots manager
		if (this._currentHideAndSeekState != newState)
		{
			// Minions are paused or resumed only when a transition crosses the spawning boundary,
			// e.g. Flee to ArenaFight pauses and ArenaFight to Flee resumes.
			if (this.ShouldSpawnRobots(this._currentHideAndSeekState) && !this.ShouldSpawnRobots(newState))
			{
				this._minionsManager.PauseAmbiantMinions();
			}
			else if (!this.ShouldSpawnRobots(this._currentHideAndSeekState) && this.ShouldSpawnRobots(newState))
			{
				this._minionsManager.ResumeAmbiantMinions();
			}
			if (newState == EMazeHideAndSeekState.Hidden)
			{
				if (this.hasHidOnce)
				{
					// Unity's float Random.Range includes both bounds.
					this.currentHiddenDuration = UnityEngine.Random.Range(phase.hiddenMinDuration, phase.hiddenMaxDuration);
				}
				else
				{
					this.currentHiddenDuration = phase.firstHideDuration;
					this.hasHidOnce = true;
				}
			}
			else if (newState == EMazeHideAndSeekState.Flee)
			{
				if (this._currentHideAndSeekState == EMazeHideAndSeekState.WaitingInLockableArea)
				{
					// ensure fast-forward to pillars openening
					this.currentShieldPercentThresholdForArenaFight = (this._shieldHp + this.shieldHpRefillInProgress) / this.shieldHPMax - 0.01f;
				}
			}
			else if (newState == EMazeHideAndSeekState.ArenaFight && phase.endHideAndSeekInLockedArea)
			{
				// open pillars
				UnitySingleton<MazeWallManager>.Instance.OpenTrap();
				//shortcut pattern delay
				if (this.currentStance == 1)
				{
					this.ResetPatternDelays(false);
				}
			}
			// offmesh link lock
			this.ActivateOffmeshLinks(newState != EMazeHideAndSeekState.ArenaFight || !phase.endHideAndSeekInLockedArea);
			// Assigned after the checks above, since they compare against the old state.
			this._currentHideAndSeekState = newState;
			GameEventManager.ChangeMazeHideAndSeekState(newState);
			this.currentHideAndSeekStateDate = Time.time;
			this.CheckStartPhasePatternInvincibility();
		}
	}

	/// <summary>
	/// Robots spawn in every state except ArenaFight and LockedWithRobots; this decides minion
	/// pausing and resuming on state changes.
	/// </summary>
	bool ShouldSpawnRobots(EMazeHideAndSeekState hideAndSeekState)
	{
		// ouf-fight 360 = all robots are spawned again
		// closed-door 360 = no new robot
		return hideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.ArenaFight && hideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.LockedWithRobots;
	}

	public Vector3 GetHiddenLocation()
	{
		// The direction from player to boss, scaled to 40 units and then flattened, so the
		// horizontal distance can be under 40 when heights differ.
		Vector3 randomOffset = (this.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn().transform.position).normalized * 40f;
		randomOffset.y = 0f;
		Vector3 relativePosition = randomOffset;
		NavMeshHit nextNavMeshHit = default(NavMeshHit);
		int walkableMask = UnitySingleton<NavMeshManager>.Instance.walkableLayer | UnitySingleton<NavMeshManager>.Instance.edgesLayer;
		Vector3 destination = UnitySingleton<PawnManager>.Instance.GetPlayerPawn().transform.position + relativePosition;
		int tries = 0;
		const float step = 7f;
		const float angle = 360f;
		// Each candidate is snapped to the walkable or edge navmesh within 5 units and rejected if
		// a point 3 units above it can be seen. 360 / 7 gives 51, so at most 50 rotated candidates
		// are tried.
		while (tries < (int)(angle / step) && (!NavMesh.SamplePosition(destination, out nextNavMeshHit, 5f, walkableMask) || Helper.CanPositionBeSeen(nextNavMeshHit.position + new Vector3(0f, 3f, 0f), 0.5f)))
		{
			tries = tries + 1;
			// Rotation alternates sides in 7-degree steps: try 1 is -7, 2 is +7, 3 is -14, 4 is
			// +14, reaching ±175 degrees at tries 49 and 50.
			relativePosition = Quaternion.AngleAxis((float)(tries % 2 == 0 ? 1 : -1) * step * (float)((tries + 1) / 2), Vector3.up) * randomOffset;
			destination = UnitySingleton<PawnManager>.Instance.GetPlayerPawn().transform.position + relativePosition;
		}
		if (tries < (int)(angle / step))
		{
			destination = nextNavMeshHit.position;
			return destination;
		}
		// Vector3.zero signals failure; TeleportToHiddenLocation treats it as "stay put".
		return Vector3.zero;
	}

	private void TeleportToHiddenLocation()
	{
		Vector3 destination = this.GetHiddenLocation();
		if (!Helper.IsZero(destination))
		{
			this.navMeshAgent.Warp(destination);
		}
	}

	private void EndLockedWithRobotsState()
	{
		// Returns to Flee if the phase still plays hide-and-seek, otherwise to None, and always
		// closes the pillars.
		if (((MazePhase)this.currentPhase).hideAndSeek)
		{
			this.currentHideAndSeekState = EMazeHideAndSeekState.Flee;
		}
		else
		{
			this.currentHideAndSeekState = EMazeHideAndSeekState.None;
		}
		GameEventManager.CloseAllPillars();
	}

	private void ActivateOffmeshLinks(bool activate)
	{
		for (int cpt = 0; cpt < this.sceneOffmeshLinks.Length; cpt++)
		{
			this.sceneOffmeshLinks[cpt].activated = activate;
		}
	}

	/// <summary>
	/// Camo is driven only when the camo bone controller value is exactly 1. The target level is
	/// chosen by priority: outside the arena, stunned, MPE control, hit, Flee fade, then the phase
	/// level.
	/// </summary>
	private void UpdateCamo()
	{
		//only on maze1
		if (this.mazeOpticCamoBone.GetControllerValue() == 1f)
		{
			float camoLevel = this.currentCamoLevel;
			//reset in no arena state
			if (UnitySingleton<GameManager>.Instance.gameState != GameState.Arena)
			{
				// Outside the arena everything snaps back to fully camouflaged.
				camoLevel = 1f;
				this.mazeOpticCamo.Transition = 1f;
				this.mazeOpticCamo.Opacity = 0f;
				this.currentCamoLevel = 1f;
			}
			else if (this.pawnStateController.currentState.IsStun())
			{
				// A stun reveals the boss at once and cancels any hit-visibility timer.
				this.mazeOpticCamo.Transition = 0f;
				this.mazeOpticCamo.Opacity = 1f;
				this.currentCamoLevel = 0f;
				camoLevel = 0f;
				this.camoHitTimer = -1f;
				this.camoWaitingForPatternEnd = false;
			}
			else if ( this.isUpdatingCamoThroughMPEEvents || this.mpeCamoResetDate == Time.frameCount)
			{
				// MPE control wins over hit visibility, and also holds on the frame it is
				// released.
				camoLevel = this.mpeCamoValue;
			}
			else if (this.camoHitTimer >= 0f || this.camoWaitingForPatternEnd)
			{
				this.mazeOpticCamo.Transition = 0f;
				this.mazeOpticCamo.Opacity = 1f;
				this.currentCamoLevel = 0f;
				if (!this.pawnStateController.currentState.IsOnGround())
				{
					// The hit timer counts down here only on frames when the pawn state is not on
					// the ground.
					this.camoHitTimer -= Time.deltaTime;
				}
			}
			else if (this._currentHideAndSeekState == EMazeHideAndSeekState.Flee)
			{
				// Fades toward 1 over camoFleeFadeDuration from entering Flee. Example: 1.5 s
				// fade, 1.0 s elapsed, 0.02 s frame gives 0.04, so level 0.5 becomes 0.52; outside
				// the window it jumps to 1.
				float blendRemainingTimeQuotient = Time.deltaTime / (this.camoFleeFadeDuration - (Time.time - this.currentHideAndSeekStateDate));
				if (blendRemainingTimeQuotient < 0f || blendRemainingTimeQuotient > 1f)
				{
					camoLevel = 1f;
				}
				else
				{
					camoLevel = this.currentCamoLevel + blendRemainingTimeQuotient * (1f - this.currentCamoLevel);
				}
			}
			// the rest is command by the pattern, which interrupts any pending fade-in/out
			else if (this.currentPhase != null)
			{
				float phaseCamoLevel = ((MazePhase)this.currentPhase).camoLevel;
				camoLevel = phaseCamoLevel;
			}

			bool shouldUpdate = this.forceCamoUpdateAfterIgs;
			// Transition moves at 1 / camoTransitionDuration per second: with 0.5 s and a 0.02 s
			// frame, 0.04 per frame, clamped to [0, 1].
			if (camoLevel > 0f && this.mazeOpticCamo.Transition < 1f)
			{
				float newTransition = this.mazeOpticCamo.Transition + Time.deltaTime / this.camoTransitionDuration;
				this.mazeOpticCamo.Transition = Mathf.Min(newTransition, 1f);
				shouldUpdate = true;
			}
			else if (camoLevel == 0f && this.mazeOpticCamo.Transition > 0f)
			{
				float newTransition = this.mazeOpticCamo.Transition - Time.deltaTime / this.camoTransitionDuration;
				this.mazeOpticCamo.Transition = Mathf.Max(newTransition, 0f);
				shouldUpdate = true;
			}

			float newOpacity = 1f - camoLevel;
			if (newOpacity != this.mazeOpticCamo.Opacity || shouldUpdate)
			{
				if (this.forceCamoUpdateAfterIgs)
				{
					//HACK workaround velocity showing up after IGS
					this.mazeOpticCamo.Transition = this.mazeOpticCamo.Transition;
					//END HACK
				}
				// currentCamoLevel stores the target, not the rate-limited opacity, so outlining
				// and auto-aim react before the fade finishes.
				this.currentCamoLevel = camoLevel;
				// With a 0.02 s frame, opacity moves at most 0.1 per frame toward 1 - camoLevel.
				if (Mathf.Abs(newOpacity - this.mazeOpticCamo.Opacity) > Time.deltaTime / camo0To1MinDuration)
				{
					float opacityChange = Time.deltaTime / camo0To1MinDuration;
					newOpacity = this.mazeOpticCamo.Opacity + Mathf.Sign(newOpacity - this.mazeOpticCamo.Opacity) * opacityChange;
				}
				this.mazeOpticCamo.Opacity = newOpacity;

			}
			this.forceCamoUpdateAfterIgs = false;
		}
		// Checked on every frame, even when the camo bone is inactive, so the collision manager
		// hears about each change to full invisibility.
		bool hidden = (this.mazeOpticCamo.Opacity == 0f);
		if (this.totallyHidden != hidden)
		{
			this.totallyHidden = hidden;
			//Special care to deal with boss side collisions
			UnitySingleton<PawnsCollisionManager>.Instance.OnNPCInvisible(this.totallyHidden);
		}
	}

	public void UpdateMPECamo(float phase, bool reset=false)
	{
		// Reset releases MPE control; the stored frame number keeps mpeCamoValue applied for the
		// rest of this frame.
		if(reset)
		{
			this.isUpdatingCamoThroughMPEEvents = false;
			//do not immediately apply camo setting from other patterns when ending and activated with reset = true
			this.mpeCamoResetDate = Time.frameCount;
		}
		else
		{
			// While MPE events drive the camo, pending hit visibility is cancelled.
			this.isUpdatingCamoThroughMPEEvents = true;
			this.mpeCamoValue = phase;
			this.camoHitTimer = -1f;
			this.camoWaitingForPatternEnd = false;
		}
	}

	// When hit, the boss becomes fully visible for camoHitDuration and stays visible until the next pattern starts
	public override void ReceiveDamages(float damage, HitResolution hitResolution)
	{
		// Hit visibility is applied after base processing, whatever it decided, and skips the fade
		// by setting transition and opacity directly.
		base.ReceiveDamages(damage, hitResolution);
		this.camoHitTimer = ((MazePhase)this.currentPhase).camoHitDuration;
		this.camoWaitingForPatternEnd = true;
		this.mazeOpticCamo.Transition = 0f;
		this.mazeOpticCamo.Opacity = 1f;
		this.currentCamoLevel = 0f;
	}

	
	public override bool CanBeHit(HitResolution hitResolution)
	{
		// Hidden, LockedWithRobots and HiddenMock make the boss unhittable before the base checks
		// run.
		return this._currentHideAndSeekState != EMazeHideAndSeekState.Hidden
				&& this._currentHideAndSeekState != EMazeHideAndSeekState.LockedWithRobots
				&& this._currentHideAndSeekState != EMazeHideAndSeekState.HiddenMock
				&& base.CanBeHit(hitResolution);
	}

	public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
	{
		// The same three states return no damage without calling the base resolution.
		EDamage eDamage = (this._currentHideAndSeekState != EMazeHideAndSeekState.Hidden && this._currentHideAndSeekState != EMazeHideAndSeekState.LockedWithRobots && this._currentHideAndSeekState != EMazeHideAndSeekState.HiddenMock ? base.ProcessDamageResolution(ref hitResolution) : EDamage.None);
		return eDamage;
	}

	public override bool CanDefend(BossPhase.EAttackType attackType)
	{
		// Charging bullet or slash attacks cannot be defended while running or fleeing, no attack
		// can be defended while hidden, and none can be defended on an off-mesh link.
		return (((this._currentHideAndSeekState == EMazeHideAndSeekState.RunningToLockableArea || this._currentHideAndSeekState == EMazeHideAndSeekState.Flee) && (attackType == BossPhase.EAttackType.ChargingBullet || attackType == BossPhase.EAttackType.ChargingSlash)) || this._currentHideAndSeekState == EMazeHideAndSeekState.Hidden || this._currentHideAndSeekState == EMazeHideAndSeekState.HiddenMock) ? false : (!this.traversingOffMeshLink && base.CanDefend(attackType));
	}

	public override bool CanAttack()
	{
		return this._currentHideAndSeekState != EMazeHideAndSeekState.HiddenMock && base.CanAttack();
	}

	public override bool IsInvincible()
	{
		return this.traversingOffMeshLink || base.IsInvincible();
	}

	public void PlaySpecialPattern(EMazeSpecialPattern patternId)
	{
		this.currentSpecialPattern = patternId;
		// The id parameter is written before the trigger is set.
		this.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (System.Int32)this.currentSpecialPattern);
		this.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
	}

	protected override void CreateMoveEnumsDict()
	{
		this._movesEnums = new Dictionary<string, Enum>();
		// Keys are the enum member names, which PlaySpecialPattern(string) looks up.
		foreach (EMazeSpecialPattern move in Enum.GetValues(typeof(EMazeSpecialPattern)))
		{
			this._movesEnums.Add(move.ToString(), move);
		}
	}

	public override bool PlaySpecialPattern(string enumName)
	{
		EMazeSpecialPattern specialPattern = NPCMazePawnController.EMazeSpecialPattern.None;
		try
		{
			// A failed lookup or cast is logged and leaves None, so the method returns false
			// without touching the animator; the name "None" also returns false.
			specialPattern = (NPCMazePawnController.EMazeSpecialPattern)((object)this.movesEnums[enumName]);
		}
		catch
		{
			Debug.LogWarning("Error while parsing " + enumName);
		}
		if (specialPattern != NPCMazePawnController.EMazeSpecialPattern.None)
		{
			// Runs before currentSpecialPattern is overwritten by the new pattern.
			this.CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
			this.PlaySpecialPattern(specialPattern);
			return true;
		}
		return false;
	}

	public override void StopSpecialPattern()
	{
		base.StopSpecialPattern();
		this.currentSpecialPattern = NPCMazePawnController.EMazeSpecialPattern.None;
	}

	public override bool HasCCM()
	{
		return (this.currentStance > 1) ? true : false;
	}

	public override bool CanPlayPhaseStartPattern()
	{
		return (this._currentHideAndSeekState == EMazeHideAndSeekState.None || this._currentHideAndSeekState == EMazeHideAndSeekState.ArenaFight) && base.CanPlayPhaseStartPattern();
	}

	public override bool ShouldBeAutoAimedByBullets()
	{
		// Bullets auto-aim only when the player can see the boss and it is not fully camouflaged.
		return this.CanIBeSeenByPlayer(0f) && this.currentCamoLevel < 1f;
	}

	public override bool ShouldBeOutlined()
	{
		// Outlined when the target camo level is below 0.5, i.e. target opacity above 0.5.
		return this.currentCamoLevel < 0.5f;
	}

	public override bool CanJumpGaps()
	{
		return true;
	}

	public override bool CanLockGoToContactTarget(float distanceToTarget, Vector3 targetPosition)
	{
		bool result = base.CanLockGoToContactTarget(distanceToTarget, targetPosition);
		//don't engage contact if there's a pillar blocking the track to the player
		if (result)
		{
			RaycastHit raycastHit;
			Vector3 origin = this.pawn.transform.position + new Vector3(0.0f, 1.5f, 0.0f);
			Vector3 targetPosition2 = UnitySingleton<PawnManager>.Instance.GetPlayerPawn().transform.position + new Vector3(0.0f, 1.5f, 0.0f);
			// Cast at 1.5 m height from pawn to player; any blocking geometry vetoes the contact
			// approach.
			if (Helper.IsPathPhysicallyBlocked(origin, targetPosition2, out raycastHit, null, null, false))
			{
				return false;
			}
		}
		return result;
	}

	public override float GetGapCloserTeleportSecurityMargin()
	{
		// Stance 2 uses a fixed 1.5 margin; other stances defer to the base.
		if (this.currentStance == 2)
		{
			return 1.5f;
		}
		return base.GetGapCloserTeleportSecurityMargin();
	}
}
