/*
 * Drives a three-stance flying boss on top of AIPawnController. Awake and Start cache the hand
 * colliders, the per-finger lasers of the two front hands, the head charge effects and the
 * renderer highlight indexes. ReceiveDamages routes each hit by stance. In stance 2 damage drains
 * two front-hand pools that also reduce the shield; a destroyed hand interrupts the pattern and
 * starts a lock that blocks attacks and phase changes. Drone pattern requests are queued with
 * delays and sent out by Update, measured from the time the batch was submitted. The pattern and
 * move setters switch head vulnerability, hand animation masks and extended colliders as moves
 * begin and end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NPCMothershipPawnController : AIPawnController
{
	/// <summary>
	/// The int value of each entry is written to the PSpecialPatternId animator parameter, so
	/// inserting or reordering entries changes the id the animator receives; the names also serve
	/// as lookup keys in CreateMoveEnumsDict, and None is the "not found" result.
	/// </summary>
	public enum EMothershipSpecialPattern
	{
		None,
		Stance1IdleBasic,
		PlaceholderAttack,
		PlaceholderDefense,
		DroneLaserPattern1,
		TestPattern,
		DroneShootAimPattern1,
		DroneShootSpecialPattern1,
		DroneShootSwipePattern1,
		DroneLaserPattern2,
		DroneComboPattern1,
		DroneShootAimPattern2,
		DroneShootSpecialPattern2,
		DroneShootBoomerangPattern1,
		DroneComboPattern2,
		MothershipHandLaser120BackForthBoth,
		DroneCircleCluster,
		DroneShootChainPattern1,
		DroneShootConePattern1,
		DroneMixPattern4,
		MothershipHandWideBoth,
		MothershipHandShockwaveBoth,
		DroneMixPattern6,
		DroneMixPattern7,
		DroneMixPattern8,
		DroneMixPattern9,
		MothershipHandFingerGunBoth,
		Stance3IdleBasic,
		MothershipMadnessFire1,
		MotherShipRainfall1,
		MothershipHandLaser60BackForthBoth,
		Stance2IdleBasic,
		MothershipHandFingerGunRight,
		MothershipHandFingerGunLeft,
		MothershipHandLaser60BackForthRight,
		MothershipHandLaser60BackForthLeft,
		MothershipHandWideRight,
		MothershipHandWideLeft,
		MothershipHandShockwaveRight,
		MothershipHandShockwaveLeft,
		MothershipMadnessFire2,
		MothershipChainShoot1,
		MothershipChainShoot2,
		MothershipChainShoot3,
		MothershipShockwave,
		MotherShipRainfall2,
		MotherShipRainfall3,
		MothershipMadnessFire3,
		MotherShipBlinkFire1,
		MotherShipBlinkFire2,
		Stance1TauntDeath,
		Stance2DeathTaunt,
		Stance3DeathTaunt,
		Stance3Taunt
	}

	/// <summary>
	/// Keys into guardianRendererPartIndexes, which Start fills with the renderer's own highlight
	/// part indexes.
	/// </summary>
	public enum EGuardianRendererPart
	{
		Head = 0,
		Brain = 1,
		HandFL = 2,
		HandFR = 3,
		HandBL = 4,
		HandBR = 5
	}
	
	/// <summary>
	/// LateUpdate treats this as turns per second: 0.2 * 360 = 72 degrees per second, or one full
	/// turn every 5 seconds.
	/// </summary>
	private const float armsRotationSpeed = 0.2f;
	private const float armsRotationGoingToPositionSpeed = 1.0f;
	/// <summary>
	/// Seconds of lock after a stance-2 front hand is destroyed; CanAttack and CanChangePhase stay
	/// false until destroyedHandWaitTimer drops below zero.
	/// </summary>
	private const float destroyedHandWaitDuration = 3.0f;

	private EMothershipSpecialPattern currentSpecialPattern = EMothershipSpecialPattern.None;
	private Transform armsRotationBone = null;
	private bool _maskHead = false;

	/// <summary>
	/// Iterated and indexed with no null checks in reset, stance change, interrupt, Update and
	/// HasDronesAttacking, so it must be assigned with valid entries.
	/// </summary>
	public NPCMothershipDronePawnController[] drones = null;
	/// <summary>
	/// Pending drone requests of the current batch; Update removes each entry once it is
	/// dispatched, and ClearRequests sets the list to null.
	/// </summary>
	private List<MothershipDronePatternRequest> currentRequests = null;
	/// <summary>
	/// Only FL and FR get inner dictionaries in Awake, so a lookup for a back hand throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<int, Dictionary<int, Laser>> builtInLasers = null; // Hand, VFX type, Laser component
	private Dictionary<int, Dictionary<int, VFXLaserRenderer>> laserRenderers = null; // Hand, VFX type, LaserRenderer component
	private Dictionary<int, Dictionary<int, Color>> defaultLaserColors = null; // Hand, VFX type, Color
	private Dictionary<int, VFXWeaponCharge> weaponChargeVFXs = null; // Head weapon charge, VFX component
	/// <summary>
	/// Empty until Start fills it, so any highlight access before Start throws.
	/// </summary>
	private Dictionary<int, int> guardianRendererPartIndexes = null; // Guardian render part type, part index
	/// <summary>
	/// True only while a stance-3 fury pattern has made the head hittable; the currentPlayedPattern
	/// setter uses it to restore invincibility exactly once.
	/// </summary>
	private bool readyToBeVulnerable = false;
	/// <summary>
	/// Keyed by each child MothershipHandDamageable's handId; Add throws on a duplicate id, and
	/// reset and stance code expect all four ids to be present.
	/// </summary>
	private Dictionary<int, MothershipHandDamageable> handProxyDamables = null;

	/// <summary>
	/// Accumulated world yaw in degrees for the stance-1 arm spin, wrapped back below 360 in
	/// LateUpdate.
	/// </summary>
	private float currentArmsWorldYRotation = 0.0f;

	/// <summary>
	/// The base, cast and extended colliders below are compared by identity in the Is*HandCollider
	/// helpers to tell which hand a hit struck.
	/// </summary>
	private GameObject leftHandCollider = null;
	private GameObject rightHandCollider = null;
	private GameObject backLeftHandCollider = null;
	private GameObject backRightHandCollider = null;

	private GameObject leftHandCastCollider = null;
	private GameObject rightHandCastCollider = null;
	private GameObject backLeftHandCastCollider = null;
	private GameObject backRightHandCastCollider = null;

	/// <summary>
	/// Inactive except while the current move sets the extended-colliders flag; they count as
	/// front-hand colliders for damage.
	/// </summary>
	private GameObject extendedLeftHandCollider = null;
	private GameObject extendedRightHandCollider = null;

	/// <summary>
	/// Also used as int keys for the laser dictionaries and handProxyDamables.
	/// </summary>
	public enum HandId
	{
		FL = 0,
		FR = 1,
		BL = 2,
		BR = 3
	}

	public enum HeadWeaponCharge
	{
		EyeTop = 0,
		EyeLeft = 1,
		EyeRight = 2,
		Mouth = 3
	}

	/// <summary>
	/// Each value selects one child laser object per front hand in Awake and is the inner key of
	/// the laser dictionaries.
	/// </summary>
	public enum HandVFXType
	{
		Wrist = 0,
		Thumb = 1,
		Index = 2,
		Middle = 3,
		Ring = 4,
		Pinky = 5
	}

	/// <summary>
	/// Stance-2 hand pools, each set to shieldHPMax / 2. Damage to a hand is taken from both its
	/// pool and _shieldHp: with shieldHPMax 100, each hand starts at 50, and a 30-damage hit on the
	/// left hand leaves 20 there and removes 30 from the shield.
	/// </summary>
	private float leftHandHp = 0.0f;
	private float rightHandHp = 0.0f;
	/// <summary>
	/// Time.time of the last hit or of the end of a phase-change sequence; Update compares it with
	/// the phase's no-damage interval to start the surrender grab.
	/// </summary>
	private float lastDamageDate = -1.0f;

	/// <summary>
	/// Each state maps to one animator trigger per hand through SetHandState.
	/// </summary>
	private enum HandState
	{
		Default = 0,
		Kill = 1,
		Dead
	}

	/// <summary>
	/// Negative means inactive; Update counts it down from destroyedHandWaitDuration and stops once
	/// it is below zero.
	/// </summary>
	private float destroyedHandWaitTimer = -1.0f;
	/// <summary>
	/// Time.time when the current request batch was submitted, or -1 when none is pending; every
	/// request delay is measured from this moment.
	/// </summary>
	private float lastRequestsStartDate = -1.0f;

	/// <summary>
	/// Picks the transition from the stance of the current phase and of the phase before it. For
	/// example, phase 2 with stance 3 after a stance-2 phase gives Mothership2To3, but after
	/// another stance-3 phase it gives Mothership3To3. Before any phase, the stance is taken as 1,
	/// and a stance outside 1 to 3 gives None.
	/// </summary>
	public override PhaseChangeSequenceId phaseChangeSequenceId
	{
		get
		{
			int stance = currentPhaseNumber < 0 ? 1 : bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance;
			// The first phase counts its predecessor as stance 1, so a stance-2 phase 0 yields
			// Mothership1To2.
			int previousStance = currentPhaseNumber <= 0 ? 1 : bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance;

			switch (stance)
			{
				case 1: return PhaseChangeSequenceId.Mothership1To1;
				case 2: return previousStance == 1 ? PhaseChangeSequenceId.Mothership1To2 : PhaseChangeSequenceId.Mothership2To2;
				case 3: return previousStance == 2 ? PhaseChangeSequenceId.Mothership2To3 : PhaseChangeSequenceId.Mothership3To3;
			}

			return PhaseChangeSequenceId.None;
		}
	}

	public override GameOverSequenceId gameOverSequenceId
	{
		get { return GameOverSequenceId.MothershipStance1; }
	}

	public override MeleeSequenceId meleeSequenceId
	{
		get { return MeleeSequenceId.None; }
	}

	public override AIBehaviorPattern currentPlayedPattern
	{
		get { return base.currentPlayedPattern; }
		set
		{
			// Runs before base assignment, so _currentPlayedPattern still holds the outgoing
			// pattern; leaving a stance-3 fury pattern that opened the head makes the head
			// invincible again.
			if (_currentPlayedPattern != null && _currentPlayedPattern.isFury && currentStance == 3)
			{
				if (readyToBeVulnerable)
				{
					aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].invincible = true;
					readyToBeVulnerable = false;
				}
			}

			// A new stance-3 fury pattern opens the head only while the boss has hp and shield
			// left, and starts shield regen if the shield is below max.
			if (value != null && value.isFury && currentStance == 3 && pawn.damageable.hp > 0.0f && shieldHp > 0.0f)
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].invincible = false;
				readyToBeVulnerable = true;

				if (shieldHp < shieldHPMax)
					StartShieldRegen(true, false, 1.0f);
			}

			base.currentPlayedPattern = value;
		}
	}

	public override AIBehaviorPatternPossibilityMove currentPlayedMove
	{
		get { return base.currentPlayedMove; }
		set
		{
			// A null move masks both front hands, turns off the extended colliders and masks the
			// head, except in stance 3 where the head stays as it is.
			if (value == null)
			{
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFR, true);
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFL, true);
				extendedLeftHandCollider.SetActive(false);
				extendedRightHandCollider.SetActive(false);

				if (currentStance < 3)
					maskHead = true;
			}

			if (value != null)
			{
				// The flags are checked in order left-only, right-only, both, so when a move sets
				// several, the first match decides; with none set, both hands stay masked.
				if (value.GetCharacterSpecificSetting(AIBehaviorPatternPossibilityMove.CHARACTER_SPECIFIC_MOTHERSHIP_ONLY_LEFT_HAND))
				{
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFL, false);
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFR, true);
				}
				else if (value.GetCharacterSpecificSetting(AIBehaviorPatternPossibilityMove.CHARACTER_SPECIFIC_MOTHERSHIP_ONLY_RIGHT_HAND))
				{
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFL, true);
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFR, false);
				}
				else if (value.GetCharacterSpecificSetting(AIBehaviorPatternPossibilityMove.CHARACTER_SPECIFIC_MOTHERSHIP_BOTH_HANDS))
				{
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFR, false);
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFL, false);
				}
				else
				{
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFR, true);
					SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandFL, true);
				}

				// Extended colliders follow the move's flag, so they turn off again on the next
				// move that lacks it.
				bool useExtendedColliders = value.GetCharacterSpecificSetting(AIBehaviorPatternPossibilityMove.CHARACTER_SPECIFIC_MOTHERSHIP_EXTENDED_COLLIDERS);
				extendedLeftHandCollider.SetActive(useExtendedColliders);
				extendedRightHandCollider.SetActive(useExtendedColliders);

				// The head is unmasked in stance 3 or when the move asks for manual head control;
				// otherwise it stays masked.
				if (currentStance == 3 || value.GetCharacterSpecificSetting(AIBehaviorPatternPossibilityMove.CHARACTER_SPECIFIC_MOTHERSHIP_MANUAL_HEAD))
					maskHead = false;
				else
					maskHead = true;
			}

			base.currentPlayedMove = value;
		}
	}

	/// <summary>
	/// The setter acts only on an actual change: it writes the animator parameter and matches
	/// headLookController's enabled state to the mask. Because _maskHead starts false, an early
	/// assignment of false changes nothing.
	/// </summary>
	private bool maskHead
	{
		get { return _maskHead; }
		set
		{
			if (_maskHead != value)
			{
				_maskHead = value;
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskMothershipHead, _maskHead);

				if (headLookController.enabled != _maskHead)
					EnableHeadLookController(_maskHead);
			}
		}
	}

	public override void Awake()
	{
		base.Awake();

		// Every part is found by child name, so renaming an object in the hierarchy breaks these
		// lookups.
		armsRotationBone = Helper.FindTransform(transform, "bn_ArmsRotation");
		leftHandCollider = Helper.FindTransform(transform, "LeftHandCollider").gameObject;
		rightHandCollider = Helper.FindTransform(transform, "RightHandCollider").gameObject;
		backLeftHandCollider = Helper.FindTransform(transform, "BackLeftHandCollider").gameObject;
		backRightHandCollider = Helper.FindTransform(transform, "BackRightHandCollider").gameObject;
		leftHandCastCollider = Helper.FindTransform(transform, "LeftHandCastCollider").gameObject;
		rightHandCastCollider = Helper.FindTransform(transform, "RightHandCastCollider").gameObject;
		backLeftHandCastCollider = Helper.FindTransform(transform, "BackLeftHandCastCollider").gameObject;
		backRightHandCastCollider = Helper.FindTransform(transform, "BackRightHandCastCollider").gameObject;
		extendedLeftHandCollider = Helper.FindTransform(transform, "ExtendedLeftHandCollider").gameObject;
		extendedRightHandCollider = Helper.FindTransform(transform, "ExtendedRightHandCollider").gameObject;

		builtInLasers = new Dictionary<int, Dictionary<int, Laser>>();
		laserRenderers = new Dictionary<int, Dictionary<int, VFXLaserRenderer>>();
		defaultLaserColors = new Dictionary<int, Dictionary<int, Color>>();

		Transform handLasersTransform = Helper.FindTransform(transform, "VFX_Mothership_HandsLasers");

		// Lasers are built only for the two front hands. FL reads the child "LF" and FR reads "RF"
		// under the hands-lasers root.
		for (int i = 0; i < 2; i++)
		{
			HandId hand = (i == 0 ? HandId.FL : HandId.FR);
			string handStr = hand == HandId.FL ? "LF" : "RF";

			builtInLasers.Add((int)hand, new Dictionary<int, Laser>());
			laserRenderers.Add((int)hand, new Dictionary<int, VFXLaserRenderer>());
			defaultLaserColors.Add((int)hand, new Dictionary<int, Color>());

			Transform handTransform = Helper.FindTransform(handLasersTransform, handStr);

			foreach (HandVFXType v in new HandVFXType[] {	HandVFXType.Wrist, HandVFXType.Thumb, HandVFXType.Index, HandVFXType.Middle,
															HandVFXType.Ring, HandVFXType.Pinky } )
			{
				// The chain ends on the wrist object name, which is also what any value not listed
				// before it would get.
				string laserRendererStr = (v == HandVFXType.Index ? "VFX_Mothership_Laser_Index" :
										   v == HandVFXType.Middle ? "VFX_Mothership_Laser_Middle" :
										   v == HandVFXType.Pinky ? "VFX_Mothership_Laser_Pinky" :
										   v == HandVFXType.Ring ? "VFX_Mothership_Laser_Ring" :
										   v == HandVFXType.Thumb ? "VFX_Mothership_Laser_Thumb" :
										   "VFX_Mothership_Laser_Wrist");

				VFXLaserRenderer lr = (VFXLaserRenderer)Helper.FindComponent(Helper.FindTransform(handTransform, laserRendererStr), typeof(VFXLaserRenderer), true);

				laserRenderers[(int)hand].Add((int)v, lr);
				// Color is a struct, so this stores the start color as it was at Awake; later
				// changes to the renderer do not affect what GetLaserDefaultColor returns.
				defaultLaserColors[(int)hand].Add((int)v, lr.startColor);
				builtInLasers[(int)hand].Add((int)v, (Laser)Helper.FindComponent(lr.transform, typeof(Laser), true));
			}
		}

		weaponChargeVFXs = new Dictionary<int, VFXWeaponCharge>();

		// Each head charge effect is registered and then set to uncharged, so all four start
		// inactive.
		weaponChargeVFXs.Add((int)HeadWeaponCharge.EyeLeft, (VFXWeaponCharge)Helper.FindComponent(Helper.FindTransform(transform, "VFX_Mothership_WeaponCharge_EyeLeft"), typeof(VFXWeaponCharge), true));
		weaponChargeVFXs[(int)HeadWeaponCharge.EyeLeft].SetCharge(false);

		weaponChargeVFXs.Add((int)HeadWeaponCharge.EyeRight, (VFXWeaponCharge)Helper.FindComponent(Helper.FindTransform(transform, "VFX_Mothership_WeaponCharge_EyeRight"), typeof(VFXWeaponCharge), true));
		weaponChargeVFXs[(int)HeadWeaponCharge.EyeRight].SetCharge(false);

		weaponChargeVFXs.Add((int)HeadWeaponCharge.EyeTop, (VFXWeaponCharge)Helper.FindComponent(Helper.FindTransform(transform, "VFX_Mothership_WeaponCharge_EyeTop"), typeof(VFXWeaponCharge), true));
		weaponChargeVFXs[(int)HeadWeaponCharge.EyeTop].SetCharge(false);

		weaponChargeVFXs.Add((int)HeadWeaponCharge.Mouth, (VFXWeaponCharge)Helper.FindComponent(Helper.FindTransform(transform, "VFX_Mothership_WeaponCharge_Mouth"), typeof(VFXWeaponCharge), true));
		weaponChargeVFXs[(int)HeadWeaponCharge.Mouth].SetCharge(false);

		handProxyDamables = new Dictionary<int, MothershipHandDamageable>();
		MothershipHandDamageable[] handDamageables = GetComponentsInChildren<MothershipHandDamageable>();

		for (int i = 0; i < handDamageables.Length; ++i)
		{
			// Add throws if two children report the same handId.
			handProxyDamables.Add((int)handDamageables[i].handId, handDamageables[i]);
		}

		guardianRendererPartIndexes = new Dictionary<int, int>();
	}

	public override void Start()
	{
		base.Start();

		// The navmesh agent is turned off; movement does not go through it, matching CanFly
		// returning true.
		navMeshAgent.enabled = false;

		// Maps each part to the renderer's index for the named highlight part; every highlight
		// access in this class goes through these indexes.
		guardianRendererPartIndexes.Add((int)EGuardianRendererPart.Head, aiPawn.guardianRenderer.GetHighlightPartIndex("Head"));
		guardianRendererPartIndexes.Add((int)EGuardianRendererPart.Brain, aiPawn.guardianRenderer.GetHighlightPartIndex("Brain"));
		guardianRendererPartIndexes.Add((int)EGuardianRendererPart.HandFL, aiPawn.guardianRenderer.GetHighlightPartIndex("ArmLF"));
		guardianRendererPartIndexes.Add((int)EGuardianRendererPart.HandFR, aiPawn.guardianRenderer.GetHighlightPartIndex("ArmRF"));
		guardianRendererPartIndexes.Add((int)EGuardianRendererPart.HandBL, aiPawn.guardianRenderer.GetHighlightPartIndex("ArmLB"));
		guardianRendererPartIndexes.Add((int)EGuardianRendererPart.HandBR, aiPawn.guardianRenderer.GetHighlightPartIndex("ArmRB"));

		extendedLeftHandCollider.SetActive(false);
		extendedRightHandCollider.SetActive(false);

		lastDamageDate = -1.0f;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnGameReset()
	{
		// Reset puts everything back to its starting state: requests dropped, all normal and cast
		// colliders on, extended ones off, head not invincible, each hand's reset trigger fired,
		// hand targets re-enabled, timers cleared and drones reactivated. Base reset runs last.
		ClearRequests();
		leftHandCollider.SetActive(true);
		rightHandCollider.SetActive(true);
		backLeftHandCollider.SetActive(true);
		backRightHandCollider.SetActive(true);
		leftHandCastCollider.SetActive(true);
		rightHandCastCollider.SetActive(true);
		backLeftHandCastCollider.SetActive(true);
		backRightHandCastCollider.SetActive(true);
		extendedLeftHandCollider.SetActive(false);
		extendedRightHandCollider.SetActive(false);

		aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].invincible = false;
		readyToBeVulnerable = false;

		SetHandState(HandState.Default, HandId.BL);
		SetHandState(HandState.Default, HandId.BR);
		SetHandState(HandState.Default, HandId.FL);
		SetHandState(HandState.Default, HandId.FR);

		handProxyDamables[(int)HandId.BL].EnableMCTarget(true);
		handProxyDamables[(int)HandId.BR].EnableMCTarget(true);
		handProxyDamables[(int)HandId.FL].EnableMCTarget(true);
		handProxyDamables[(int)HandId.FR].EnableMCTarget(true);

		destroyedHandWaitTimer = -1.0f;
		lastDamageDate = -1.0f;

		for (int i = 0; i < drones.Length; i++)
			drones[i].gameObject.SetActive(true);

		maskHead = true;

		base.OnGameReset();
	}

	public override void Update()
	{
		base.Update();

		// Request patterns

		if (lastRequestsStartDate > 0.0f)
		{
			// Seconds since the batch was submitted. For example, requests with delays 0, 0.5 and
			// 1.0 sent at t = 10 dispatch the first two at t = 10.6 and the third once t reaches
			// 11, when the start date returns to -1.
			float delta = Time.time - lastRequestsStartDate;

			for (int i = 0; i < currentRequests.Count; i++)
			{
				MothershipDronePatternRequest request = currentRequests[i];

				if (request.patternDelay <= delta)
				{
					drones[request.droneIndex].RequestAttackPattern(request.patternName);

					currentRequests.RemoveAt(i);
					// Stepping back after RemoveAt keeps the next entry, which has shifted into
					// slot i, from being skipped.
					i--;

					if (currentRequests.Count == 0)
					{
						lastRequestsStartDate = -1.0f;
						break;
					}
				}
			}
		}

		// Destroyed hand

		if (destroyedHandWaitTimer >= 0.0f)
		{
			// Once the timer goes negative it stays there, which CanAttack and CanChangePhase read
			// as the lock being over.
			destroyedHandWaitTimer -= Time.deltaTime;
		}

		// MC surrender

		if (currentPhase != null)
		{
			// The current phase must be a MothershipPhase; when it offers surrender, the grab and
			// achievement event fire once the time since lastDamageDate reaches the phase's
			// no-damage interval.
			MothershipPhase mothershipPhase = (MothershipPhase)currentPhase;

			if (mothershipPhase.proposeMCToSurrender)
			{
				if (Time.time - lastDamageDate >= mothershipPhase.noDamageIntervalToSurrender)
				{
					GameEventManager.TriggerGrab(GrabSequenceId.MothershipSurrenderInvasion);
					GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.EndingChangeYourMind);
				}
			}
		}
	}

	public override void LateUpdate()
	{
		base.LateUpdate();

		// Level 1 arms rotation

		if (currentStance == 1)
		{
			// Stance 1 only: adds 72 degrees per second of yaw and applies it as a world rotation
			// to the arms bone in LateUpdate, after the animation update of the frame.
			currentArmsWorldYRotation += Time.deltaTime * armsRotationSpeed * 360.0f;

			if (currentArmsWorldYRotation > 360.0f)
				currentArmsWorldYRotation -= 360.0f;

			armsRotationBone.transform.rotation = Quaternion.Euler(new Vector3(0.0f, currentArmsWorldYRotation, 0.0f));
		}
	}

	protected override bool ShouldLookAtMC()
	{
		// A masked head always counts as looking at the MC, whatever the base rule says.
		return maskHead || base.ShouldLookAtMC();
	}

	public override void BossStanceChanged()
	{
		base.BossStanceChanged();

		if (currentStance == 1)
		{
			maskHead = true;
		}
		else if (currentStance == 2)
		{
			// Entering stance 2 clears the stance-1 spin left on the arms bone and stops targeting
			// of the back hands.
			armsRotationBone.transform.localRotation = Quaternion.identity;
			maskHead = true;

			handProxyDamables[(int)HandId.BL].EnableMCTarget(false);
			handProxyDamables[(int)HandId.BR].EnableMCTarget(false);
		}
		else if (currentStance == 3)
		{
			// Stance 3 has no drones: they are deactivated, the head is unmasked and the front
			// hands stop being MC targets.
			for (int i = 0; i < drones.Length; i++)
				drones[i].gameObject.SetActive(false);

			maskHead = false;

			handProxyDamables[(int)HandId.FL].EnableMCTarget(false);
			handProxyDamables[(int)HandId.FR].EnableMCTarget(false);
		}
	}

	public override void PhaseDidChange()
	{
		base.PhaseDidChange();
		// A new phase drops any drone requests still waiting from the previous one.
		ClearRequests();

		if (currentPhaseNumber == 0)
		{
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandBL, true);
			SetAnimParameter(UnitySingleton<HashManager>.Instance.PMaskHandBR, true);
		}
	}

	protected override void HandleChangePhaseStart()
	{
		base.HandleChangePhaseStart();

		// Every drone is reset at the start of each phase change.
		for (int i = 0; i < drones.Length; i++)
			drones[i].ResetDrone(true);
	}

	protected override void HandleOnInGameSequenceEnd(GameSequenceType sequenceType)
	{
		base.HandleOnInGameSequenceEnd(sequenceType);

		if (sequenceType == GameSequenceType.PhaseChange)
		{
			// Restarts the surrender no-damage interval from the end of the transition.
			lastDamageDate = Time.time;

			if (currentStance == 2)
			{
				// Stance 2 refills both hand pools with half the max shield each.
				leftHandHp = shieldHPMax / 2.0f;
				rightHandHp = shieldHPMax / 2.0f;

				// Only when the previous phase was also stance 2 are the front hands reset and the
				// back hands put in their dead state. With no previous phase the value is 0, which
				// never matches.
				if ((currentPhaseNumber > 0 ? bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance : 0) == currentStance)
				{
					SetHandState(HandState.Default, HandId.FL);
					SetHandState(HandState.Default, HandId.FR);
					SetHandState(HandState.Dead, HandId.BL);
					SetHandState(HandState.Dead, HandId.BR);
				}
			}
		}
	}

	public override void OnPlayerArenaRegen()
	{
		base.OnPlayerArenaRegen();

		// After an arena regen, the shield regenerates, pending requests are dropped, the head is
		// made hittable again and, in stance 2, both front hands are refilled and reset.
		StartShieldRegen(false, false, 1.0f);
		ClearRequests();

		aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].invincible = false;
		readyToBeVulnerable = false;

		if (currentStance == 2)
		{
			leftHandHp = shieldHPMax / 2.0f;
			rightHandHp = shieldHPMax / 2.0f;

			SetHandState(HandState.Default, HandId.FL);
			SetHandState(HandState.Default, HandId.FR);
		}
	}

	public override void ReceiveDamages(float damage, HitResolution hitResolution)
	{
		// Recorded on every call, even for hits that deal nothing, so any hit restarts the
		// surrender interval.
		lastDamageDate = Time.time;

		// Level 1

		if (currentStance == 1 && shieldHp > 0.0f)
		{
			// Stance 1 with shield left only plays parry or hit feedback on the struck part; base
			// ReceiveDamages handles the damage itself. With no shield left, nothing happens
			// beyond the timestamp.
			if (hitResolution.targetColliderGo == aiPawn.aiPawnCollider)
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].DoParry();
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Brain]].DoParry();
			}
			else if (IsLeftHandCollider(hitResolution.targetColliderGo))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandFL]].DoHit();
			}
			else if (IsRightHandCollider(hitResolution.targetColliderGo))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandFR]].DoHit();
			}
			else if (IsBackLeftHandCollider(hitResolution.targetColliderGo))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandBL]].DoHit();
			}
			else if (IsBackRightHandCollider(hitResolution.targetColliderGo))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandBR]].DoHit();
			}
			
			base.ReceiveDamages(damage, hitResolution);
		}

		// Level 2

		else if (currentStance == 2 && shieldHp > 0.0f)
		{
			// Stance 2 bypasses base ReceiveDamages. Only front-hand hits remove shield, and the
			// head and back hands just parry. Hits on a hand already at zero do nothing.
			float hpLossAmount = 0.0f;
			bool destroyedHand = false;

			if (IsLeftHandCollider(hitResolution.targetColliderGo))
			{
				if (leftHandHp > 0.0f)
				{
					// Clamping to the remaining pool keeps overkill out of the shield: with
					// leftHandHp 10 and damage 25, only 10 is removed, the hand reaches 0 and its
					// kill trigger fires.
					hpLossAmount = Mathf.Min(damage, leftHandHp);
					leftHandHp -= hpLossAmount;

					aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandFL]].DoHit();

					if (leftHandHp <= 0.0f)
					{
						SetHandState(HandState.Kill, HandId.FL);
						destroyedHand = true;
					}
				}
			}
			else if (IsRightHandCollider(hitResolution.targetColliderGo))
			{
				if (rightHandHp > 0.0f)
				{
					hpLossAmount = Mathf.Min(damage, rightHandHp);
					rightHandHp -= hpLossAmount;

					aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandFR]].DoHit();

					if (rightHandHp <= 0.0f)
					{
						SetHandState(HandState.Kill, HandId.FR);
						destroyedHand = true;
					}
				}
			}
			else if (hitResolution.targetColliderGo == aiPawn.aiPawnCollider)
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].DoParry();
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Brain]].DoParry();
			}
			else if (IsBackLeftHandCollider(hitResolution.targetColliderGo))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandBL]].DoParry();
			}
			else if (IsBackRightHandCollider(hitResolution.targetColliderGo))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.HandBR]].DoParry();
			}

			_shieldHp -= hpLossAmount;

			// A destroyed hand cancels the running pattern and drone requests and starts the lock
			// timer.
			if (destroyedHand)
			{
				InterruptCurrentPattern();
				destroyedHandWaitTimer = destroyedHandWaitDuration;
			}
		}

		// Level 3

		else if (currentStance == 3)
		{
			// Stance 3 shows hit or parry feedback according to CanBeHit, and passes every hit to
			// base ReceiveDamages.
			if (CanBeHit(hitResolution))
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].DoHit();
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Brain]].DoHit();
			}
			else
			{
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Head]].DoParry();
				aiPawn.guardianRenderer.highlightParts[guardianRendererPartIndexes[(int)EGuardianRendererPart.Brain]].DoParry();
			}

			base.ReceiveDamages(damage, hitResolution);
		}
	}

	private bool IsLeftHandCollider(GameObject go)
	{
		// Front-hand checks also match the cast and extended colliders; back hands have no
		// extended collider.
		return (go == leftHandCollider || go == leftHandCastCollider || go == extendedLeftHandCollider);
	}

	private bool IsRightHandCollider(GameObject go)
	{
		return (go == rightHandCollider || go == rightHandCastCollider || go == extendedRightHandCollider);
	}

	private bool IsBackLeftHandCollider(GameObject go)
	{
		return (go == backLeftHandCollider || go == backLeftHandCastCollider);
	}

	private bool IsBackRightHandCollider(GameObject go)
	{
		return (go == backRightHandCollider || go == backRightHandCastCollider);
	}

	public override bool CanRegen()
	{
		// This boss never regenerates through the base CanRegen path; shield regen is started
		// explicitly elsewhere in this class.
		return false;
	}

	public override void InterruptCurrentPattern()
	{
		base.InterruptCurrentPattern();
		// Interrupting also drops queued drone requests and, outside stance 3 where drones are
		// inactive, stops every drone's pattern.
		ClearRequests();

		if (currentStance != 3)
		{
			for (int i = 0; i < drones.Length; i++)
				drones[i].InterruptDronePattern();
		}
	}

	// Drones

	public void RequestDronesPattern(List<MothershipDronePatternRequest> requests)
	{
		// Stance 3 ignores requests because its drones are deactivated.
		if (currentStance == 3)
		{
			Debug.LogWarning("Warning: no more drones in stance 3, dont request patterns!");
			return;
		}

		if (currentRequests != null && currentRequests.Count > 0)
		{
			Debug.LogWarning("!! Requesting drones patterns but some already waiting.");
		}

		// A new batch replaces any pending one, which is lost with only a warning. The list is
		// copied, so the caller may change its own list, and all delays count from now.
		currentRequests = new List<MothershipDronePatternRequest>(requests);
		lastRequestsStartDate = Time.time;
	}

	private void ClearRequests()
	{
		// Clearing the start date first keeps Update from touching the now-null list.
		lastRequestsStartDate = -1.0f;
		currentRequests = null;
	}

	// Hand getters

	public bool IsLeftHandAlive()
	{
		// Stance 1 hands cannot be destroyed, stance 2 reads the pools, and any other stance
		// reports the hand as dead.
		if (currentStance == 1)
			return true;
		else if (currentStance == 2)
			return leftHandHp > 0.0f;
			
		return false;
	}

	public bool IsRightHandAlive()
	{
		if (currentStance == 1)
			return true;
		else if (currentStance == 2)
			return rightHandHp > 0.0f;

		return false;
	}

	private void SetHandState(HandState state, HandId hand)
	{
		// An unmatched state or hand leaves the trigger at 0.
		int trigger = 0;

		switch (state)
		{
			case HandState.Default: trigger = GetHandResetTrigger(hand); break;
			case HandState.Kill: trigger = GetHandKillTrigger(hand); break;
			case HandState.Dead: trigger = GetHandDeadTrigger(hand); break;
		}

		SetAnimTrigger(trigger);
	}

	private int GetHandResetTrigger(HandId hand)
	{
		switch (hand)
		{
			case HandId.BL: return UnitySingleton<HashManager>.Instance.TResetHandBL;
			case HandId.BR: return UnitySingleton<HashManager>.Instance.TResetHandBR;
			case HandId.FL: return UnitySingleton<HashManager>.Instance.TResetHandFL;
			case HandId.FR: return UnitySingleton<HashManager>.Instance.TResetHandFR;
		}

		return 0;
	}

	private int GetHandKillTrigger(HandId hand)
	{
		switch (hand)
		{
			case HandId.BL: return UnitySingleton<HashManager>.Instance.TKillHandBL;
			case HandId.BR: return UnitySingleton<HashManager>.Instance.TKillHandBR;
			case HandId.FL: return UnitySingleton<HashManager>.Instance.TKillHandFL;
			case HandId.FR: return UnitySingleton<HashManager>.Instance.TKillHandFR;
		}

		return 0;
	}

	private int GetHandDeadTrigger(HandId hand)
	{
		switch (hand)
		{
			case HandId.BL: return UnitySingleton<HashManager>.Instance.TDeadHandBL;
			case HandId.BR: return UnitySingleton<HashManager>.Instance.TDeadHandBR;
			case HandId.FL: return UnitySingleton<HashManager>.Instance.TDeadHandFL;
			case HandId.FR: return UnitySingleton<HashManager>.Instance.TDeadHandFR;
		}

		return 0;
	}
	
	/// <summary>
	/// Only the six front-left event types map to FL; every other type, including non-hand events,
	/// falls to FR.
	/// </summary>
	private HandId GetCorrespondingHandId(SpecialPawnEvent.ESpecialPawnEventType type)
	{
		if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftWrist || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftThumb ||
			type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftIndex || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftMiddle ||
			type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftRing || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftPinky)
			return HandId.FL;
		return HandId.FR;
	}

	private HandVFXType GetCorrespondingVFXType(SpecialPawnEvent.ESpecialPawnEventType type)
	{
		if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftWrist || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontRightWrist)
			return HandVFXType.Wrist;
		else if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftThumb || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontRightThumb)
			return HandVFXType.Thumb;
		else if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftIndex || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontRightIndex)
			return HandVFXType.Index;
		else if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftMiddle || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontRightMiddle)
			return HandVFXType.Middle;
		else if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftRing || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontRightRing)
			return HandVFXType.Ring;
		else if (type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontLeftPinky || type == SpecialPawnEvent.ESpecialPawnEventType.MothershipHandFrontRightPinky)
			return HandVFXType.Pinky;
		// Unmatched event types fall back to the index finger.
		return HandVFXType.Index;
	}

	public VFXLaserRenderer GetLaserRenderer(SpecialPawnEvent.ESpecialPawnEventType type)
	{
		// The public overloads turn an event type into a hand and finger pair, then read the
		// dictionaries filled in Awake.
		return GetLaserRenderer(GetCorrespondingHandId(type), GetCorrespondingVFXType(type));
	}

	private VFXLaserRenderer GetLaserRenderer(HandId handId, HandVFXType vfxType)
	{
		return laserRenderers[(int)handId][(int)vfxType];
	}

	public Laser GetBuiltinLaser(SpecialPawnEvent.ESpecialPawnEventType type)
	{
		return GetBuiltinLaser(GetCorrespondingHandId(type), GetCorrespondingVFXType(type));
	}

	private Laser GetBuiltinLaser(HandId handId, HandVFXType vfxType)
	{
		return builtInLasers[(int)handId][(int)vfxType];
	}

	public Color GetLaserDefaultColor(SpecialPawnEvent.ESpecialPawnEventType type)
	{
		return GetLaserDefaultColor(GetCorrespondingHandId(type), GetCorrespondingVFXType(type));
	}

	private Color GetLaserDefaultColor(HandId handId, HandVFXType vfxType)
	{
		return defaultLaserColors[(int)handId][(int)vfxType];
	}

	/// <summary>
	/// Returns null for any event type other than the four head charge events.
	/// </summary>
	public VFXWeaponCharge GetHeadChargeVFX(SpecialPawnEvent.ESpecialPawnEventType type)
	{
		switch (type)
		{
		case SpecialPawnEvent.ESpecialPawnEventType.MothershipHeadEyeLeft:
			return weaponChargeVFXs[(int)HeadWeaponCharge.EyeLeft];
		case SpecialPawnEvent.ESpecialPawnEventType.MothershipHeadEyeRight:
			return weaponChargeVFXs[(int)HeadWeaponCharge.EyeRight];
		case SpecialPawnEvent.ESpecialPawnEventType.MothershipHeadEyeTop:
			return weaponChargeVFXs[(int)HeadWeaponCharge.EyeTop];
		case SpecialPawnEvent.ESpecialPawnEventType.MothershipHeadEyeMouth:
			return weaponChargeVFXs[(int)HeadWeaponCharge.Mouth];
		}

		return null;
	}

	public bool HasDronesAttacking()
	{
		// In stance 3 the drones are off, so this is always false there.
		if (currentStance == 3)
			return false;

		// A queued batch counts as attacking even before its first delay has elapsed.
		if (currentRequests != null && currentRequests.Count > 0)
			return true;

		for (int i = 0; i < drones.Length; i++) {
			NPCMothershipDronePawnController drone = drones[i];
			if (drone.shouldPlayAttackPattern)
				return true;
		}

		return false;
	}

	// Redirect methods

	public override bool CanAttack()
	{
		// The destroyed-hand lock blocks new attacks on top of the base checks.
		return base.CanAttack() && destroyedHandWaitTimer < 0.0f;
	}

	public override bool CanChangePhase()
	{
		// The destroyed-hand lock also holds off phase changes.
		return base.CanChangePhase() && destroyedHandWaitTimer < 0.0f;
	}

	// Moves methods

	public void PlaySpecialPattern(EMothershipSpecialPattern patternId)
	{
		// The id parameter is set before the trigger, so the animator already has the pattern id
		// when the trigger fires.
		currentSpecialPattern = patternId;
		SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
		SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
	}

	protected override void CreateMoveEnumsDict()
	{
		// Keys are the enum names, which is how PlaySpecialPattern(string) finds its pattern.
		_movesEnums = new Dictionary<string, Enum>();
		System.Array enumValues = Enum.GetValues(typeof(EMothershipSpecialPattern));

		foreach (EMothershipSpecialPattern enumValue in enumValues)
			_movesEnums.Add(enumValue.ToString(), enumValue);
	}

	public override bool PlaySpecialPattern(string enumName)
	{
		EMothershipSpecialPattern pattern = EMothershipSpecialPattern.None;

		// Any exception during the lookup or cast is logged and leaves the pattern at None; an
		// unknown name, or the name "None", returns false without touching the animator.
		try
		{
			pattern = (EMothershipSpecialPattern)movesEnums[enumName];
		}
		catch
		{
			Debug.LogWarning("Error while parsing " + enumName);
		}

		if (pattern != EMothershipSpecialPattern.None)
		{
			CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
			PlaySpecialPattern(pattern);
			return true;
		}

		return false;
	}

	public override void StopSpecialPattern()
	{
		base.StopSpecialPattern();
		// Clears the tracked pattern so the next pattern check starts from None.
		currentSpecialPattern = EMothershipSpecialPattern.None;
	}

	// Config values

	public override bool WaitForPawnOnGroundToStartPhaseChange(int comingPhase)
	{
		// The phase change can start without waiting for this pawn to be on the ground.
		return false;
	}

	public override bool ShouldNavmeshAgentValuesBeResettedToDefaultAtReset()
	{
		// Navmesh agent values are left unchanged at reset; the agent is disabled in Start.
		return false;
	}

	public override bool HasCCM()
	{
		return false;
	}

	public override bool CanFly()
	{
		// Reports this pawn as flying, consistent with the disabled navmesh agent.
		return true;
	}
}
