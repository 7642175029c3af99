/*
 * Drives the Nemesis boss on top of AIPawnController: it maps the current stance (1 to 3) to
 * melee, phase-change and game-over sequence ids and to the set of active hit colliders, and
 * starts special patterns by writing the pattern's integer value to an animator parameter and then
 * firing a trigger. A hide-and-seek mode, switched on per phase by NemesisPhase.hideAndSeek, is
 * re-evaluated on phase change, on close-combat mode change and once the shield is full again
 * after an arena regen. Entering Hide records the shield value so ShouldNemesisFlee can measure
 * damage taken since then. While hidden, the boss cannot be hit, takes no damage, ignores
 * interrupts and is neither outlined nor auto-aimed. A NemesisRush grab sets a flag that resets
 * pattern delays when the in-game sequence ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;

public class NPCNemesisPawnController : AIPawnController
{
		/// <summary>
		/// PlaySpecialPattern sends each member's integer value to the animator, so renumbering a
		/// member changes what the animator receives. CreateMoveEnumsDict uses the member names as
		/// lookup keys, so renaming one breaks string-based playback under its old name.
		/// </summary>
		public enum ENemesisSpecialPattern
		{
				None,
				Stance1IdleBasicIdle,
				Stance1IdleAltIdle,
				GapCloserStance1BasicRoll = 3,
				Stance1BasicRepelDefense = 5,
				GapCloserStance1HideAndSeekFlee = 6,
				GapCloserStance1HideAndSeekShow = 7,
				Stance1Taunt = 9,
				Stance3IdleBasicIdle = 10,
				Stance1FlagstoneAttack = 11,
				Stance2IdleBasicIdle = 14,
				GapCloserStance2BasicRoll = 15,
				GapCloserStance3BasicRoll = 16,
				Stance3Fury = 17,
				Stance2ScytheSlash240 = 30,
				Stance2ScythComboA = 31,
				Stance2ScythSlashVerticalFrontBack = 32,
				Stance3ClawsCombo = 33,
				Stance3StraightBeam = 34,
				Stance1CyberBaitAttack = 36,
				Stance1FrenzyFire = 38,
				Stance1Move12mStarfeLeft = 39,
				Stance1Move12mStarfeRight = 40,
				Stance1GunCharged = 44,
				Stance1HeadRush = 45,
				Stance2Move12mStarfeLeft = 51,
				Stance2Move12mStarfeRight = 52,
				Stance2Parry = 61,
				Stance2BasicRepelDefense = 62,
				Stance3BasicRepelDefense = 63,
				Stance3GunShotLookat = 68,
				Stance3GunCharged = 69,
				Stance3Move5mStarfeLeft = 70,
				Stance3Move5mStarfeRight = 71,
				Stance3Parry = 72,
				Stance2ScythSlashFrontRight330 = 74,
				Stance3DashContact = 84,
				Stance3GrabJump = 92,
				Stance3GrabRush = 93,
				GapCloserStance1BackwardRoll = 94,
				GapCloserStance2BackwardRoll = 95,
				GapCloserStance3BackwardRoll = 100,
				Stance2ScythComboB = 103,
				Stance2ScythComboC = 104,
				Stance3BackForth = 106,
				Stance2ParrCounterAtk = 109,
				Stance3ParrCounterAtk = 110,
				Stance1DashQuickBack = 114,
				Stance1DashQuickLeft = 115,
				Stance1DashQuickRight = 116,
				Stance2DashQuickBack = 117,
				Stance2DashQuickLeft = 118,
				Stance2DashQuickRight = 119,
				Stance3DashQuickBack = 120,
				Stance3DashQuickLeft = 121,
				Stance3DashQuickRight = 122,
				Stance3StretchClawsComboB = 123,
				Stance3DoubleSlapComboC = 124,
				Stance2Taunt = 125,
				Stance3IdleMock = 126,
				Stance2CyberBaitAttack = 130,
				Stance2FlagstoneAttack = 131,
				Stance3CyberBaitAttack = 132,
				Stance3FlagstoneAttack = 133,
				GapCloserStance2HideAndSeekFlee = 134,
				GapCloserStance2HideAndSeekShow = 135,
				GapCloserStance3HideAndSeekFlee = 136,
				GapCloserStance3HideAndSeekShow = 137,
				Stance1LaserSwipeRL = 140,
				Stance1LaserCutDT = 141,
				Stance1LaserSwipeCutLR = 142,
				Stance1GunShotLookat = 152,
				Stance2LaserSwipeRL = 153,
				Stance2LaserSwipeLR = 155,
				Stance2LaserDT = 157,
				Stance2FrenzyFire = 160,
				Stance2GunCharged = 161,
				Stance2GunShotLookAt = 162,
				Stance3LaserDT = 163,
				Stance3FrenzyFire = 166,
				Stance1LeftOutOfCorner = 167,
				Stance1RightOutOfCorner = 168,
				Stance2LeftOutOfCorner = 169,
				Stance2RightOutOfCorner = 170,
				Stance3RightOutOfCorner = 171,
				Stance3LeftOutOfCorner = 172,
				S2Guard = 173,
				S3Guard = 174,
				S2EndGuard = 177,
				S3EndGuard = 178,
				Stance2SlashWave = 179,
				Stance3TeleportFury = 180,
				FuryLaserSwipeStart = 181,
				FuryLaserSwipeEnd = 182,
				FuryLaserSwipeRL = 183,
				FuryLaserSwipeLR = 184,
				Stance3ShockWave = 186,
				Stance3Taunt = 187,
				Stance1SwipeSlashA = 188,
				Stance2SlashComboWave1 = 189,
				Stance2SlashComboWave2 = 190,
				Stance3CCMFuryStraightBeam = 191,
				Stance3DashRight = 192,
				Stance3DashLeft = 193,
				Stance2DashBackward = 194,
				Stance3IdleFuryMock = 195,
				Stance3CCMShockWave = 196,
				Stance1IdleCCMIdle = 197,
				Stance2IdleCCMIdle = 198,
				Stance3IdleCCMIdle = 199,
				Stance1ForwardOOC = 200,
				Stance2ForwardOOC = 201,
				Stance3ForwardOOC = 202,
				Stance1LaserSwipeCutRL = 203,
				Stance1LaserDT = 204,
				Stance2LaserSwipeCutLR = 205,
				Stance2LaserSwipeCutRL = 206
		}

		/// <summary>
		/// Hide turns off hits, damage, interrupts, outline and bullet auto-aim. Flee, Hide and
		/// Show block defending. Any state other than None also stops defense against chained hits.
		/// </summary>
		public enum ENemesisHideAndSeekState
		{
				None,
				Flee,
				Hide,
				Show,
				Attack,
				Chase,
				Mock
		}

		private ENemesisSpecialPattern currentSpecialPattern;

		private ENemesisHideAndSeekState _currentHideAndSeekState;

		/// <summary>
		/// Shield value when Hide was last entered. ShouldNemesisFlee subtracts the current shield
		/// from it to get the damage taken while hidden.
		/// </summary>
		private float shieldStateAtHideStateBeginning;

		/// <summary>
		/// Set by OnPlayerArenaRegen and cleared by Update once the shield is full again, so the
		/// hide-and-seek mode is re-evaluated only after the regen has finished.
		/// </summary>
		private bool checkHideAndSeekStateAfterRegen;

		private SwordCollisionsHandler weaponCollisionHandler;

		private SwordCollisionsHandler headCollisionHandler;

		private SwordCollisionsHandler leftHandCollisionHandler;

		private SwordCollisionsHandler rightHandCollisionHandler;

		/// <summary>
		/// True from a NemesisRush grab trigger until the next in-game sequence ends.
		/// </summary>
		private bool isPlayingRushGrab;

		public ENemesisHideAndSeekState currentHideAndSeekState {
				get {
						return _currentHideAndSeekState;
				}
				// Only a real change reaches SetHideAndSeekState. Assigning the current state
				// again does not re-record the shield, reset delays or raise the change event.
				set {
						if (value != _currentHideAndSeekState) {
								SetHideAndSeekState(value);
						}
				}
		}

		public GameObject targetCyberBait { get; set; }

		public GameObject targetFlagstone { get; set; }

		public Laser headBuiltInLaser { get; set; }

		public VFXLaserRenderer headLaserRenderer { get; set; }

		public VFXLaserFlare headLaserFlare { get; set; }

		public VFXLaserRenderer scytheLaserRenderer { get; set; }

		public Color defaultLaserColor { get; set; }

		public override MeleeSequenceId meleeSequenceId {
				get {
						switch (_currentStance) {
						case 1:
								return MeleeSequenceId.NemesisStance1;
						case 2:
								return MeleeSequenceId.NemesisStance2;
						case 3:
								return MeleeSequenceId.NemesisStance3;
						default:
								return MeleeSequenceId.Generic;
						}
				}
		}

		public override PhaseChangeSequenceId phaseChangeSequenceId {
				get {
						// A negative phase index counts as stance 1. Example: phase 2 is stance 3
						// and phase 1 is stance 2, so the result is Nemesis2To3. A stance-3 phase
						// after anything but stance 2 (stance 3 included) gives Nemesis1To3. A
						// stance-2 phase after anything but stance 1 gives Nemesis3To2.
						int stance = ((currentPhaseNumber < 0) ? 1 : bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance);
						int previousStance = ((currentPhaseNumber > 0) ? bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance : 1);
						switch (stance) {
						case 2:
								return previousStance == 1 ? PhaseChangeSequenceId.Nemesis1To2 : PhaseChangeSequenceId.Nemesis3To2;
						case 3:
								return previousStance == 2 ? PhaseChangeSequenceId.Nemesis2To3 : PhaseChangeSequenceId.Nemesis1To3;
						case 1:
								return PhaseChangeSequenceId.Nemesis1To1;
						default:
								return PhaseChangeSequenceId.None;
						}
				}
		}

		public override GameOverSequenceId gameOverSequenceId {
				get {
						switch (_currentStance) {
						case 1:
								return GameOverSequenceId.NemesisStance1;
						case 2:
								return GameOverSequenceId.NemesisStance2;
						case 3:
								return GameOverSequenceId.NemesisStance3;
						default:
								return GameOverSequenceId.Generic;
						}
				}
		}

		public override float ccmAdditionalCameraHeightOffset {
				get {
						// Stance 3 and any unknown stance add no extra height.
						switch (_currentStance) {
						case 1:
								return 1.6f;
						case 2:
								return 1.69f;
						case 3:
								return 0f;
						default:
								return 0f;
						}
				}
		}

		public override void Awake()
		{
				base.Awake();
				// The colliders are cached once here so BossStanceChanged can toggle them without
				// searching the hierarchy again.
				weaponCollisionHandler = Helper.FindTransform(pawn.model.transform, NORRELIAStrings.pawnWeaponCollider).GetComponent<SwordCollisionsHandler>();
				headCollisionHandler = Helper.FindTransform(pawn.model.transform, NORRELIAStrings.pawnHeadCollider).GetComponent<SwordCollisionsHandler>();
				leftHandCollisionHandler = Helper.FindTransform(pawn.model.transform, NORRELIAStrings.pawnLeftHandCollider).GetComponent<SwordCollisionsHandler>();
				rightHandCollisionHandler = Helper.FindTransform(pawn.model.transform, NORRELIAStrings.pawnRightHandCollider).GetComponent<SwordCollisionsHandler>();
				headLaserRenderer = Helper.FindTransform(base.transform, "Nemesis_LaserVFX").GetComponent<VFXLaserRenderer>();
				// Both lasers start with beam and charge off.
				headLaserRenderer.SetLaser(false);
				headLaserRenderer.SetCharge(false);
				// The start color is captured before any pattern can recolor the laser, so it
				// stays available for restoring it.
				defaultLaserColor = headLaserRenderer.startColor;
				headBuiltInLaser = (Laser)Helper.FindComponent(headLaserRenderer.transform, typeof(Laser), true);
				scytheLaserRenderer = Helper.FindTransform(base.transform, "VFX_Nemesis_LaserScythe").GetComponent<VFXLaserRenderer>();
				scytheLaserRenderer.SetLaser(false);
				scytheLaserRenderer.SetCharge(false);
				headLaserFlare = GetComponentInChildren<VFXLaserFlare>();
				headLaserFlare.SetPhase(0f);
		}

		public override void Start()
		{
				base.Start();
				// Subscribes to a static event. OnDestroy removes the handler so the event does
				// not keep calling into a destroyed controller.
				GameEventManager.OnTriggerGrab += OnTriggerGrab;
		}

		public override void OnDestroy()
		{
				GameEventManager.OnTriggerGrab -= OnTriggerGrab;
				base.OnDestroy();
		}

		public override void OnGameReset()
		{
				base.OnGameReset();
				targetFlagstone = null;
				targetCyberBait = null;
				checkHideAndSeekStateAfterRegen = false;
				isPlayingRushGrab = false;
		}

		public override void Update()
		{
				base.Update();
				// Equality with the maximum means the re-check waits until the regen has fully
				// refilled the shield, and it runs only once per regen.
				if (checkHideAndSeekStateAfterRegen && shieldHp == shieldHPMax) {
						checkHideAndSeekStateAfterRegen = false;
						CheckNewPhaseHideAndSeekMode();
				}
		}

		protected override void HandleOnCloseCombatModeChange(bool boolValue)
		{
				// The hide-and-seek state is settled before the base class reacts to the mode
				// change.
				CheckNewPhaseHideAndSeekMode();
				base.HandleOnCloseCombatModeChange(boolValue);
		}

		public override void PhaseDidChange()
		{
				CheckNewPhaseHideAndSeekMode();
				base.PhaseDidChange();
		}

		public override void BossStanceChanged()
		{
				base.BossStanceChanged();
				// Only one attack collider set is live per stance. Stance 2 uses the weapon;
				// stances 1 and 3 use the head. Example: in stance 3 the head and both hands are
				// enabled and the weapon is disabled.
				weaponCollisionHandler.enabled = _currentStance == 2;
				headCollisionHandler.enabled = _currentStance != 2;
				leftHandCollisionHandler.enabled = _currentStance == 3;
				rightHandCollisionHandler.enabled = _currentStance == 3;
		}

		public override void OnPlayerArenaRegen()
		{
				base.OnPlayerArenaRegen();
				checkHideAndSeekStateAfterRegen = true;
		}

		private void OnTriggerGrab(GrabSequenceId sequenceId)
		{
				// Other grab sequences leave the flag untouched.
				if (sequenceId == GrabSequenceId.NemesisRush) {
						isPlayingRushGrab = true;
				}
		}

		protected override void HandleOnInGameSequenceEnd(GameSequenceType sequenceType)
		{
				base.HandleOnInGameSequenceEnd(sequenceType);
				// Any in-game sequence ending while the flag is set clears it and resets pattern
				// delays.
				if (isPlayingRushGrab) {
						isPlayingRushGrab = false;
						ResetPatternDelays(false, false);
				}
		}

		private void CheckNewPhaseHideAndSeekMode()
		{
				// Through the property setter, a phase that keeps hide-and-seek on while already
				// in Flee does not raise the change event again.
				if (((NemesisPhase)(object)currentPhase).hideAndSeek) {
						currentHideAndSeekState = ENemesisHideAndSeekState.Flee;
				} else {
						currentHideAndSeekState = ENemesisHideAndSeekState.None;
				}
		}

		public override void InterruptCurrentPattern()
		{
				// While hidden, interrupt requests are dropped so the hide pattern keeps running.
				if (_currentHideAndSeekState != ENemesisHideAndSeekState.Hide) {
						base.InterruptCurrentPattern();
				}
		}

		private void SetHideAndSeekState(ENemesisHideAndSeekState newState)
		{
				if (newState == ENemesisHideAndSeekState.Hide) {
						// The snapshot is taken only when entering Hide. Other states keep the
						// value from the most recent Hide.
						shieldStateAtHideStateBeginning = _shieldHp;
				} else if (newState == ENemesisHideAndSeekState.Attack) {
						// Entering Attack clears pattern delays so an attack can be chosen at
						// once.
						ResetPatternDelays(false, false);
				}
				_currentHideAndSeekState = newState;
				// The event is raised only after the field is updated, so listeners that read the
				// state see the new value.
				GameEventManager.ChangeNemesisHideAndSeekState(newState);
		}

		public override bool CanBeHit(HitResolution hitResolution)
		{
				return (_currentHideAndSeekState != ENemesisHideAndSeekState.Hide) ? base.CanBeHit(hitResolution) : false;
		}

		public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
		{
				return (_currentHideAndSeekState == ENemesisHideAndSeekState.Hide) ? EDamage.None : base.ProcessDamageResolution(ref hitResolution);
		}

		public override bool ShouldDefendAgainstChainedHits()
		{
				return currentHideAndSeekState == ENemesisHideAndSeekState.None;
		}

		public void PlaySpecialPattern(ENemesisSpecialPattern patternId)
		{
				currentSpecialPattern = patternId;
				// The animator parameter must be set before the trigger fires, so the transition
				// reads the new pattern id.
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
		}

		protected override void CreateMoveEnumsDict()
		{
				_movesEnums = new Dictionary<string, Enum>();
				// Enum.GetValues yields each defined member, and every member has a unique name,
				// so no key is added twice.
				ENemesisSpecialPattern[] specialPatterns = (ENemesisSpecialPattern[])Enum.GetValues(typeof(ENemesisSpecialPattern));
				foreach (ENemesisSpecialPattern specialPattern in specialPatterns) {
						_movesEnums.Add(specialPattern.ToString(), specialPattern);
				}
		}

		public override bool PlaySpecialPattern(string enumName)
		{
				ENemesisSpecialPattern specialPattern = ENemesisSpecialPattern.None;
				// A missing name or a failed cast is logged and leaves the pattern at None, so the
				// method returns false without playing anything.
				try {
						specialPattern = (ENemesisSpecialPattern)movesEnums[enumName];
				} catch {
						Debug.LogWarning("Error while parsing " + enumName);
				}
				if (specialPattern != ENemesisSpecialPattern.None) {
						// This check runs with the previous pattern still current, before
						// PlaySpecialPattern overwrites it.
						CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
						PlaySpecialPattern(specialPattern);
						return true;
				}
				return false;
		}

		public override void StopSpecialPattern()
		{
				base.StopSpecialPattern();
				// The base class stops first, then the local pattern id is cleared.
				currentSpecialPattern = ENemesisSpecialPattern.None;
		}

		public bool ShouldNemesisFlee()
		{
				NemesisPhase nemesisPhase = (NemesisPhase)(object)currentPhase;
				// The boss flees only in hide-and-seek mode, and only after enough damage since
				// hiding or when it is unseen and far enough from the player. Example: snapshot
				// 100, shield now 70, damagesBeforeFleeing 25, so 30 ≥ 25 and it flees. The
				// distance is compared squared to avoid a square root.
				return currentHideAndSeekState != ENemesisHideAndSeekState.None && (shieldStateAtHideStateBeginning - _shieldHp >= nemesisPhase.damagesBeforeFleeing || (!CanIBeSeenByPlayer(0f) && (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - base.transform.position).sqrMagnitude >= Helper.Square(nemesisPhase.distanceBeforeFleeing)));
		}

		public override bool CanDefend(BossPhase.EAttackType attackType)
		{
				// The boss also refuses to defend while it targets a cyber bait or a flagstone.
				return base.CanDefend(attackType) && currentHideAndSeekState != ENemesisHideAndSeekState.Flee && currentHideAndSeekState != ENemesisHideAndSeekState.Hide && currentHideAndSeekState != ENemesisHideAndSeekState.Show && targetCyberBait == null && targetFlagstone == null;
		}

		public override bool ShouldBeAutoAimedByBullets()
		{
				return currentHideAndSeekState != ENemesisHideAndSeekState.Hide;
		}

		public override bool ShouldBeOutlined()
		{
				return currentHideAndSeekState != ENemesisHideAndSeekState.Hide;
		}
}
