/// <summary>
/// Builds the Avenger pawn's state set on top of the setup that AIPawnStateController provides. Its
/// one override, InitPawnStates, runs the base implementation first and then makes 201 consecutive
/// AddState calls. Each call passes one member of the HashManager object returned by
/// UnitySingleton&lt;HashManager&gt;.Instance, so that object must be reachable whenever
/// InitPawnStates runs. The class declares no fields, and everything it contributes goes through
/// the inherited AddState.
/// </summary>
public class NPCAvengerPawnStateController : AIPawnStateController
{
	#region ORIGINAL FUNCTIONS 

	/// <summary>
	/// Because this overrides the base method, a call made through an AIPawnStateController
	/// reference reaches this version. It takes no input and returns nothing, so its whole effect
	/// is the base setup plus whatever each AddState call records.
	/// </summary>
	public override void InitPawnStates()
	{
		// Base setup runs before any Avenger entry is added. Dropping this call would skip the
		// parent's setup entirely rather than just reorder it.
		base.InitPawnStates();

		// These three calls form a start, idle and end group under the Stance1DefenseGuard prefix.
		// Groups like this stay on adjacent lines throughout the method, so a new group is easiest
		// to check when all its parts are added together.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DefenseGuardstance1_guard1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DefenseGuardstance1_guard2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DefenseGuardstance1_guard3End);
		// This is a single entry with no start or end partners. Single entries such as this one,
		// the taunts and the combo states are passed to AddState the same way as members of
		// multi-part groups.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerPlaceholderAttackstance1_placeholderAttack);
		// Stance1 gets its own parry group here, and Stance2 gets a separate one further down.
		// Matching moves in different stances are therefore registered under distinct members,
		// never shared ones.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ParrySimplestance1_parry1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ParrySimplestance1_parry2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ParrySimplestance1_parry3End);
		// The Stance1 regen taunt, second idle and basic idle are added as three singles. The
		// Stance2 counterparts appear later in a different order.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1TauntAstance1_regen);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1IdleCCMstance1_idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1BasicIdlestance1_idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserComboAstance1_LaserComboA);
		// The Stance1 ForwardOutOfCorner members end in 2, while the Stance2 group that follows
		// has no trailing digit. These digits are part of the member names and must be copied
		// exactly when entries are added or removed.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ForwardOutOfCornerstance1_dash1Forward1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ForwardOutOfCornerstance1_dash1Forward2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ForwardOutOfCornerstance1_dash1Forward3End2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ForwardOutOfCornerstance2_dash1Forward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ForwardOutOfCornerstance2_dash1Forward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ForwardOutOfCornerstance2_dash1Forward3End);
		// The Stance1 and Stance2 GapCloserDashForward groups each contribute only a start member
		// and an idle member. A group does not need every part for its members to be added.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserDashForwardstance1_dash1Forward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserDashForwardstance1_dash1Forward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserDashForwardstance2_dash1Forward1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserDashForwardstance2_dash1Forward2Idle2);
		// The backward gap-closer dashes add three parts for each of Stance1 and Stance2. The
		// Stance2 members carry no trailing digit here.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserDashBackwardstance1_dash4Backward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserDashBackwardstance1_dash4Backward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserDashBackwardstance1_dash4Backward3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserDashBackwardstance2_dash4Backward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserDashBackwardstance2_dash4Backward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserDashBackwardstance2_dash4Backward3End);
		// The basic forward gap closer adds two parts, start and idle, for each of the two
		// stances.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserBasicForwardstance1_gapBasicForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GapCloserBasicForwardstance1_gapBasicForward2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserBasicForwardstance2_gapBasicForward1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2GapCloserBasicForwardstance2_gapBasicForward2Idle);
		// These Stance2 singles mirror the Stance1 idle and regen entries above, but in a
		// different order. This method itself does not depend on the order of its calls.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2BasicIdlestance2_idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2TauntBstance2_regen);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2IdleCCMstance2_idle2);
		// The Stance2 left dash-shoot group uses member names ending in 2, even though its group
		// name ends in 1.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashShootLeft1stance2_dash2Left1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashShootLeft1stance2_dash2Left2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashShootLeft1stance2_dash2Left3End2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ParrySimplestance2_parry1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ParrySimplestance2_parry2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ParrySimplestance2_parry3End);
		// This is the first Stance3 entry. Stance3 members are scattered through the rest of the
		// list rather than kept together.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3BasicIdlestance3_idle);
		// The Stance1 DashShootRight3 and DashShootLeft3 groups use member names ending in 4. The
		// number in a group name and the digit on its members do not correspond, so look entries
		// up by their full names.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight3stance1_dash3Right1Start4);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight3stance1_dash3Right2Idle4);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight3stance1_dash3Right3End4);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft3stance1_dash2Left1Start4);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft3stance1_dash2Left2Idle4);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft3stance1_dash2Left3End4);
		// The reflect entry is a single, kept apart from the Stance2 parry start, idle and end
		// group added earlier.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ParryReflectstance2_hitParry2Medium2);
		// Only the FuryCCM1 start member is added here. The FuryCCM2 combo members and FuryCCM3End
		// are added much further down.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM1Startstance3_FuryCCM1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3DashQuickBackwardstance3_dashQuick4Backward);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ComboAstance1_ComboA);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot1stance1_SwipeShotInOut1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot1stance1_SwipeShotInOut2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot1stance1_SwipeShotInOut3End);
		// The BlastShot end member is added before the BlastShot start member. The idle variants
		// for this move come later as the separate singles BlastShot2IdleA and BlastShot2IdleB.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1BlastShot3Endstance1_BlastShot3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1BlastShot1Startstance1_BlastShot1Start);
		// The first left and right dash-shoot groups for Stance1 carry no trailing digit. Versions
		// 2 and 3 of these groups, added elsewhere, use the digits 3 and 4.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft1stance1_dash2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft1stance1_dash2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft1stance1_dash2Left3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight1stance1_dash3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight1stance1_dash3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight1stance1_dash3Right3End);
		// The 360Shot1 group has the usual three parts: start, idle and end.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Shot1stance1_360Shot1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Shot1stance1_360Shot2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Shot1stance1_360Shot3End);
		// The second left and right dash-shoot groups for Stance1 both use member names ending in
		// 3.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft2stance1_dash2Left1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft2stance1_dash2Left2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootLeft2stance1_dash2Left3End3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight2stance1_dash3Right1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight2stance1_dash3Right2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashShootRight2stance1_dash3Right3End3);
		// The 360LaserLeft group has four members: a start, a shot, an idle and an end. The
		// 360LaserRight and FuryArena1 groups follow the same four-part pattern.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserLeftstance1_360LaserLeft1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserLeftstance1_360LaserLeft2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserLeftstance1_360LaserLeft2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserLeftstance1_360LaserLeft3End);
		// In SwipeShot3, the start and idle members are named SwipeShotIn, but the end member is
		// named LaserSwipe3End. The names are used here as they stand.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot3stance1_SwipeShotIn1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot3stance1_SwipeShotIn2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot3stance1_LaserSwipe3End);
		// 360Grenade2 uses members ending in 2. The 360Grenade1 group is added later with no
		// trailing digit.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Grenade2stance1_GrenadeShot3601Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Grenade2stance1_GrenadeShot3602Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Grenade2stance1_GrenadeShot3603End2);
		// The Stance2 AngularWaveA move is added as a three-part group.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2AngularWaveAstance2_AngularWave1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2AngularWaveAstance2_AngularWave2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2AngularWaveAstance2_AngularWave3End);
		// OverLoad1 is a single, and the ShockWave1 group that follows uses Jump member names.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2OverLoad1stance2_Overload);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ShockWave1stance2_Jump1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ShockWave1stance2_Jump2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ShockWave1stance2_Jump3End);
		// 360LaserRight has four parts, matching the layout of 360LaserLeft.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserRightstance1_360LaserRight1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserRightstance1_360LaserRight2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserRightstance1_360LaserRight2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360LaserRightstance1_360LaserRight3End);
		// JumpCloser1 uses members ending in 3 and JumpCloser2 uses members ending in 2. The
		// single OverLoad2 entry sits between them.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2JumpCloser1stance2_Jump1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2JumpCloser1stance2_Jump2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2JumpCloser1stance2_Jump3End3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2OverLoad2stance2_Overload2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2JumpCloser2stance2_Jump1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2JumpCloser2stance2_Jump2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2JumpCloser2stance2_Jump3End2);
		// Stance2Guard2 contributes only an end member here, while Stance2Guard1 contributes only
		// an idle member a little further down.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2Guard2stance2_guard3End);
		// The first Stance3 fury-arena group has four parts and uses the 360LaserLR member names.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena1stance3_360LaserLR1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena1stance3_360LaserLR2Shot);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena1stance3_360LaserLR2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena1stance3_360LaserLR3End);
		// FuryArena3, FuryArena4 and FuryArena2 are added in that order. Their members end in 2, 3
		// and no digit respectively.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena3stance3_FuryArena1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena3stance3_FuryArena2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena3stance3_FuryArena3End2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena4stance3_FuryArena1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena4stance3_FuryArena2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena4stance3_FuryArena3End3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena2stance3_FuryArena1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena2stance3_FuryArena2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryArena2stance3_FuryArena3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2Guard1stance2_guard2Idle);
		// The center teleport is a Stance3 single with no start or end parts.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3TeleportCenterstance3_TeleportCenter);
		// The GrenadeShot group uses BlastShot member names ending in 2.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GrenadeShotstance1_BlastShot1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GrenadeShotstance1_BlastShot2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1GrenadeShotstance1_BlastShot3End2);
		// The laser shot and alternate swipe shot are three-part Stance1 groups.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserShotstance1_LaserShot1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserShotstance1_LaserShot2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserShotstance1_LaserShot3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot2stance1_SwipeShotInAlternate1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot2stance1_SwipeShotInAlternate2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeShot2stance1_SwipeShotInAlternate3End);
		// The dash grab is a three-part group, followed by a single Stance1 parry counter-attack
		// entry.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashGrabstance1_dashGrab1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashGrabstance1_dashGrab2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashGrabstance1_dashGrab3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ParryCounterAttackBstance1_Parry4CounterAtkA);
		// 360Grenade1 adds members without a trailing digit, which pairs it by name with the
		// 360Grenade2 group added earlier.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Grenade1stance1_GrenadeShot3601Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Grenade1stance1_GrenadeShot3602Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1360Grenade1stance1_GrenadeShot3603End);
		// The ShotGun360 group reuses 360LaserLeft member names with a trailing 2.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ShotGun360stance1_360LaserLeft1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ShotGun360stance1_360LaserLeft2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ShotGun360stance1_360LaserLeft3End2);
		// This block holds Stance2 combo and attack singles. AngularComboA and AngularComboB are
		// added later, after the quick dashes.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2AngularComboCstance2_AngularComboC);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashAttackBstance2_DashAtkB);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashAttackCstance2_DashAtkC);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2SwipeComboCstance2_SwipeComboC);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ParryCounterAttackDstance2_Parry4CounterAtkD);
		// Only the ChainCrush start member is added here. The matching idle and end members come
		// much later under the ChainCrush2idle1 and ChainCrush3End1 prefixes.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrush1Start1stance2_ChainCrush1Start);
		// The two BlastShot idle variants are separate singles, with the second ending in 3.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1BlastShot2IdleAstance1_BlastShot2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1BlastShot2IdleBstance1_BlastShot2Idle3);
		// Quick dashes are added in three directions for each of Stance1 and Stance2. Stance3 gets
		// only the backward quick dash, which was added earlier.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashQuickBackwardstance1_dashQuick4Backward);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashQuickLeftstance1_dashQuick2Left);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashQuickRightstance1_dashQuick3Right);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashQuickBackwardstance2_dashQuick4Backward);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashQuickLeftstance2_dashQuick2Left);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashQuickRightstance2_dashQuick3Right);
		// The remaining angular combos are added B then A, followed by the Stance1 ShotgunComboB
		// single.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2AngularComboBstance2_AngularComboB);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2AngularComboAstance2_AngularComboA);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ShotgunComboBstance1_ShotgunComboB);
		// A death taunt is added for all three stances. Up and down taunts are added for Stance1
		// and Stance2, and the welcome taunt for Stance1 only.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2TauntDeathstance2_tauntDeath);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1TauntDeathstance1_tauntDeath);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3TauntDeathstance3_tauntDeath);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2TauntDownstance2_tauntDown);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2TauntUpstance2_tauntUp);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1TauntUpstance1_tauntUp);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1TauntDownstance1_tauntDown);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1TauntWelcomestance1_tauntWelcome);
		// This block adds swipe slash and swipe combo singles across both stances, ending with the
		// Stance2 chain-swipe entry that uses the ShockWave member.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1SwipeSlashAstance1_SwipeSlashA);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2SwipeComboAstance2_SwipeComboA);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2SwipeSlashBstance2_SwipeSlashB);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainSwipeCCMstance2_ShockWave);
		// ShotgunComboA and DashAttackA are Stance1 singles whose other lettered variants are
		// added elsewhere.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ShotgunComboAstance1_ShotgunComboA);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1DashAttackAstance1_DashAtkA);
		// The left and right OutOfCorner groups for Stance1 use members ending in 2. The Stance2
		// groups that follow carry no digit.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LeftOutOfCornerstance1_dash2Left1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LeftOutOfCornerstance1_dash2Left2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LeftOutOfCornerstance1_dash2Left3End2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1RightOutOfCornerstance1_dash3Right1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1RightOutOfCornerstance1_dash3Right2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1RightOutOfCornerstance1_dash3Right3End2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2RightOutOfCornerstance2_dash3Right1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2RightOutOfCornerstance2_dash3Right2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2RightOutOfCornerstance2_dash3Right3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2LeftOutOfCornerstance2_dash2Left1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2LeftOutOfCornerstance2_dash2Left2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2LeftOutOfCornerstance2_dash2Left3End);
		// The chain-crush swipe is a single, and ChainCrush3End1 completes the ChainCrush sequence
		// whose start was added earlier.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainSwipe2stance2_ChainCrushSwipe);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrush3End1stance2_ChainCrush3End);
		// The five FuryCCM2 combo entries, lettered A through E, are each added as a single.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM2ComboAstance3_FuryCCM2ComboA);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM2ComboBstance3_FuryCCM2ComboB);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM2ComboCstance3_FuryCCM2ComboBurst);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM2ComboDstance3_FuryCCM2ComboSwipe);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM2ComboEstance3_FuryCCM2ComboFinal);
		// The LaserSwipe group uses SwipeShotOut member names, and the 180Grenade group after it
		// has three parts.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserSwipestance1_SwipeShotOut1Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserSwipestance1_SwipeShotOut2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1LaserSwipestance1_SwipeShotOut3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1180Grenadestance1_GrenadeShot1801Start);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1180Grenadestance1_GrenadeShot1802Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1180Grenadestance1_GrenadeShot1803End);
		// ChainCrush2idle1 contributes two idle members, one with a trailing 2. The ChainCrushCCM
		// group after it uses members ending in 3.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrush2idle1stance2_ChainCrush2Idle);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrush2idle1stance2_ChainCrush2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrushCCMstance2_ChainCrush1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrushCCMstance2_ChainCrush2Idle3);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ChainCrushCCMstance2_ChainCrush3End3);
		// FuryCCM3End is followed by two parry counter-attack singles, one for each stance.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance3FuryCCM3Endstance3_FuryCCM3End);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2ParryCounterAttackCstance2_Parry4CounterAtkC);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance1ParryCounterAttackAstance1_Parry4CounterAtkB);
		// This is the final group. A new entry appended after it still runs after the base setup,
		// keeping the base-first order intact.
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashShootRight1stance2_dash3Right1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashShootRight1stance2_dash3Right2Idle2);
		AddState(UnitySingleton<HashManager>.Instance.SAvengerStance2DashShootRight1stance2_dash3Right3End2);
	}
	#endregion
}
