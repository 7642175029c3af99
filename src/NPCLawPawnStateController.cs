/// <summary>
/// Extends AIPawnStateController with a fixed set of SLaw states, each read from a field of the
/// HashManager singleton and passed to AddState. InitPawnStates first runs the base version and
/// then makes 139 unconditional AddState calls in a fixed order. States with several phases sit on
/// consecutive lines, with suffixes such as Start, Idle and End. No branch or argument affects the
/// list, so every instance of this controller adds the same states. Whether the order of
/// registration matters is up to AddState.
/// </summary>
public class NPCLawPawnStateController : AIPawnStateController
{
    /// <summary>
    /// Builds the state set in two steps: the inherited registration, then the SLaw additions.
    /// Because it overrides rather than replaces base behaviour, a subclass that overrides it again
    /// should call this version to keep both sets.
    /// </summary>
    public override void InitPawnStates()
    {
        // Runs before any SLaw entry, so whatever the base class adds is registered first.
        // Removing this call would leave the controller with only the 139 entries listed below,
        // without the inherited ones.
        base.InitPawnStates();
        // Every line reads UnitySingleton<HashManager>.Instance again instead of keeping it in a
        // local, so the HashManager singleton must already resolve when this method runs. Each
        // call passes one field of that instance to AddState.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1BasicGapCloserBackwardstance1_gapBasicBackward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1BasicGapCloserBackwardstance1_gapBasicBackward2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1BasicGapCloserBackwardstance1_gapBasicBackward3End);
        // This gap-closer group is listed with Start and Idle entries only, unlike the Start, Idle
        // and End triple just above it. Each state registered is exactly the field named here,
        // nothing more.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1BasicGapCloserForwardstance1_gapBasicForward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1BasicGapCloserForwardstance1_gapBasicForward2Idle);
        // Standalone states such as this one are not part of a phased group. Inserting or removing
        // a line changes only the sequence of AddState calls, since no call depends on an earlier
        // one.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawIdleShortstance1_idleShort);
        // The Tutorial-prefixed entries are mixed in among the combat entries rather than kept in
        // one block. Their position in the list has no condition attached; they are added in the
        // same pass as everything else.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialEndGuardstance1_guardTutorial3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialEndGunShotBasicstance1_gunShotTutorial4End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialGunChargestance1_gunChargeTutorial1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialGunChargestance1_gunChargeTutorial3Shot);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashLeftShootstance1_dash2LeftTutorial1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashLeftShootstance1_dash2LeftTutorial2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashLeftShootstance1_dash2LeftTutorial3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashRightShootstance1_dash3RightTutorial1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashRightShootstance1_dash3RightTutorial2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashRightShootstance1_dash3RightTutorial3End);
        // The ReadyToParry tutorial group spans two field prefixes: its Start and Idle entries
        // come from SLawTutorialReadyToParry and its End entry from SLawTutorialEndReadyToParry.
        // All three still register in the usual Start, Idle, End order.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialReadyToParrystance1_idleWaitTutorial1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialReadyToParrystance1_idleWaitTutorial2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialEndReadyToParrystance1_idleWaitTutorial3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawGuardDefensestance1_guard2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawGuardEndstance1_guard3End);
        // Parry states follow the same three-phase pattern. The counter-attack entries registered
        // later under ParryCounterAttack and TutorialParryCounterAtk are separate fields and are
        // not part of this triple.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ParrySimplestance1_parry1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ParrySimplestance1_parry2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ParrySimplestance1_parry3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialGuardstance1_guardTutorial2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialParryCounterAtkstance1_TutoParryCounterAtk);
        // The AngularWave entries appear once per stance (stance2 here, stance3 next, stance1
        // further down) plus a tutorial variant. Each is a distinct HashManager field, so all four
        // are added.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2AngularWavestance2_angularWave);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance3AngularWavestance3_angularWave);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialAngularWavestance1_TutorialAngularWave);
        // The dashContact group registers only Start and Idle fields.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawdashContactstance1_dashContactStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawdashContactstance1_dashContactIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawBasicIdlestance1_idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportInstance1_dash1Forward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportInstance1_dash1Forward2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportInstance1_dash1Forward3End);
        // The teleport groups (CCMNear here, then Near, North, Out, Center, OOC and
        // GapCloserTeleport further down) each register three fields in a row. Their fields follow
        // either the Start, Idle, End naming or the numbered 1Start, 2Idle, 3End naming.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportCCMNearstance1_TeleportNearCCMStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportCCMNearstance1_TeleportNearCCMIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportCCMNearstance1_TeleportNearCCMEnd);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawReflectBulletstance1_ReflectBullet2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawReflectBulletstance1_ReflectBullet3End);
        // The WideSlash entries are spread across the list: this one, a 9m variant, an RtoL
        // variant and two tutorial fields. Each is a single standalone registration.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance3WideHugeSlashFrontstance1_wideSlashFrontStick18m);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlashComboBstance2_swipeSlashComboB);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialSwipeSlash2stance1_wideSlashFrontStickTutorial);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialSwipeSlash1stance1_wideSlashTutorial);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportNearstance1_TeleportNearStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportNearstance1_TeleportNearIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportNearstance1_TeleportNearEnd);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportNorthstance1_TeleportInX1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportNorthstance1_TeleportInX2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportNorthstance1_TeleportInX3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportOutstance1_dash4Backward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportOutstance1_dash4Backward2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportOutstance1_dash4Backward3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportCenterstance1_TeleportCenterStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportCenterstance1_TeleportCenterIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportCenterstance1_TeleportCenterEnd);
        // The ChargedSlash group has five consecutive fields: Start, Load, Pose, Unleash and Atk.
        // This makes it the longest run of one prefix besides the Fury group below, which also has
        // five.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2ChargedSlashstance1_ChargedAtk1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2ChargedSlashstance1_ChargedAtk2Load);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2ChargedSlashstance1_ChargedAtk3Pose);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2ChargedSlashstance1_ChargedAtk3Unleash);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2ChargedSlashstance1_ChargedAtk4Atk);
        // The three QuickDash entries are single states, one per direction, not phased groups.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1QuickDashLeftstance1_dashQuick2Left);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1QuickDashRightstance1_dashQuick3Right);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1QuickDashBackstance1_dashQuick4Backward);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialLimitWavestance1_circleShootTutorial1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialLimitWavestance1_circleShootTutorial2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialLimitWavestance1_circleShootTutorial3End);
        // The TauntStart triple precedes the other taunt entries. The TauntUp, TauntDown and
        // TauntKo fields are scattered further down, with one of each per stance number.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntStartstance1_beginFight1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntStartstance1_beginFight2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntStartstance1_beginFight3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawIdleCCMstance1_idleCCM);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntUp2stance2_tauntUp2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialIdlestance1_idleTutorial);
        // The Combo entries (A here, B and F later, plus a tutorial ComboB) each register as a
        // single field.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ComboAstance1_ComboA);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2Boomerangstance2_Boomerang1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2Boomerangstance2_Boomerang_idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2Boomerangstance2_Boomerang2End);
        // Stance2 multi-part attacks (Boomerang, GunShotSwipeBackForth, Yoyo) register as three
        // fields each. Boomerang and Yoyo use an _idle suffix for their middle entry instead of a
        // numbered Idle.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2GunShotSwipeBackForthstance2_gunShotswipe1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2GunShotSwipeBackForthstance2_gunShotswipe2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2GunShotSwipeBackForthstance2_gunShotswipe3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2Yoyostance2_Yoyo1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2Yoyostance2_Yoyo_idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2Yoyostance2_Yoyo2End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1AngularWavestance1_angularWave);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance3WideSlashFrontstance1_wideSlashFrontStick9m);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1DashAttackHitstance1_dash1Forward4Atk);
        // The two ShootDash directions each add a Start, Idle and End field, left first and then
        // right.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ShootDashLeftstance1_dashLeftStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ShootDashLeftstance1_dashLeftIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ShootDashLeftstance1_dashLeftEnd);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ShootDashRightstance1_dashRightStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ShootDashRightstance1_dashRightIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ShootDashRightstance1_dashRightEnd);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawParryCounterAttackstance1_Parry4CounterAtkEnd);
        // The taunt block from here to TauntUp3 adds eight standalone fields, covering stance1,
        // stance2 and stance3 variants of Down, Ko and Up. TauntUp2 was registered earlier in the
        // list.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntDown1stance1_tauntDown1);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntDown2stance2_tauntDown2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntDown3stance3_tauntDown3);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntKo1stance1_tauntKo1);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntKo2stance2_tauntKo2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntKo3stance3_tauntKo3);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntUp1stance1_tauntUp1);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntUp3stance3_tauntUp3);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawGapCloserTeleportstance1_GapCloserTeleport1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawGapCloserTeleportstance1_GapCloserTeleport2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawGapCloserTeleportstance1_GapCloserTeleport3End);
        // The SwipeSlash combo entries pair a stance2 field with a stance1 field carrying a 2
        // suffix, for combos A through D. This gives eight registrations from here to ComboD2,
        // plus the ComboB pair split across earlier lines.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance3WideSlashRLstance3_wideSlashRtoL);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlash2ComboBstance1_swipeSlashComboB2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlashComboAstance2_swipeSlashComboA);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlash2ComboAstance1_swipeSlashComboA2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlashComboCstance2_swipeSlashComboC);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlash2ComboCstance1_swipeSlashComboC2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlashComboDstance2_swipeSlashComboD);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance2SwipeSlash2ComboDstance1_swipeSlashComboD2);
        // This DashGapCloser group, like its forward counterpart below, registers Start and Idle
        // fields only.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1DashGapCloserBackwardstance1_dashGapBackward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1DashGapCloserBackwardstance1_dashGapBackward2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1DashAttackGrabstance1_dash1Forward4Atk2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportOOCstance1_TeleportOOCStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportOOCstance1_TeleportOOCIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTeleportOOCstance1_TeleportOOCEnd);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTauntfuryCCMstance1_tauntA2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ComboBstance1_ComboB);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1DashGapCloserForwardstance1_dashGapStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1DashGapCloserForwardstance1_dashGapIdle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1ComboFstance1_ComboF);
        // The five Fury fields include both circleShoot2Idle2 and circleShoot2Idle. They are
        // distinct HashManager members, so each is added in its own call.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawFurystance1_fury1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawFurystance1_circleShoot1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawFurystance1_circleShoot2Idle2);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawFurystance1_circleShoot2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawFurystance1_circleShoot3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialComboBstance1_TutorialComboB);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialDashAttackstance1_Tutorialdash1Forward4Atk);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawIdleKeepDistancestance1_idleKeepDistance);
        // The basic gun-shot tutorial group starts here with Start and idle. Its End field,
        // gunShotTutorial4End, was registered much earlier, next to the guard tutorial end.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialGunShotBasicstance1_gunShotTutorial1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawTutorialGunShotBasicstance1_gunShotTutorial2idle);
        // The basic gun-shot group registers Start, Shot and End under numbered suffixes 1, 3 and
        // 4.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1GunShotBasicstance1_gunShot1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1GunShotBasicstance1_gunShot3Shot);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1GunShotBasicstance1_gunShot4End);
        // This is the final group, so these three Strafe fields are the last states added. Any
        // state appended after it extends the sequence AddState receives, without changing the
        // entries before it.
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1GunShotStrafestance1_gunShotStrafeStart);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1GunShotStrafestance1_gunShotStrafe2idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SLawStance1GunShotStrafestance1_gunShotStrafeEnd);
    }
}
