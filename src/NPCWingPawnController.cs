/*
 * Controls a boss pawn whose behaviour branches on its current stance, 1, 2 or 3. The stance picks
 * the phase-change, game-over and melee sequence ids and decides whether the pawn can fly, has a
 * CCM and how it aims. In stance 3 the pawn aims through an animator angle parameter; in the other
 * stances it aims through two arm look controllers. Off-mesh links are crossed by moving the
 * transform along the link in step with the jump animation. Damage briefly dims a wing glow
 * through the energy renderer. The shield's pole count drives a pillar phase: while poles remain,
 * the current pattern ends at its next loop; once none remain, the boss turns weak until a hit, a
 * reset or an arena regen ends it. Start must run first, since it finds every renderer, controller
 * and sound receiver the other methods use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCWingPawnController : AIPawnController
{
    /// <summary>
    /// Values go to the animator as ints through PSpecialPatternId, and the numbering has gaps. A
    /// new member must carry the exact id the animator expects, and 0 means no pattern.
    /// </summary>
    public enum EWingSpecialPattern
    {
        None = 0,
        Stance1IdleBasic = 7,
        Stance1GapForward = 8,
        Stance1DashForward = 10,
        Stance1DashLeft = 11,
        Stance1DashRight = 12,
        Stance1DashQuickForward = 14,
        Stance1DashQuickLeft = 15,
        Stance1DashQuickRight = 16,
        Stance2BasicIdle = 22,
        Stance1SpecialC2 = 24,
        Stance1AlternateShotsFront = 28,
        Stance1ArmSpread360 = 31,
        Stance1DbleSwipeBackForth180 = 33,
        Stance1Shoot1 = 36,
        Stance1Shoot2 = 37,
        Stance1ShootLeft = 41,
        Stance3ArmSpread360 = 43,
        Stance3LaserRingLR = 45,
        Stance3LaserRingRL = 46,
        Stance3Rainfall = 47,
        Stance2DashContact = 48,
        Stance2DashQuickForward = 51,
        Stance2DashQuickLeft = 52,
        Stance2DashQuickRight = 53,
        Stance1ParrySimple = 54,
        Stance2ParrySimple = 55,
        Stance2DashQuickBackward = 57,
        Stance2DashBackward = 58,
        Stance1GapBackward = 65,
        Stance2GapForward = 66,
        Stance2GapBackward = 67,
        Stance2CrossbowComboA = 69,
        Stance2CrossbowComboB = 70,
        Stance2SwipeSlashComboA = 72,
        Stance1WingShield = 73,
        Stance1WingSlap = 74,
        Stance1SpecialB2 = 75,
        Stance1SpecialB3 = 76,
        Stance1ParryCounterAtk = 77,
        Stance2ParryCounterAtk = 78,
        Stance1SpecialA2 = 79,
        Stance3BasicIdle = 82,
        Stance2OutOfCornerRight = 92,
        Stance2DefensedodgeLeft = 95,
        Stance1Guard = 96,
        Stance2Guard = 97,
        Stance1QuickDashChargedDbleFront = 99,
        Stance1FillArena = 105,
        Stance1DefenseSWall = 106,
        Stance1ShootRight = 108,
        Stance1BoomerangUnwise = 109,
        Stance1SpecialA1 = 111,
        Stance1SpecialB1 = 112,
        Stance3Pylon1 = 113,
        Stance3Pylon2 = 114,
        Stance3Pylon3 = 115,
        Stance3Pylon4 = 116,
        Stance2ShootLeft = 117,
        Stance2ShootRight = 118,
        Stance2ShootForth = 119,
        StraightShoots3 = 121,
        Stance2AlternateShotFront = 122,
        Stance2DashRight = 126,
        Stance2DashLeft = 127,
        Stance2WingSlap = 128,
        Stance2DefenseSWall = 129,
        Stance2ShootBothSides = 132,
        Stance2LaserRingLR = 133,
        Stance2LaserRingRL = 134,
        Stance2BigShockWave = 136,
        Stance2GapDash = 139,
        Stance2AlternateShotFrenzy = 140,
        Stance2Rainfall = 141,
        Stance2OutOfCornerLeft = 142,
        Stance1TauntUp = 143,
        Stance2TauntUp = 144,
        Stance1DiveParry = 145,
        Stance2GardEnd = 146,
        StraightShoots2 = 147,
        Stance2CCMRainfall = 148,
        Stance3BigshockWave = 149,
        Stance3ShootLeft = 151,
        Stance3ShootRight = 152,
        Stance3AlternateShotsFront = 153,
        Stance3Taunt = 154,
        Stance3ShootForth = 155,
        Stance3ShootSides = 156,
        Stance2AimShots = 157,
        Stance2CCLaserRingLR = 158,
        Stance2CCMLaserRingRL = 159,
        Stance1WaveDashLeft = 160,
        Stance1WaveDashRight = 161,
        Stance1MoveDashLeft = 162,
        Stance1MoveDashRight = 163,
        Stance1DashQuickBack = 164,
        Stance1LaserRight = 165,
        Stance1LaserLeft = 166,
        Stance1DiveLaser = 167,
        Stance1DiveNoParr = 168,
        Stance2WaveDashRight = 169,
        Stance2WaveDashLeft = 170,
        Stance2CCMIdle = 171,
        Stance1TauntGround = 172,
        Stance1TauntDeath = 173,
        Stance2TauntDeath = 174,
        Stance2TauntGround = 175,
        Stance3DeathTaunt = 176,
        Stance1TauntWelcome = 177,
        ForwardOOC = 178
    }

    /// <summary>
    /// GetLivePolesAmount returns -1 while this is null.
    /// </summary>
    public WingShield shield { get; set; }

    public VFXLaserRenderer laserRenderer { get; set; }

    /// <summary>
    /// This is read once in Start from the laser renderer's startColor; later changes to the
    /// renderer do not update it.
    /// </summary>
    public Color defaultLaserColor { get; set; }

    public Laser builtInLaser { get; set; }

    public VFXWeaponCharge leftCrossbowChargeVFX { get; set; }

    public VFXWeaponCharge rightCrossbowChargeVFX { get; set; }

    public HeadLookController leftArmLookController { get; set; }

    public HeadLookController rightArmLookController { get; set; }

    /// <summary>
    /// Picks the transition from the current phase's stance and, for stances 2 and 3, the previous
    /// phase's stance. Below index 0 both default to 1, and at index 0 the previous stance defaults
    /// to 1. Example: with phase stances 1, 3, 2, index 2 gives stance 2 with previous 3, so
    /// Wing3To2; index 1 gives stance 3 with previous 1, so Wing1To3.
    /// </summary>
    public override PhaseChangeSequenceId phaseChangeSequenceId
    {
        get
        {
            int stance = (currentPhaseNumber >= 0) ? bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance : 1;
            int previousStance = (currentPhaseNumber > 0) ? bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance : 1;
            switch (stance)
            {
                case 1:
                    return PhaseChangeSequenceId.Wing1To1;
                case 2:
                    return (previousStance != 1) ? PhaseChangeSequenceId.Wing3To2 : PhaseChangeSequenceId.Wing1To2;
                case 3:
                    return (previousStance != 2) ? PhaseChangeSequenceId.Wing1To3 : PhaseChangeSequenceId.Wing2To3;
                default:
                    return PhaseChangeSequenceId.None;
            }
        }
    }

    /// <summary>
    /// Stance 1 logs an error and still returns the stance 2 sequence. Stance 3 and any other value
    /// fall through to Generic.
    /// </summary>
    public override GameOverSequenceId gameOverSequenceId
    {
        get
        {
            switch (_currentStance)
            {
                case 1:
                    Debug.LogError("GameOver stance 1 for Wing? should not get here as there's no CCM in stance1");
                    return GameOverSequenceId.WingStance2;
                case 2:
                    return GameOverSequenceId.WingStance2;
                default:
                    return GameOverSequenceId.Generic;
            }
        }
    }

    public override MeleeSequenceId meleeSequenceId
    {
        get
        {
            switch (_currentStance)
            {
                case 1:
                    return MeleeSequenceId.WingStance1;
                case 2:
                    return MeleeSequenceId.WingStance2;
                case 3:
                    return MeleeSequenceId.WingStance3;
                default:
                    return MeleeSequenceId.Generic;
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Every lookup here dereferences its result directly, so the named child transforms and
    /// components must exist in the pawn's hierarchy. Methods that use these fields rely on Start
    /// having run.
    /// </summary>
    public override void Start()
    {
        base.Start();
        energyRenderer = GetComponentInChildren<GuardianEnergyRenderer>();
        // The glow starts fully visible at phase 1, the same value UpdateWingVfx uses for stance 1
        // with no hit active.
        energyRenderer.SetAlpha(1f);
        energyRenderer.SetPhase(1f);
        energyRendererBone = energyRenderer.GetComponent<GuardianEnergyRendererBone>();
        laserRenderer = Helper.FindComponent(this, typeof(VFXLaserRenderer), true) as VFXLaserRenderer;
        laserRenderer.SetLaser(false);
        laserRenderer.SetCharge(false);
        defaultLaserColor = laserRenderer.startColor;
        builtInLaser = (Laser)Helper.FindComponent(laserRenderer.transform, typeof(Laser), true);
        leftArmLookController = Helper.FindTransform(base.transform, "LeftHandLookController").GetComponent<HeadLookController>();
        rightArmLookController = Helper.FindTransform(base.transform, "RightHandLookController").GetComponent<HeadLookController>();
        leftCrossbowChargeVFX = Helper.FindTransform(base.transform, "VFX_Wing_WeaponCharge_CrossbowLeft").GetComponent<VFXWeaponCharge>();
        rightCrossbowChargeVFX = Helper.FindTransform(base.transform, "VFX_Wing_WeaponCharge_CrossbowRight").GetComponent<VFXWeaponCharge>();
        // Builds one sound receiver per laser renderer in the hierarchy, each taken from that
        // renderer's child named SFXDummy_StartLaser. EnableLasersSound toggles all of them
        // together.
        VFXLaserRenderer[] laserRenderers = GetComponentsInChildren<VFXLaserRenderer>();
        laserAkEventReceivers = new AkEventReceiver[laserRenderers.Length];
        for (int i = 0; i < laserRenderers.Length; i++)
        {
            laserAkEventReceivers[i] = Helper.FindTransform(laserRenderers[i].transform, "SFXDummy_StartLaser").GetComponent<AkEventReceiver>();
        }
        // Both arm aim flags start false, so stance 3 arm aiming stays off until
        // EnableHeadLookController turns it on for a pattern.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimLeftArm, false);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimRightArm, false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnGameReset()
    {
        base.OnGameReset();
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimLeftArm, false);
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimRightArm, false);
        energyRenderer.SetAlpha(1f);
        // A timer of -1 means no hit glow is active, so UpdateWingVfx reapplies the resting glow
        // for the current stance.
        hitWingsFxTimer = -1f;
        hitWingsFxMultiplier = 1f;
        UpdateWingVfx();
        // Restores laser sounds that OnNewPolesAmount mutes when three poles remain.
        EnableLasersSound(true);
        hasStartedOffmeshLinkJump = false;
        previousOffmeshLinkJumpNormalizedTime = 0f;
        // Clears any pending pillar interrupt so the reset does not end the next pattern that
        // plays.
        interruptPillarPatternAtLoopEnd = false;
        lastPillarPatternAnimProgress = -1f;
        // Leaves the weak state and stops its VFX, so defence, root motion and all hit types work
        // again.
        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, base.gameObject);
        }
    }

    public override void Update()
    {
        base.Update();
        // The timer counts down only while it is non-negative. When it first drops below zero,
        // UpdateWingVfx runs once to restore the resting glow, and the timer then stays negative
        // until the next hit.
        if (hitWingsFxTimer >= 0f)
        {
            hitWingsFxTimer -= Time.deltaTime;
            if (hitWingsFxTimer < 0f)
            {
                UpdateWingVfx();
            }
        }
        // Watches for the bone giving up control of the glow. At that moment UpdateWingVfx
        // reapplies the stance's code-driven value.
        if (IsWingFxControllerByBone() != hitWingsFxBoneControlled)
        {
            hitWingsFxBoneControlled = IsWingFxControllerByBone();
            if (!hitWingsFxBoneControlled)
            {
                UpdateWingVfx();
            }
        }
        // Ends the pillar pattern when its animation loop wraps. The fractional part of
        // normalizedTime is compared with the previous frame's, and a drop means the loop
        // restarted. Example: 2.95 gives 0.95; the next frame at 3.02 gives 0.02, which is below
        // 0.95, so the pattern is interrupted.
        if (interruptPillarPatternAtLoopEnd)
        {
            AnimatorStateInfo currentAnimatorStateInfo = base.animator.GetCurrentAnimatorStateInfo(0);
            float loopProgress = currentAnimatorStateInfo.normalizedTime;
            loopProgress -= (int)loopProgress;
            if (loopProgress < lastPillarPatternAnimProgress)
            {
                interruptPillarPatternAtLoopEnd = false;
                lastPillarPatternAnimProgress = -1f;
                InterruptCurrentPattern();
            }
            else
            {
                lastPillarPatternAnimProgress = loopProgress;
            }
        }
    }

    /// <summary>
    /// Crosses an off-mesh link by hand. On the first frame on the link it fires the gap-jump
    /// trigger, faces the link end and pins the pawn at its start. Once the animator reports a
    /// jumping state, it moves the pawn along the link from the jump's progress. When the jump ends
    /// it places the pawn on the end point and completes the link.
    /// </summary>
    public override void UpdateOffmeshLink()
    {
        if (navMeshAgent.isOnOffMeshLink)
        {
            if (!traversingOffMeshLink)
            {
                traversingOffMeshLink = true;
                CheckWalkableNavMeshLayers();
                // The start position comes from lastFramePosition and stays fixed for the whole
                // jump as the Lerp origin.
                offmeshLinkStartPosition = lastFramePosition;
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGapJump);
                hasStartedOffmeshLinkJump = false;
                previousOffmeshLinkJumpNormalizedTime = 0f;
                OrientTowards(navMeshAgent.currentOffMeshLinkData.endPos - offmeshLinkStartPosition);
            }
            if (!hasStartedOffmeshLinkJump && pawnStateController.currentState.IsJumping())
            {
                hasStartedOffmeshLinkJump = true;
            }
            if (hasStartedOffmeshLinkJump)
            {
                Animator animator = pawn.animator;
                // During a transition the incoming state's time is read, so progress follows the
                // state being entered.
                AnimatorStateInfo animatorStateInfo = (!animator.IsInTransition(0)) ? animator.GetCurrentAnimatorStateInfo(0) : animator.GetNextAnimatorStateInfo(0);
                float normalizedTime = animatorStateInfo.normalizedTime;
                // The pawn moves only while the state is still jumping and normalizedTime keeps
                // increasing. Once either fails, for example when a new state resets the time, the
                // else branch snaps to the end and finishes the link.
                if (pawnStateController.currentState.IsJumping() && previousOffmeshLinkJumpNormalizedTime < normalizedTime)
                {
                    // Maps animation time to link progress: 0 up to 0.2, linear between 0.2 and
                    // 0.6, and 1 after that. Example: 0.4 gives (0.4 - 0.2) / 0.4 = 0.5, halfway
                    // along the link.
                    float linkProgress = (normalizedTime <= 0.6f) ? ((normalizedTime >= 0.2f) ? ((normalizedTime - 0.2f) / 0.4f) : 0f) : 1f;
                    Vector3 position = Vector3.Lerp(offmeshLinkStartPosition, navMeshAgent.currentOffMeshLinkData.endPos, linkProgress);
                    base.transform.position = position;
                    previousOffmeshLinkJumpNormalizedTime = normalizedTime;
                }
                else
                {
                    Vector3 endPos = navMeshAgent.currentOffMeshLinkData.endPos;
                    base.transform.position = endPos;
                    traversingOffMeshLink = false;
                    CheckWalkableNavMeshLayers();
                    // After completing the link, the agent is warped onto the end point and
                    // resumed, so its path continues from where the transform was placed.
                    navMeshAgent.CompleteOffMeshLink();
                    navMeshAgent.Warp(endPos);
                    navMeshAgent.Resume();
                }
            }
            else
            {
                // Until the jump state starts, the pawn is held at the link start.
                base.transform.position = offmeshLinkStartPosition;
            }
        }
        else if (traversingOffMeshLink)
        {
            // If the agent left the link without the jump finishing here, the flag is cleared so
            // CanFly, IsInvincible and CanDefend stop treating the pawn as jumping.
            traversingOffMeshLink = false;
            CheckWalkableNavMeshLayers();
        }
    }

    public override bool LookOnlyOnGroundLayersForGapCloser()
    {
        // In stance 1 this always returns false; other stances defer to the base.
        return (currentStance == 1) ? false : base.LookOnlyOnGroundLayersForGapCloser();
    }

    public override bool IsJumpingOnOffMeshLink()
    {
        return traversingOffMeshLink;
    }

    /// <summary>
    /// In stance 3 the arms aim through animator flags taken from the pattern's left and right arm
    /// settings, and the aim angle is reset to 0. Other stances enable the two look controllers
    /// from the same settings. When at least one controller is enabled and more than a frame has
    /// passed since lastHeadLookControllerUpdate, each enabled target is placed 5 units along its
    /// arm's negative up axis, so aiming starts from where the arm already points.
    /// </summary>
    public override void EnableHeadLookController(bool enable)
    {
        if (currentStance == 3)
        {
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimLeftArm, enable && currentPlayedPattern != null && currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_LEFT_ARM));
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PAimRightArm, enable && currentPlayedPattern != null && currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_RIGHT_ARM));
            SetAnimParameter(UnitySingleton<HashManager>.Instance.AimAngleDegrees, 0f);
            currentStance3AimAngle = 0f;
            return;
        }
        leftArmLookController.enabled = (enable && currentPlayedPattern != null && currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_LEFT_ARM));
        rightArmLookController.enabled = (enable && currentPlayedPattern != null && currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_RIGHT_ARM));
        if ((leftArmLookController.enabled || rightArmLookController.enabled) && Time.time - lastHeadLookControllerUpdate > Time.deltaTime)
        {
            if (leftArmLookController.enabled)
            {
                leftArmLookController.target = -leftArmLookController.segments[0].lastTransform.up * 5f + leftArmLookController.segments[0].lastTransform.position;
            }
            if (rightArmLookController.enabled)
            {
                rightArmLookController.target = -rightArmLookController.segments[0].lastTransform.up * 5f + rightArmLookController.segments[0].lastTransform.position;
            }
        }
        base.EnableHeadLookController(enable);
    }

    public override bool ExecuteLookAtUpdate(Vector3 lookTarget, float specificHeadSpeed = -1f, float specificBodySpeed = -1f)
    {
        // In stance 3 the body is not turned here. Instead the aim angle moves toward the flat
        // angle to the target at the body rotation speed. Example: a target at 90 degrees, a
        // current angle of 0, speed 180 and deltaTime 0.1 need 0.5 s, which is more than 0.1, so
        // the angle steps to 18. Once the remaining turn fits in one frame, the angle snaps to the
        // target.
        if (currentStance == 3)
        {
            Vector3 flatLookTarget = lookTarget;
            flatLookTarget.y = base.transform.position.y;
            float orientedAngleDegrees = Helper.GetOrientedAngleDegrees(base.transform.forward, flatLookTarget - base.transform.position);
            float remainingAngle = orientedAngleDegrees - currentStance3AimAngle;
            float rotationSpeed = (specificBodySpeed <= 0f) ? pawnStateController.currentState.GetFaceMCMaxRotationSpeed() : specificBodySpeed;
            if (Mathf.Abs(remainingAngle) / rotationSpeed > Time.deltaTime)
            {
                currentStance3AimAngle += Mathf.Sign(remainingAngle) * rotationSpeed * Time.deltaTime;
            }
            else
            {
                currentStance3AimAngle = orientedAngleDegrees;
            }
            SetAnimParameter(UnitySingleton<HashManager>.Instance.AimAngleDegrees, currentStance3AimAngle);
            return true;
        }
        // Arm targets are saved as offsets from the pawn before the base update runs.
        // ExecuteSpecificLookAtUpdate rebuilds the targets from these offsets at the pawn's
        // position at that time.
        lastLeftArmRelativeTarget = leftArmLookController.target - base.transform.position;
        lastRightArmRelativeTarget = rightArmLookController.target - base.transform.position;
        return base.ExecuteLookAtUpdate(lookTarget, specificHeadSpeed, specificBodySpeed);
    }

    /// <summary>
    /// Each enabled arm target turns toward the look target at the head rotation speed. The angle
    /// left divided by the speed gives the seconds needed, and the target slerps deltaTime divided
    /// by that time of the way, capped at 1. Example: 60 degrees at 120 per second needs 0.5 s, so
    /// a deltaTime of 0.05 moves the target 0.1 of the way. A speed of 0 or less, or a zero angle,
    /// jumps straight to the look target.
    /// </summary>
    protected override void ExecuteSpecificLookAtUpdate(Vector3 lookTarget, float effectiveHeadRotationSpeed)
    {
        if (leftArmLookController.enabled)
        {
            leftArmLookController.target = base.transform.position + lastLeftArmRelativeTarget;
            Vector3 leftTarget = lookTarget;
            if (effectiveHeadRotationSpeed > 0f)
            {
                float angle = Vector3.Angle(leftArmLookController.target - base.transform.position, lookTarget - base.transform.position);
                float secondsToTarget = angle / effectiveHeadRotationSpeed;
                if (secondsToTarget > 0f)
                {
                    float t = Mathf.Min(1f, Time.deltaTime / secondsToTarget);
                    leftTarget = base.transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(leftArmLookController.target - base.transform.position, lookTarget - base.transform.position, t);
                }
            }
            leftArmLookController.target = leftTarget;
        }
        if (rightArmLookController.enabled)
        {
            rightArmLookController.target = base.transform.position + lastRightArmRelativeTarget;
            Vector3 rightTarget = lookTarget;
            if (effectiveHeadRotationSpeed > 0f)
            {
                float angle = Vector3.Angle(rightArmLookController.target - base.transform.position, lookTarget - base.transform.position);
                float secondsToTarget = angle / effectiveHeadRotationSpeed;
                if (secondsToTarget > 0f)
                {
                    float t = Mathf.Min(1f, Time.deltaTime / secondsToTarget);
                    rightTarget = base.transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(rightArmLookController.target - base.transform.position, lookTarget - base.transform.position, t);
                }
            }
            rightArmLookController.target = rightTarget;
        }
    }
    protected override void HandleChangePhaseStart()
    {
        base.HandleChangePhaseStart();
        // Stance 3 has no code-driven wing glow, and UpdateWingVfx skips it as well.
        if (currentStance != 3)
        {
            UpdateWingVfx();
        }
    }

    public override bool HasCCM()
    {
        // True for any stance other than 1 and 3.
        return currentStance != 1 && currentStance != 3;
    }

    public override bool CanFly()
    {
        // Stance 1 can always fly; other stances can fly only while crossing an off-mesh link.
        return currentStance == 1 || traversingOffMeshLink;
    }

    public override bool IsInvincible()
    {
        return base.IsInvincible() || traversingOffMeshLink;
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return !traversingOffMeshLink && !isSpecialWeak && base.CanDefend(attackType);
    }

    public override void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        base.ReceiveDamages(damage, hitResolution);
        // Heavier damage gives a longer, deeper glow dip. Light damage gives 0.3 s at ×1, medium
        // gives 0.5 s at ×1.5, and any other positive damage gives 1.5 s at ×2. Damage that is
        // neither light nor medium and not positive leaves the timer as it was.
        EDamage damageEnum = Helper.GetDamageEnum(damage);
        if (damageEnum == EDamage.Light)
        {
            hitWingsFxTimer = 0.3f;
            hitWingsFxMultiplier = 1f;
        }
        else if (damageEnum == EDamage.Medium)
        {
            hitWingsFxTimer = 0.5f;
            hitWingsFxMultiplier = 1.5f;
        }
        else if (damage > 0f)
        {
            hitWingsFxTimer = 1.5f;
            hitWingsFxMultiplier = 2f;
        }
        UpdateWingVfx();
        // A hit that lands while weak ends the weak state and its VFX, starts this stance's melee
        // sequence and reports the boss's last hit.
        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, base.gameObject);
            GameEventManager.TriggerMeleeSequence(meleeSequenceId);
            GameEventManager.BossLastHit();
        }
    }

    private void UpdateWingVfx()
    {
        // The phase is set only outside stance 3 and while the bone is not driving the glow. A hit
        // lowers it by 0.3 in stance 1 or 0.2 in stance 2, times the multiplier; for example, a
        // medium hit in stance 1 gives 1 - 0.3 × 1.5 = 0.55. Any other stance stays at 1. The
        // second argument is 0.2 while a hit is active and 0.4 otherwise.
        if (currentStance != 3 && !IsWingFxControllerByBone())
        {
            float glowPhase = 1f;
            switch (currentStance)
            {
                case 1:
                    glowPhase = ((!(hitWingsFxTimer > 0f)) ? 1f : (1f - 0.3f * hitWingsFxMultiplier));
                    break;
                case 2:
                    glowPhase = ((!(hitWingsFxTimer > 0f)) ? 0.5f : (0.5f - 0.2f * hitWingsFxMultiplier));
                    break;
            }
            energyRenderer.SetPhase(glowPhase, (!(hitWingsFxTimer > 0f)) ? 0.4f : 0.2f);
        }
    }

    private bool IsWingFxControllerByBone()
    {
        // Any non-negative controller value counts as bone-controlled, and Update and
        // UpdateWingVfx both branch on this test.
        return energyRendererBone.GetControllerValue() >= 0f;
    }

    private void EnableLasersSound(bool enable)
    {
        for (int i = 0; i < laserAkEventReceivers.Length; i++)
        {
            laserAkEventReceivers[i].enabled = enable;
        }
    }

    public void PlaySpecialPattern(EWingSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new Dictionary<string, System.Enum>();
        foreach (EWingSpecialPattern value in Enum.GetValues(typeof(EWingSpecialPattern)))
        {
            _movesEnums.Add(value.ToString(), value);
        }
    }

    public override bool PlaySpecialPattern(string enumName)
    {
        EWingSpecialPattern pattern = EWingSpecialPattern.None;
        try
        {
            pattern = (EWingSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }
        if (pattern != 0)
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
        currentSpecialPattern = EWingSpecialPattern.None;
    }

    public int GetLivePolesAmount()
    {
        // -1 means there is no shield, which keeps it distinct from a shield with zero poles.
        if (shield == null)
        {
            return -1;
        }
        return shield.poleCount;
    }

    public void OnNewPolesAmount()
    {
        // With poles left, this arms an interrupt at the end of the current animation loop. The
        // current loop fraction is stored so Update fires only on the next wrap, and laser sounds
        // are muted at exactly three poles. With zero poles, or -1 when there is no shield, sound
        // returns, the pattern stops at once and the boss turns weak.
        int livePolesAmount = GetLivePolesAmount();
        if (livePolesAmount > 0)
        {
            interruptPillarPatternAtLoopEnd = true;
            lastPillarPatternAnimProgress = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            lastPillarPatternAnimProgress -= (int)lastPillarPatternAnimProgress;
            if (livePolesAmount == 3)
            {
                EnableLasersSound(false);
            }
        }
        else
        {
            EnableLasersSound(true);
            InterruptCurrentPattern();
            isSpecialWeak = true;
            GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Weak, base.gameObject);
        }
    }

    public override void OnPlayerArenaRegen()
    {
        // Cancels the weak state in stance 3 after a player arena regen, unless the difficulty
        // value is 0.
        if (currentStance == 3 && isSpecialWeak && (int)UnitySingleton<GameManager>.Instance.CurrentDifficulty != 0)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, base.gameObject);
        }
    }

    public override void ExecuteRootMotionMove(Vector3 translateVector)
    {
        if (isSpecialWeak)
        {
            // While weak, root motion translation is zeroed, so the boss stays in place.
            translateVector = Vector3.zero;
        }
        base.ExecuteRootMotionMove(translateVector);
    }

    public override bool CanBeHit(HitResolution hitResolution)
    {
        // While weak, only hits of type 0 can land. ProcessDamageResolution reports other types as
        // parried and deals no damage.
        if (isSpecialWeak && hitResolution.hitProperties.type != 0)
        {
            return false;
        }
        return base.CanBeHit(hitResolution);
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        if (isSpecialWeak && hitResolution.hitProperties.type != 0)
        {
            GameEventManager.ParrySuccess(pawn.gameObject, hitResolution);
            return EDamage.None;
        }
        return base.ProcessDamageResolution(ref hitResolution);
    }

    public override bool CanJumpGaps()
    {
        return true;
    }

    public override bool HasSpecialWeakForFightEnd()
    {
        return true;
    }

    /// <summary>
    /// Seconds left on the hit glow; a negative value means no hit glow is active.
    /// </summary>
    private float hitWingsFxTimer = -1f;

    private float hitWingsFxMultiplier = 1f;

    private EWingSpecialPattern currentSpecialPattern = EWingSpecialPattern.None;

    private GuardianEnergyRenderer energyRenderer;

    private GuardianEnergyRendererBone energyRendererBone;

    private AkEventReceiver[] laserAkEventReceivers;

    /// <summary>
    /// Stance 3 aim angle in degrees relative to the pawn's forward, sent to the animator each look
    /// update.
    /// </summary>
    private float currentStance3AimAngle;

    private Vector3 lastLeftArmRelativeTarget;

    private Vector3 lastRightArmRelativeTarget;

    /// <summary>
    /// The last result of IsWingFxControllerByBone, used by Update to detect a change.
    /// </summary>
    private bool hitWingsFxBoneControlled;

    private bool hasStartedOffmeshLinkJump;

    /// <summary>
    /// The jump's normalizedTime from the previous frame; the pawn moves along the link only while
    /// the time keeps rising above it.
    /// </summary>
    private float previousOffmeshLinkJumpNormalizedTime;

    private bool interruptPillarPatternAtLoopEnd;

    /// <summary>
    /// Loop fraction from the previous frame, set to -1 while no pillar interrupt is pending.
    /// </summary>
    private float lastPillarPatternAnimProgress = -1f;

    /// <summary>
    /// Set when the shield has no live poles. It blocks defence, root motion and hits of types
    /// other than 0 until a hit, a reset or an arena regen clears it.
    /// </summary>
    private bool isSpecialWeak;
}
