/*
 * Drives the Avenger boss by mapping its stance number (1 to 3) to phase-change, game-over and
 * melee sequence ids. It also starts special moves by writing a pattern id and a trigger to the
 * animator, either from the enum or by looking a name up in a dictionary built from the enum. A
 * separate third-arm look controller is aimed alongside the head look. Its target is stored
 * relative to the body between the general and specific look-at updates, so it moves with the
 * boss.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NPCAvengerPawnController : AIPawnController {

	/// <summary>
	/// PlaySpecialPattern sends these integer values to the animator, so changing a number changes
	/// what the animator receives. None (0) means no pattern and is rejected by the string
	/// overload. The value 92 is not used.
	/// </summary>
	public enum EAvengerSpecialPattern {
		None = 0,
		Stance1BasicIdle = 1, Stance1GapCloserBasicForward = 2, PlaceholderAttack = 3, Stance1DefenseGuard = 4,
		Stance1ParrySimple = 5, Stance1DashQuickRight = 6,
		Stance1DashQuickLeft = 7, Stance1ComboA = 8, Stance1GapCloserDashForward = 9, Stance1TauntA = 10,
		Stance1BlastShot2IdleA = 11, Stance1GapCloserDashBackward = 12, Stance1ParryCounterAttackA = 13, Stance1DashQuickBackward = 14,
		Stance1DashShootLeft1 = 15, Stance1DashShootRight1 = 16, Stance1360Shot1 = 17, Stance1SwipeShot1 = 18,
		Stance1IdleCCM = 19, Stance1LeftOutOfCorner = 20, Stance1RightOutOfCorner = 21, Stance1ForwardOutOfCorner = 22,
		Stance1ShotgunComboA = 23, Stance1ShotgunComboB = 24, Stance1SwipeSlashA = 25, Stance1ShotGun360 = 26,
		Stance1ParryCounterAttackB = 27, Stance1DashAttackA = 28, Stance1LaserShot = 29, Stance1SwipeShot2 = 30,
		Stance1360LaserLeft = 31, Stance1360LaserRight = 32, Stance1LaserComboA = 33, Stance1LaserSwipe = 34,
		Stance1GrenadeShot = 35, Stance1SwipeShot3 = 36, Stance1360Grenade1 = 37, Stance1180Grenade = 38, Stance1360Grenade2 = 39,

		Stance2DashQuickBackward = 40, Stance2DashQuickLeft = 41, Stance2DashQuickRight = 42, Stance2ForwardOutOfCorner = 43,
		Stance2LeftOutOfCorner = 44, Stance2RightOutOfCorner = 45, Stance2ParrySimple = 46, Stance2GapCloserDashForward = 47,
		Stance2GapCloserDashBackward = 48, Stance2GapCloserBasicForward = 49, Stance2BasicIdle = 50, Stance2TauntB = 51,
		Stance2IdleCCM = 52, Stance2OverLoad1 = 53, Stance2ParryCounterAttackC = 54, Stance2DashShootLeft1 = 55,
		Stance2DashShootRight1 = 56, Stance2Guard1 = 57, Stance2Guard2 = 58, Stance2OverLoad2 = 59,
		Stance2AngularComboA = 60, Stance2DashAttackB = 61, Stance2AngularWaveA = 62, Stance2ChainCrush1 = 63,
		Stance2AngularComboC = 64, Stance2ChainCrush2idle1 = 65, Stance2ChainCrush1Start1 = 66, Stance2ChainCrush3End1 = 67,
		Stance2AngularComboB = 68, Stance2ChainCrushCCM = 69, Stance2ParryCounterAttackD = 70, Stance2SwipeComboC = 71,
		Stance2DashAttackC = 72, Stance2ShockWave1 = 73, Stance2ChainSwipe2 = 74, Stance2JumpCloser2 = 75,
		Stance2SwipeComboA = 76, Stance2SwipeSlashB = 77, Stance2ChainSwipeCCM = 78,

		Stance3TeleportCenter = 79, Stance3BasicIdle = 80, Stance3FuryArena1 = 81, Stance3FuryArena2 = 82,
		Stance3FuryArena3 = 83, Stance3FuryCCM2ComboA = 84, Stance1DashShootLeft2 = 85, Stance1DashShootRight2 = 86,
		Stance1DashShootRight3 = 87, Stance1DashShootLeft3 = 88, Stance2JumpCloser1 = 89, Stance2ParryReflect = 90,
		Stance3FuryArena4 = 91, Stance3FuryCCM2ComboE = 93, Stance3FuryCCM1Start = 94, Stance3FuryCCM3End = 95,
		Stance3FuryCCM2ComboB = 96, Stance3DashQuickBackward = 97,
		Stance1BlastShot1Start = 98, Stance1BlastShot3End = 99, Stance1BlastShot2IdleB = 100, Stance1DashGrab = 101,
		Stance1TauntUp = 102, Stance1TauntDeath = 103, Stance1TauntDown = 104, Stance2TauntDeath = 105, Stance2TauntDown = 106,
		Stance2TauntUp = 107, Stance1TauntWelcome = 108, Stance3TauntDeath = 109,
		Stance3FuryCCM2ComboC = 110,
		Stance3FuryCCM2ComboD = 111,
	}

	private EAvengerSpecialPattern currentSpecialPattern = EAvengerSpecialPattern.None;
	/// <summary>
	/// ExecuteLookAtUpdate saves the third-arm target as an offset from this transform.
	/// ExecuteSpecificLookAtUpdate adds that offset back to the current position.
	/// </summary>
	private Vector3 lastThirdArmRelativeTarget = Vector3.zero;
	/// <summary>
	/// Disabled in Awake. EnableHeadLookController turns it on only together with
	/// thirdArmLookController.
	/// </summary>
	private SyncWithBone thirdArmLookAtSync;

	public override PhaseChangeSequenceId phaseChangeSequenceId
	{
		get
		{
			// A negative phase index counts as stance 1. Phase 0 has no predecessor, so its
			// previous stance defaults to 1. For example, with phase stances [1, 2, 3, 2] and
			// current index 3, stanceFrom is 2 and the previous stance is 3, which gives
			// Avenger3To2.
			int stanceFrom = currentPhaseNumber < 0 ? 1 : bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance;
			int stanceFromPrevious = currentPhaseNumber <= 0 ? 1 : bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance;
			switch(stanceFrom)
			{
				case 1:
					return PhaseChangeSequenceId.Avenger1To1;
				case 2:
					return stanceFromPrevious == 1 ? PhaseChangeSequenceId.Avenger1To2 : PhaseChangeSequenceId.Avenger3To2;
				case 3:
					return PhaseChangeSequenceId.Avenger2To3;
				default:
					return PhaseChangeSequenceId.None;
			}
		}
	}
	
	public override GameOverSequenceId gameOverSequenceId
	{
		get
		{
			// Any stance outside 1 to 3 falls back to Generic, in the same way as meleeSequenceId
			// below.
			switch(_currentStance)
			{
				case 1:
					return GameOverSequenceId.AvengerStance1;
				case 2:
					return GameOverSequenceId.AvengerStance2;
				case 3:
					return GameOverSequenceId.AvengerStance3;
				default:
					return GameOverSequenceId.Generic;
			}
		}
	}
	
	public override MeleeSequenceId meleeSequenceId
	{
		get
		{
			switch(_currentStance)
			{
				case 1:
					return MeleeSequenceId.AvengerStance1;
				case 2:
					return MeleeSequenceId.AvengerStance2;
				case 3:
					return MeleeSequenceId.AvengerStance3;
				default:
					return MeleeSequenceId.Generic;
			}
		}
	}

    public VFXWeaponCharge leftChargeVFX { get; set; }
    public VFXWeaponCharge rightChargeVFX { get; set; }
    public VFXWeaponCharge chestChargeVFX { get; set; }
    public VFXWeaponCharge thirdArmChargeVFX { get; set; }
    public HeadLookController thirdArmLookController { get; set; }

    public override void Awake()
	{
		base.Awake();
		// These VFX children and the shotgun bone sync are found by name under this transform.
		leftChargeVFX = Helper.FindTransform(transform, "VFX_Avenger_WeaponCharge_LeftFront").GetComponent<VFXWeaponCharge>();
		rightChargeVFX = Helper.FindTransform(transform, "VFX_Avenger_WeaponCharge_RightFront").GetComponent<VFXWeaponCharge>();
		chestChargeVFX = Helper.FindTransform(transform, "VFX_Avenger_WeaponCharge_Chest").GetComponent<VFXWeaponCharge>();
		thirdArmChargeVFX = Helper.FindTransform(transform, "VFX_Avenger_WeaponCharge_LeftBack").GetComponent<VFXWeaponCharge>();
		thirdArmLookAtSync = Helper.FindTransform(transform, "bn_shotgun").GetComponent<SyncWithBone>();
		thirdArmLookAtSync.enabled = false;
    }
    
	public override void Start()
	{
		base.Start();
        // thirdArmLookController is assigned only here, so the look-at overrides below need Start
        // to have run.
        thirdArmLookController = Helper.FindTransform(transform, "ThirdArmLookController").GetComponent<HeadLookController>();
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void EnableHeadLookController(bool enable)
	{
        // The third arm looks only when head look is being enabled and the current pattern sets
        // the look-at-third-arm flag. The bone sync follows the same state.
        thirdArmLookController.enabled = enable && currentPlayedPattern != null && currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_THIRD_ARM);
		thirdArmLookAtSync.enabled = thirdArmLookController.enabled;
		// If no head-look update has happened within the last frame, the target is reset to 5
		// units along the negative right axis of the first segment's last transform.
		if(thirdArmLookController.enabled && Time.time - lastHeadLookControllerUpdate > Time.deltaTime)
        {
			if(thirdArmLookController.enabled)
            	thirdArmLookController.target = -thirdArmLookController.segments[0].lastTransform.right * 5.0f + thirdArmLookController.segments[0].lastTransform.position;
        }
        base.EnableHeadLookController(enable);
    }

	public override bool ExecuteLookAtUpdate(Vector3 lookTarget, float specificHeadSpeed = -1f, float specificBodySpeed = -1f)
	{
		// The offset is captured before the base update runs, so the specific update can re-anchor
		// it to where the body has moved.
		lastThirdArmRelativeTarget = thirdArmLookController.target - transform.position;
		return base.ExecuteLookAtUpdate(lookTarget, specificHeadSpeed, specificBodySpeed);
	}

	protected override void ExecuteSpecificLookAtUpdate(Vector3 lookTarget, float effectiveHeadRotationSpeed)
    {
        // The target is lowered by half a unit before the distance check.
        lookTarget.y -= 0.5f;
        //if look target is too close, look in front of him instead
        Vector3 lookTargetOnSamePlanAsTargetedAvenger = lookTarget;
        lookTargetOnSamePlanAsTargetedAvenger.y = transform.position.y;
        var distanceTargetToAvenger = (lookTargetOnSamePlanAsTargetedAvenger - transform.position).magnitude;
        // Targets closer than 4 units horizontally are pushed out along the horizontal direction
        // to exactly 4 units. For example, at distance 1 the offset is scaled by (4 - 1) / 1 = 3,
        // which puts the target 4 units away.
        if (distanceTargetToAvenger < 4.0f)
        {
            lookTarget += (lookTargetOnSamePlanAsTargetedAvenger - transform.position) * (4.0f - distanceTargetToAvenger) / distanceTargetToAvenger;
        }
        if (thirdArmLookController.enabled)
        {
            //need to update target to current target position.
            thirdArmLookController.target = transform.position + lastThirdArmRelativeTarget;
            //depending on effectiveHeadRotationSpeed, setting "target" value to head forward will limit the delta of head direction from forward direction to a certain degree
            //angle turned per second : effectiveHeadRotationSpeed
            Vector3 targetedTransformPosition = lookTarget;
            // This limits the turn rate of the third arm. For example, a 90-degree gap at 180
            // degrees per second gives timeToRotate 0.5 seconds. At a deltaTime of 0.02 the target
            // moves 4% of the way this frame. A speed of zero or less, or a zero angle, sets the
            // target directly.
            if (effectiveHeadRotationSpeed > 0.0f)
            {
                float angleBetweenHeadForwardAndTarget = Vector3.Angle(thirdArmLookController.target - transform.position, lookTarget - transform.position);
                float timeToRotate = angleBetweenHeadForwardAndTarget / effectiveHeadRotationSpeed;
                if (timeToRotate > 0)
                {
                    var amount = Mathf.Min(1, Time.deltaTime / timeToRotate);
                    targetedTransformPosition = transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(thirdArmLookController.target - transform.position, targetedTransformPosition - transform.position, amount);
                }
            }
            thirdArmLookController.target = targetedTransformPosition;
        }
    }

    public void PlaySpecialPattern(EAvengerSpecialPattern patternId)
	{
		currentSpecialPattern = patternId;
		// The id parameter is written before the trigger fires, so the animator sees the new id
		// when the trigger is handled.
		SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
		SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
	}

	protected override void CreateMoveEnumsDict()
	{
		// Keys are the enum member names and each maps to its enum value.
		// PlaySpecialPattern(string) resolves names through movesEnums.
		_movesEnums = new Dictionary<string, Enum>();
		foreach(EAvengerSpecialPattern value in Enum.GetValues(typeof(EAvengerSpecialPattern)))
		{
			_movesEnums.Add(value.ToString(), value);
		}
	}

	/// <summary>
	/// Returns true only for a known name other than None. An unknown name makes the lookup fail,
	/// which is caught and logged, so moveEnum stays None and the method returns false.
	/// </summary>
	public override bool PlaySpecialPattern(string enumName)
	{
		EAvengerSpecialPattern moveEnum = EAvengerSpecialPattern.None;
		try
		{
			moveEnum = (EAvengerSpecialPattern)movesEnums[enumName];
		}
		catch
		{
			Debug.LogWarning("Error while parsing " + enumName);
		}
		if(moveEnum != EAvengerSpecialPattern.None)
		{
			// The current pattern is checked against the new name before currentSpecialPattern is
			// overwritten.
			CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
			PlaySpecialPattern(moveEnum);
			return true;
		}
		return false;
	}

	public override void StopSpecialPattern()
	{
		base.StopSpecialPattern();
		// Cleared after the base stop, so the next PlaySpecialPattern starts from None.
		currentSpecialPattern = EAvengerSpecialPattern.None;
	}
}
