/// <summary>
/// Builds the state list for a controller derived from AIPawnStateController, using values read
/// from the HashManager singleton. InitPawnStates first runs the inherited registration. It then
/// passes 242 more values, one per call, to the inherited AddState. The class has no fields of its
/// own: everything it touches lives in the base controller or in the HashManager instance. There
/// are no branches, so the same calls run in the same order on every run, and
/// UnitySingleton&lt;HashManager&gt;.Instance must be able to supply the HashManager whenever this
/// method runs, since each argument is read through it at call time.
/// </summary>
public class NPCWingPawnStateController : AIPawnStateController
{
	/// <summary>
	/// Callers that reach InitPawnStates through an AIPawnStateController reference land here. The
	/// body is one base call followed by a flat run of AddState calls. It returns nothing and
	/// checks nothing itself, so what happens with a duplicate value, or with a value the base
	/// already added, is decided entirely inside AddState.
	/// </summary>
	public override void InitPawnStates()
	{
		// This runs before any local AddState call, so the base class's own entries come first in
		// the order of registration. Without this call the override would replace the inherited
		// body, and only the 242 entries below would be added.
		base.InitPawnStates();
		// SGrabWingDive1, 2 and 3, their Success members for 1 and 2 a few calls later, and
		// SGapJump are the only names here that do not start with SWing. The Success members are
		// separate values and are added after the three dive values.
		AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive1);
		AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive2);
		AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive3);
		AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive1Success);
		AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive2Success);
		// SGapJump is added on its own, between the SGrabWingDive entries and the first
		// SWing-prefixed entry.
		AddState(UnitySingleton<HashManager>.Instance.SGapJump);
		// From here on each member name joins a group part, such as SWingStance2DashQuickForward,
		// with a trailing part, such as stance2_dashQuick1Forward. Use the full name exactly as it
		// stands when looking a member up on HashManager.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashQuickForwardstance2_dashQuick1Forward);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashQuickForwardstance1_dashQuick1Forward);
		// Multi-step groups like this one pass their 1Start, 2Idle and 3End members in consecutive
		// calls. Each member is its own AddState call, so a group is never added as a unit, and
		// one step can be removed or inserted without touching its neighbours.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashBackwardstance2_dash4Backward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashBackwardstance2_dash4Backward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashBackwardstance2_dash4Backward3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashForwardstance1_dash1Forward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashForwardstance1_dash1Forward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashForwardstance1_dash1Forward3End);
		// The middle step here ends in 2Shot, not 2Idle. Step names differ between groups, so any
		// new entry must copy the exact HashManager member name, or the build fails on an unknown
		// member.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ArmSpread360stance1_armSpread360_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ArmSpread360stance1_armSpread360_2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ArmSpread360stance1_armSpread360_3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DefensedodgeLeftstance2_strafeShots2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DefensedodgeLeftstance2_strafeShots2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DefensedodgeLeftstance2_strafeShots2Left3End);
		// This group adds four steps in order, 1Start, 2Load, 3Shot and 4End, and every one of
		// them carries the trailing _VL in its name.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble1Start_VL);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble2Load_VL);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble3Shot_VL);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble4End_VL);
		// SWingStance1Guard contributes two entries here, 2Idle and 3End, and no others.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Guardstance1_guard2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Guardstance1_guard3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WingShieldstance1_wingShield1start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WingShieldstance1_wingshield2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WingShieldstance1_wingshield3End);
		// This is a single-entry group. A stance1 counterpart with the same trailing part,
		// SWingStance1DefenseSWallstance1_dbleSwipeOut16_BLM, is added further down as a separate
		// member.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DefenseSWallstance2_dbleSwipeOut16_BLM);
		// These are the four steps of SWingStance2ShootForth, 1Start through 4End, with the number
		// 30 embedded in each trailing part.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootForthstance2_simpleFireDble30_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootForthstance2_simpleFireDble30_2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootForthstance2_simpleFireDble30_3Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootForthstance2_simpleFireDble30_4End);
		// The group part is spelled SWingStance2GardEnd, while its trailing part reads
		// stance2_guard3End. Search by that exact spelling when tracing it on HashManager.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GardEndstance2_guard3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashContactstance2_dash1Forward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashContactstance2_dash1Forward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashLeftstance1_flyingShotsLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashLeftstance1_flyingShotsLeft2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashLeftstance1_flyingShotsLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashRightstance1_flyingShotsRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashRightstance1_flyingShotsRight2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashRightstance1_flyingShotsRight3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DefenseSWallstance1_dbleSwipeOut16_BLM);
		// SWingStance2CCMRainfall (stance2_rainfall2) and SWingStance2Rainfall (stance2_rainfall,
		// added later) are two distinct members, and both are registered.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2CCMRainfallstance2_rainfall2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2Guardstance2_guard2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ParrySimplestance1_parry1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ParrySimplestance1_parry2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ParrySimplestance1_parry3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ParrySimplestance2_parry1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ParrySimplestance2_parry2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ParrySimplestance2_parry3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ShootLeftstance1_straightSwipeInLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ShootLeftstance1_straightSwipeInLeft2Swipe);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ShootLeftstance1_straightSwipeInLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ShootRightstance1_straightSwipeInRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ShootRightstance1_straightSwipeInRight2Swipe);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ShootRightstance1_straightSwipeInRight3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapForwardstance2_gapBasicForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapForwardstance2_gapBasicForward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapForwardstance2_gapBasicForward3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashRightstance2_runningShots3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashRightstance2_runningShots3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashRightstance2_runningShots3Right3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashLeftstance2_runningShots2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashLeftstance2_runningShots2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashLeftstance2_runningShots2Left3End);
		// Idle entries for the different stance tags are spread through the list rather than
		// grouped together: SWingStance2BasicIdle here, SWingStance2CCMIdle and
		// SWingStance3BasicIdle next, and SWingStance1IdleBasic after those.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2BasicIdlestance2_idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1ParryCounterAtkstance1_parry4CounterAtkEnd);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapDashstance2_GapDash1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapDashstance2_GapDash2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1GapBackwardstance1_gapBasicBackward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1GapBackwardstance1_gapBasicBackward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1GapForwardstance1_gapBasicForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1GapForwardstance1_gapBasicForward2Idle);
		// The MoveDash members end in a trailing 3 (for example Start3). That keeps them distinct
		// from the WaveDash members added later, which share the stance1_dash3Right and
		// stance1_dash2Left parts but have no trailing 3.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1MoveDashRightstance1_dash3Right1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1MoveDashRightstance1_dash3Right2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1MoveDashRightstance1_dash3Right3End3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1MoveDashLeftstance1_dash2Left1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1MoveDashLeftstance1_dash2Left2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1MoveDashLeftstance1_dash2Left3End3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2CCMIdlestance2_idle2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapBackwardstance2_gapBasicBackward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2GapBackwardstance2_gapBasicBackward2Idle);
		// Each of these single quick-dash entries stands alone. Left, Right and Back versions
		// exist for both stance tags, and each is a separate member.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashQuickLeftstance1_dashQuick2Left);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashQuickRightstance1_dashQuick3Right);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashQuickBackwardstance2_dashQuick4Backward);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DashQuickBackstance1_dashQuick4Back);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashQuickLeftstance2_dashQuick2Left);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2DashQuickRightstance2_dashQuick3Right);
		// Stance tags are interleaved through the whole list: this stance3 idle sits among stance2
		// entries. The order of calls follows no stance grouping.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3BasicIdlestance3_idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2TauntUpstance2_tauntUp);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2TauntDeathstance2_tauntDeath);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2TauntGroundstance2_tauntGround);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3DeathTauntstance3_tauntDeath);
		// SWingForwardOOC names end in a trailing 2. That separates them from
		// SWingStance2DashContact, which uses the same stance2_dash1Forward stems without it.
		AddState(UnitySingleton<HashManager>.Instance.SWingForwardOOCstance2_dash1Forward1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SWingForwardOOCstance2_dash1Forward2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SWingForwardOOCstance2_dash1Forward3End2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1IdleBasicstance1_idle);
		// Shoot1 and Shoot2 each add three steps, 1Start, 3Shot and 4End. SpecialA1, a few calls
		// below, adds four, including 2Load2.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Shoot1stance1_simpleChargedDble1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Shoot1stance1_simpleChargedDble3Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Shoot1stance1_simpleChargedDble4End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Shoot2stance1_simpleChargedDble30_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Shoot2stance1_simpleChargedDble30_3Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1Shoot2stance1_simpleChargedDble30_4End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WaveDashLeftstance1_dash2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WaveDashLeftstance1_dash2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WaveDashLeftstance1_dash2Left3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WaveDashRightstance1_dash3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WaveDashRightstance1_dash3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WaveDashRightstance1_dash3Right3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1TauntDeathstance1_tauntDeath);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1TauntGroundstance1_tauntGround);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1TauntUpstance1_tauntUp);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1TauntWelcomestance1_tauntWelcome);
		// Every SpecialA1 member ends in a trailing 2, which sets it apart from the Shoot1 members
		// built on the same stance1_simpleChargedDble stem.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialA1stance1_simpleChargedDble1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialA1stance1_simpleChargedDble2Load2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialA1stance1_simpleChargedDble3Shot2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialA1stance1_simpleChargedDble4End2);
		// This is a single-entry group, added between the SpecialA1 and SpecialB1 runs.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialA2stance1_columbiaWaves);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB1stance1_armSpread1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB1stance1_armSpread2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB1stance1_armSpread3Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB1stance1_armSpread4End);
		// The SpecialB2 and SpecialB3 names carry a trailing 1 on some steps. The
		// SWingStance1LaserRight and LaserLeft groups added later reuse similar stems as separate
		// members, so match the whole name when editing either one.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB2stance1_laserRingLeftRight120_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB2stance1_laserRingLeftRight120_2Shot1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB2stance1_laserRingLeftRight120_3End1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DbleSwipeBackForth180stance1_dbleSwipeBackForth180_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DbleSwipeBackForth180stance1_dbleSwipeBackForth180_2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DbleSwipeBackForth180stance1_dbleSwipeBackForth180_3End);
		// BoomerangUnwise adds 1Start, 2Shot and 4End, in that order.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1BoomerangUnwisestance1_spiralBullets1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1BoomerangUnwisestance1_spiralBullets2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1BoomerangUnwisestance1_spiralBullets4End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB3stance1_laserRingRightLeft120_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB3stance1_laserRingRightLeft120_2Shot1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialB3stance1_laserRingRightLeft120_3End1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1AlternateShotsFrontstance1_alternateShots1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1AlternateShotsFrontstance1_alternateShots2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1AlternateShotsFrontstance1_alternateShots3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootLeftstance2_straightSwipeInLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootLeftstance2_straightSwipeInLeft2Swipe);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootLeftstance2_straightSwipeInLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootRightstance2_straightSwipeInRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootRightstance2_straightSwipeInRight2Swipe);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootRightstance2_straightSwipeInRight3End);
		// The calls from here to SWingStance2LaserRingRL include several single-entry stance2
		// groups, each registered with one call.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2BigShockWavestance2_AtkB);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2Rainfallstance2_rainfall);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WaveDashLeftstance2_dash2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WaveDashLeftstance2_dash2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WaveDashLeftstance2_dash2Left3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WaveDashRightstance2_dash3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WaveDashRightstance2_dash3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WaveDashRightstance2_dash3Right3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2SwipeSlashComboAstance2_StrongsideComboA);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2LaserRingLRstance2_laserRingLeftRight120);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2LaserRingRLstance2_laserRingRightLeft120);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootBothSidesstance2_armSpread360_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootBothSidesstance2_armSpread360_2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ShootBothSidesstance2_armSpread360_3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2WingSlapstance2_WingsSlashv1);
		// The group parts here are spelled CCLaserRingLR and CCMLaserRingRL, and both trailing
		// parts end in _2. They are separate members from the SWingStance2LaserRingLR and RL
		// entries just above.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2CCLaserRingLRstance2_laserRingLeftRight120_2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2CCMLaserRingRLstance2_laserRingRightLeft120_2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AlternateShotFrontstance2_alternateShots1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AlternateShotFrontstance2_alternateShots2Shot3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AlternateShotFrontstance2_alternateShots3End3);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AlternateShotFrenzystance2_alternateShots1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AlternateShotFrenzystance2_alternateShots2Shot2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AlternateShotFrenzystance2_alternateShots3End2);
		// The stance3_fury numbers run across several groups. Pylon1 holds 1Start and 2Loop,
		// Pylon2 holds 3Start and 4Loop, Pylon3 holds 5Loop and Pylon4 holds 6Loop. After those,
		// Taunt holds 7Start and 8Taunt, and BigshockWave holds 9Start, 10Shot and 11End. The list
		// order does not follow those numbers: BigshockWave is added before Pylon2, and Taunt near
		// the end.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Pylon1stance3_fury_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Pylon1stance3_fury_2Loop);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3AlternateShotsFrontstance3_alternateShots1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3AlternateShotsFrontstance3_alternateShots2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3AlternateShotsFrontstance3_alternateShots3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ArmSpread360stance3_armSpread360_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ArmSpread360stance3_armSpread360_2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ArmSpread360stance3_armSpread360_3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3BigshockWavestance3_fury_9Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3BigshockWavestance3_fury_10Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3BigshockWavestance3_fury_11End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3LaserRingLRstance3_laserRingLeftRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3LaserRingLRstance3_laserRingLeftRight2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3LaserRingLRstance3_laserRingLeftRight3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3LaserRingRLstance3_laserRingRightLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3LaserRingRLstance3_laserRingRightLeft2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3LaserRingRLstance3_laserRingRightLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Rainfallstance3_rainfall);
		// SWingStance3ShootForth contributes two entries, 1Start and 3Shot.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootForthstance3_simpleChargedDble1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootForthstance3_simpleChargedDble3Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootLeftstance3_straightSwipeInLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootLeftstance3_straightSwipeInLeft2Swipe);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootLeftstance3_straightSwipeInLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootRightstance3_straightSwipeInRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootRightstance3_straightSwipeInRight2Swipe);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootRightstance3_straightSwipeInRight3End);
		// These are the four steps of SWingStance3ShootSides, which use the simpleFireDble30 stem
		// under a stance3 tag.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootSidesstance3_simpleFireDble30_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootSidesstance3_simpleFireDble30_2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootSidesstance3_simpleFireDble30_3Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3ShootSidesstance3_simpleFireDble30_4End);
		// SWingStance2AimShots adds three steps, 1Start, 2Idle and 3End.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AimShotsstance2_aimCircle1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AimShotsstance2_aimCircle2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2AimShotsstance2_aimCircle3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Pylon2stance3_fury_3Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Pylon2stance3_fury_4Loop);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Pylon3stance3_fury_5Loop);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Pylon4stance3_fury_6Loop);
		// The case and spelling vary inside this one group: wingSlap1start, wingSlap2Idle,
		// wingsSlap3End. Copy each member name exactly.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WingSlapstance1_wingSlap1start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WingSlapstance1_wingSlap2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1WingSlapstance1_wingsSlap3End);
		// SWingStance1FillArena uses underscore step names, _Start, _Shot and _End, instead of
		// numbered ones.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1FillArenastance1_FillArena_Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1FillArenastance1_FillArena_Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1FillArenastance1_FillArena_End);
		// SWingStraightShoots2 adds one entry ending in 1Start2. SWingStraightShoots3, a little
		// further on, adds 1Start, 2Loop and 3End on the same LaserShotsCombo stem.
		AddState(UnitySingleton<HashManager>.Instance.SWingStraightShoots2stance2_LaserShotsCombo1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1LaserRightstance1_laserRingLeftRight120_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1LaserRightstance1_laserRingLeftRight120_2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1LaserRightstance1_laserRingLeftRight120_3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1LaserLeftstance1_laserRingRightLeft120_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1LaserLeftstance1_laserRingRightLeft120_2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1LaserLeftstance1_laserRingRightLeft120_3End);
		// Three dive groups follow, each with three steps. Every SWingStance1DiveNoParr member
		// ends in a trailing 2, while the DiveParry members use the same stance1_spiralDive stem
		// without it.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveLaserstance1_diveSpreadShot1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveLaserstance1_diveSpreadShot2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveLaserstance1_diveSpreadShot3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveNoParrstance1_spiralDive1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveNoParrstance1_spiralDive2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveNoParrstance1_spiralDive3End2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveParrystance1_spiralDive1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveParrystance1_spiralDive2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1DiveParrystance1_spiralDive3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStraightShoots3stance2_LaserShotsCombo1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStraightShoots3stance2_LaserShotsCombo2Loop);
		AddState(UnitySingleton<HashManager>.Instance.SWingStraightShoots3stance2_LaserShotsCombo3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Tauntstance3_fury_7Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance3Tauntstance3_fury_8Taunt);
		// The two crossbow combo groups add one member each, comboA and comboB.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2CrossbowComboAstance2_comboA);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2CrossbowComboBstance2_comboB);
		// SWingStance2ParryCounterAtk is a single-entry group with trailing part
		// parry4HitCounterAtk. The stance1 counterpart added earlier ends in parry4CounterAtkEnd.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2ParryCounterAtkstance2_parry4HitCounterAtk);
		// OutOfCornerLeft names its steps 1Start, 2Idle and 3End. OutOfCornerRight, just below,
		// uses outOfCornerRight1, 2 and 3.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2OutOfCornerLeftstance2_OOCLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2OutOfCornerLeftstance2_OOCLeft2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2OutOfCornerLeftstance2_OOCLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2OutOfCornerRightstance2_outOfCornerRight1);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2OutOfCornerRightstance2_outOfCornerRight2);
		AddState(UnitySingleton<HashManager>.Instance.SWingStance2OutOfCornerRightstance2_outOfCornerRight3);
		// This is the last of the 242 calls after the base call. An entry appended below it is
		// added after everything else in this list.
		AddState(UnitySingleton<HashManager>.Instance.SWingStance1SpecialC2stance1_AtkB);
	}
}
