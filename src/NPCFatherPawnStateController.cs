/*
 * Registers the father pawn's full set of states. The override first lets
 * AIPawnStateController.InitPawnStates add whatever the base class registers. It then passes 168
 * members of the UnitySingleton<HashManager> instance to AddState, one call per member, in the
 * order written. The class keeps no state of its own, so everything it contributes goes through
 * AddState. When InitPawnStates runs is decided by the code that calls it, not by this class.
 */
using UnityEngine;

/// <summary>
/// Declares no fields or extra members. Its only change to AIPawnStateController is the override
/// below, so every other behaviour comes from the base class unchanged.
/// </summary>
public class NPCFatherPawnStateController : AIPawnStateController
{
	/// <summary>
	/// Keeps the base method's public override signature, so callers holding an
	/// AIPawnStateController reference reach this body through virtual dispatch. It takes no input
	/// and returns nothing; its whole effect is the sequence of AddState calls that follows.
	/// </summary>
	public override void InitPawnStates()
	{
		// Runs before any father-specific registration, so the base class's states are added
		// first. Without this call only the entries listed below would be registered. A further
		// subclass that overrides again should call base the same way to keep all three sets.
		base.InitPawnStates();
		// Each line reads HashManager.Instance afresh and passes one of its members straight to
		// AddState. Nothing is checked here, so whatever AddState does with an unexpected or
		// repeated value applies to that entry. The list opens with SGrabFather1, its Success
		// member and SGrabFather2, followed by the matching defense trio.
		AddState(UnitySingleton<HashManager>.Instance.SGrabFather1);
		AddState(UnitySingleton<HashManager>.Instance.SGrabFather1Success);
		AddState(UnitySingleton<HashManager>.Instance.SGrabFather2);
		AddState(UnitySingleton<HashManager>.Instance.SGrabFatherDefense1);
		AddState(UnitySingleton<HashManager>.Instance.SGrabFatherDefense1Success);
		AddState(UnitySingleton<HashManager>.Instance.SGrabFatherDefense2);
		// From here, many entries come in runs that share a prefix and end in 1Start, 2Idle and
		// 3End. Each step of a run is its own HashManager member and needs its own call;
		// registering one step does not register its siblings.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashRightstance2_dash3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashRightstance2_dash3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashRightstance2_dash3Right3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1RushRunMissedstance1_rush3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2RushRunMissedstance2_rush3End);
		// Stance1 and Stance2 entries are interleaved rather than grouped into two blocks. Before
		// adding a state, search the whole method for its prefix, so the same member is not passed
		// twice by accident.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserWalkBackwardstance1_gapWalkBackward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserWalkBackwardstance1_gapWalkBackward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserWalkBackwardstance1_gapWalkBackward3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashLeftstance1_dash2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashLeftstance1_dash2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashLeftstance1_dash2Left3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashRightstance1_dash3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashRightstance1_dash3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashRightstance1_dash3Right3End);
		// These three members end in Start2, Idle2 and End2. They are distinct from the
		// GapCloserShield run further down, whose names end without the 2. Both runs are
		// registered, each with its own calls.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserReflectstance1_gapWalkShieldForward1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserReflectstance1_gapWalkShieldForward2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserReflectstance1_gapWalkShieldForward3End2);
		// Only the 1Start and 2Idle members of this stance2 gap-closer prefix are passed here. Add
		// any further step of the run as its own line beside these two.
		AddState(UnitySingleton<HashManager>.Instance.SFatherstance2_gapCloserDashFwd1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherstance2_gapCloserDashFwd2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashBackwardstance1_dash4Backward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashBackwardstance1_dash4Backward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashBackwardstance1_dash4Backward3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserWalkForwardstance1_gapWalkForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserWalkForwardstance1_gapWalkForward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserWalkForwardstance1_gapWalkForward3End);
		// The guard entries pass only the members named here, 2Idle and 3End for stance1 and a
		// single member for stance2. A new guard step means a new line naming that exact
		// HashManager member.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1Guardstance1_guard2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1Guardstance1_guard3End);
		// Each member name must match its declaration in HashManager, spelling included. The
		// compiler binds every line to a member by name, so renaming a member there breaks the
		// matching line here until it is updated.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2GuardDefensestance2_guard2dle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ComboAngularEstance1_AMcomboE);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1gapCloserDashFwdstance1_gapCloserDashFwd1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1gapCloserDashFwdstance1_gapCloserDashFwd2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1gapCloserDashFwdstance1_gapCloserDashFwd3End);
		// The parry runs for stance2 and stance1 sit next to each other, three members each. The
		// later ParryGrab run uses separate members ending in Start2, Idle2 and End2.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ParrySimplestance2_parry1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ParrySimplestance2_parry2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ParrySimplestance2_parry3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParrySimplestance1_parry1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParrySimplestance1_parry2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParrySimplestance1_parry3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashForwardstance1_dash1Forward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1DashForwardstance1_dash1Forward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashBackwardstance2_dash4Backward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashBackwardstance2_dash4Backward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashBackwardstance2_dash4Backward3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2GapCloserBackwardstance2_gapBasicBackward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2GapCloserBackwardstance2_gapBasicBackward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2GapCloserBackwardstance2_gapBasicBackward3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashForwardstance2_dash1Forward2Idle);
		// These two members use the SFatherStane2 prefix exactly as HashManager declares it. They
		// are separate from the SFatherStance2DashForward member on the line above.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStane2DashForwardstance2_gapCloserDashFwd1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStane2DashForwardstance2_gapCloserDashFwd2Idle);
		// The shield, idle and rush entries from here on are single members or short runs,
		// registered in exactly this order.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ShieldStayStarstance1_ShieldWaveStar);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ShieldWavestance1_ShieldWave);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1BasicIdlestance1_idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2RushRunStartstance2_rush1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2RushRunStartstance2_rush2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParryGrabstance1_parry1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParryGrabstance1_parry2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParryGrabstance1_parry3End2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserRunBackwardstance1_gapBasicBackward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserRunBackwardstance1_gapBasicBackward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserRunBackwardstance1_gapBasicBackward3End);
		// The CCMIdle member for each stance is separate from that stance's BasicIdle member, so
		// each idle variant gets its own AddState call.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1CCMIdlestance1_idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2CCMIdlestance2_idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2BasicIdlestance2_idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SwipeSlashComboDstance1_SwipeSlashComboD);
		// The quick dashes are spread out: stance1 back here, stance1 left and right further down,
		// then all three stance2 directions together. The quick forward dash is a three-step run
		// of its own.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1QuickDashBackstance1_dashQuick4Backward);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1TauntUpstance1_tauntUp);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1TauntGroundstance1_tauntGround);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1TauntDeathstance1_tauntDeath);
		// The FuryWarn run passes three members, Start, Idle and End, each through its own
		// AddState call like the other runs.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1FuryWarnstance1_Load_Sword1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1FuryWarnstance1_Load_Sword2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1FuryWarnstance1_Load_Sword3End);
		// The ForwardOOC runs for both stances use members ending in numbered Start, Idle and End
		// variants. These are separate from the plain and quick forward-dash members registered
		// elsewhere.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ForwardOOCstance1_dash1Forward1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ForwardOOCstance1_dash1Forward2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ForwardOOCstance1_dash1Forward3End4);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ForwardOOCstance2_dash1Forward1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ForwardOOCstance2_dash1Forward2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ForwardOOCstance2_dash1Forward3End2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1QuickDashLeftstance1_dashQuick2Left);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1QuickDashRightstance1_dashQuick3Right);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2QuickDashBackstance2_dashQuick4Backward);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2QuickDashLeftstance2_dashQuick2Left);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2QuickDashRightstance2_dashQuick3Right);
		// The CCM-prefixed attacks sit among the stance1 swipe-slash members A, B and C.
		// Swipe-slash D for stance1 was registered earlier in the list.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1CCMEnergySwirlstance1_EnergySwirl_CCM);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SwipeSlashComboAstance1_SwipeSlashComboA);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SwipeSlashComboBstance1_SwipeSlashComboB);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SwipeSlashComboCstance1_SwipeSlashComboC);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1CCMShockwavestance1_ShockwaveCCM);
		// Deflect states come from several prefixes: ShieldDeflect (two members), SuperDeflect (a
		// full three-step run), and SimpleDeflect split across Start and End prefixes. Each member
		// still needs its own AddState call.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ShieldDeflectstance1_simpleDeflect2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ShieldDeflectstance1_simpleDeflect3End2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SuperDeflectstance1_SuperDeflect1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SuperDeflectstance1_SuperDeflect2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SuperDeflectstance1_SuperDeflect3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SimpleDeflectStartstance1_simpleDeflect1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SimpleDeflectStartstance1_simpleDeflect2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SimpleDeflectEndstance1_simpleDeflect3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1QuickDashForwardstance1_dash1Forward1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1QuickDashForwardstance1_dash1Forward2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1QuickDashForwardstance1_dash1Forward3End3);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserShieldstance1_gapWalkShieldForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserShieldstance1_gapWalkShieldForward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserShieldstance1_gapWalkShieldForward3End);
		// Several single-member attacks and effects are passed from here, alongside the stance1
		// rush start run.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ShootBulletWallstance1_shootBulletWall);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1RushRunStartstance1_rush1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1RushRunStartstance1_rush2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ArenaShockwavestance1_Shockwave);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2CMBurningGroundstance2_burningGroundCCM);
		// The stance2 swipe-slash members A and B come before SwordBeam, with C after it. The
		// position in this list is the only thing that differs from a grouped layout.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2SwipeSlashComboAstance2_SwipeSlashComboA);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2SwipeSlashComboBstance2_SwipeSlashComboB);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2SwordBeamstance2_SwordBeam);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2SwipeSlashComboCstance2_SwipeSlashComboC);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2GapCloserForwardstance2_rush1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2GapCloserForwardstance2_rush2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserRunForwardstance1_gapBasicForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1GapCloserRunForwardstance1_gapBasicForward2Idle);
		// WideWave and the simple and looping slash waves are separate members. The loop
		// contributes a three-step run, while the simple wave is one member.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1WideWavestance1_AtkA);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SlashWaveSimplestance1_SlashWave);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SlashWaveLoopstance1_SlashWaveLoop1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SlashWaveLoopstance1_SlashWaveLoop2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1SlashWaveLoopstance1_SlashWaveLoop3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1AMRepelstance1_repelAM);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1CCMRepelstance1_repel);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1EnergySwirlstance1_EnergySwirl);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParryCounterShieldBashstance1_ShieldBash);
		// The taunts are spread across the method: stance1 Up, Ground and Death earlier, Welcome
		// here, stance2 Up, Ground and Death next, and stance1 AltUp near the end.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1TauntWelcomestance1_tauntWelcome);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2TauntUpstance2_tauntUp);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2TauntGroundstance2_tauntGround);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2TauntDeathstance2_tauntDeath);
		// The AM combos pass A and B for each stance. The C and E members come from differently
		// named prefixes, such as ComboSwipeC and ComboAngularE.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1AMComboAstance1_AMcomboA);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1AMComboBstance1_AMcomboB);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1RushRunHitSimplestance1_SlashRush);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2AMComboAstance2_AMcomboA);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2AMComboBstance2_AMcomboB);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2RushRunHitSimplestance2_SlashRush);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1CCMComboBstance1_dashComboAtk);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1CCMComboAstance1_CCMcomboA);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ComboSwipeCstance1_AMcomboC);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ComboSwipeDstance2_AMcomboC);
		// The parry counters for the two stances use different members, a counter combo for
		// stance1 and a counter attack for stance2.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1ParryCounterCombostance1_Parry4CounterCombo);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2ParryCounterAtkstance2_parry4CounterAtk);
		// The four corner-escape runs, left and right for each stance, add twelve calls in total.
		// The stance1 runs use the SFatherGetOutOfCorner prefix, while the stance2 runs use
		// SFatherStance2OutOfCorner.
		AddState(UnitySingleton<HashManager>.Instance.SFatherGetOutOfCornerLeftstance1_OutOfCornerLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherGetOutOfCornerLeftstance1_OutOfCornerLeft2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherGetOutOfCornerLeftstance1_OutOfCornerLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherGetOutOfCornerRightstance1_OutOfCornerRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherGetOutOfCornerRightstance1_OutOfCornerRight2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherGetOutOfCornerRightstance1_OutOfCornerRight3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2OutOfCornerLeftstance2_OutOfCornerLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2OutOfCornerLeftstance2_OutOfCornerLeft2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2OutOfCornerLeftstance2_OutOfCornerLeft3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2OutOfCornerRightstance2_OutOfCornerRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2OutOfCornerRightstance2_OutOfCornerRight2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2OutOfCornerRightstance2_OutOfCornerRight3End);
		// The stance2 left dash completes its three-step run here, apart from the stance2 right
		// dash run near the top of the list.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashLeftstance2_dash2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashLeftstance2_dash2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2DashLeftstance2_dash2Left3End);
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance1TauntAltUpstance1_tauntAltUp);
		// The FatherLimit run has six members numbered 1 to 6 instead of the three-step pattern.
		// All six are passed in numeric order, two loop members and a shockwave member sitting
		// between start, idle and end.
		AddState(UnitySingleton<HashManager>.Instance.SFatherFatherLimitstance2_NewFury1Start);
		AddState(UnitySingleton<HashManager>.Instance.SFatherFatherLimitstance2_NewFury2Loop);
		AddState(UnitySingleton<HashManager>.Instance.SFatherFatherLimitstance2_NewFury3Loop);
		AddState(UnitySingleton<HashManager>.Instance.SFatherFatherLimitstance2_NewFury4Shockwave);
		AddState(UnitySingleton<HashManager>.Instance.SFatherFatherLimitstance2_NewFury5Idle);
		AddState(UnitySingleton<HashManager>.Instance.SFatherFatherLimitstance2_NewFury6End);
		// This is the last call. Once it returns, the override is done and control goes back to
		// whichever code invoked InitPawnStates. A state appended after this line is registered
		// after every other one.
		AddState(UnitySingleton<HashManager>.Instance.SFatherStance2BurningGroundstance2_burningGround);
	}
}
