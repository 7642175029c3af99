/*
 * Registers every state that this NPC's pawn state controller adds on top of its AI base class.
 * InitPawnStates overrides the AIPawnStateController hook. It first runs the inherited
 * registration through base.InitPawnStates, then hands 268 values read from the HashManager
 * singleton to AddState, one call per line, in the order listed. The class declares no fields of
 * its own, so everything it contributes goes through AddState in the base class. The method never
 * selects, enters or leaves a state; it only declares the set.
 */
using UnityEngine;

/// <summary>
/// The class body is this single override, so every other behaviour of the controller comes
/// unchanged from AIPawnStateController.
/// </summary>
public class NPCBernardPawnStateController : AIPawnStateController
{

	/// <summary>
	/// Because the base call below compiles, the inherited InitPawnStates has a body. This override
	/// extends that body and does not replace it.
	/// </summary>
	public override void InitPawnStates ()
	{
		// This call runs before any of this class's AddState calls, so the inherited registration
		// always happens first. Removing it would skip whatever the base method does, not just
		// change the order.
		base.InitPawnStates ();
		// Each line looks up UnitySingleton<HashManager>.Instance again instead of caching it in a
		// local, and each line reads a member of that instance. The instance must therefore be
		// non-null by the time this method runs. To register a new state, give HashManager the
		// member and add a call here; the compiler rejects any member name that HashManager does
		// not declare. This first block, down to SDead, uses names without the Bernard prefix that
		// the later entries carry.
		AddState (UnitySingleton<HashManager>.Instance.SGroundHit);
		AddState (UnitySingleton<HashManager>.Instance.SGroundIdle);
		AddState (UnitySingleton<HashManager>.Instance.SGroundStandUp);
		// The grab entries run Grab0Hit, Grab0Direct, then Grab1 to Grab3, and then only
		// Grab1Success and Grab2Success. The list has no Grab3Success entry.
		AddState (UnitySingleton<HashManager>.Instance.SGrab0Hit);
		AddState (UnitySingleton<HashManager>.Instance.SGrab0Direct);
		AddState (UnitySingleton<HashManager>.Instance.SGrab1);
		AddState (UnitySingleton<HashManager>.Instance.SGrab2);
		AddState (UnitySingleton<HashManager>.Instance.SGrab3);
		AddState (UnitySingleton<HashManager>.Instance.SGrab1Success);
		AddState (UnitySingleton<HashManager>.Instance.SGrab2Success);
		AddState (UnitySingleton<HashManager>.Instance.SDying);
		AddState (UnitySingleton<HashManager>.Instance.SDead);
		// These parry and sword-charge entries also lack the Bernard prefix. SswordCharge4Feint is
		// listed before the two 3Atk entries, so the call order here does not follow the numbers
		// in the names.
		AddState (UnitySingleton<HashManager>.Instance.SParryStart);
		AddState (UnitySingleton<HashManager>.Instance.SParryIdle);
		AddState (UnitySingleton<HashManager>.Instance.SParryEnd);
		AddState (UnitySingleton<HashManager>.Instance.SswordCharge1Start);
		AddState (UnitySingleton<HashManager>.Instance.SswordCharge2Idle);
		AddState (UnitySingleton<HashManager>.Instance.SswordCharge4Feint);
		AddState (UnitySingleton<HashManager>.Instance.SswordCharge3Atk1Start);
		AddState (UnitySingleton<HashManager>.Instance.SswordCharge3Atk2Idle);
		// From here on every name starts with SBernard, except the stance1ShootPattern1C group
		// further down, which uses a lower-case stance1 after the prefix. Many actions are
		// registered as consecutive Start, Idle and End entries, as in the jump gap closer that
		// follows this run entry.
		AddState (UnitySingleton<HashManager>.Instance.SBernardRunGapCloserrun);
		AddState (UnitySingleton<HashManager>.Instance.SBernardJumpGapCloserjumpGapCloserStart);
		AddState (UnitySingleton<HashManager>.Instance.SBernardJumpGapCloserjumpGapCloserIdle);
		AddState (UnitySingleton<HashManager>.Instance.SBernardJumpGapCloserjumpGapCloserEnd);
		AddState (UnitySingleton<HashManager>.Instance.SBernardIdleTaunt2taunt2LaughDie);
		AddState (UnitySingleton<HashManager>.Instance.SBernardIdleTaunt1taunt1ComeOn);
		AddState (UnitySingleton<HashManager>.Instance.SBernardIdleBasicIdleidle);
		// The simple parry set jumps from 2Idle to 5End in its names and has no entries numbered 3
		// or 4.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParrySimpleparry1Start);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParrySimpleparry2Idle);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParrySimpleparry5End);
		AddState (UnitySingleton<HashManager>.Instance.SBernardDashGapCloserForwarddashStart);
		AddState (UnitySingleton<HashManager>.Instance.SBernardDashGapCloserForwarddashIdle);
		AddState (UnitySingleton<HashManager>.Instance.SBernardDashGapCloserForwarddashEnd);
		// The Stance1 taunt entries reuse the taunt1ComeOn and taunt2LaughDie names of the idle
		// taunts above, each with a trailing 1, so each pair is two separate registrations.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TauntComeOn1taunt1ComeOn1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TauntDeath1taunt2LaughDie1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ChargedShootEnd1gun1Charge3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardIdleSwordReadyswordIdleReady);
		// The first of three ParryReflect sets, each a repelGuard Start, Idle and End triplet.
		// Sets 2 and 3 appear further down, with set 3 listed before set 2.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect1repelGuard1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect1repelGuard2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect1repelGuard3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashShootLeft1gun2ShotJumpLeft1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashShootRight1gun2ShotJumpRight1);
		// Several sword-charge patterns register only a charge1Start and a charge3Atk entry and
		// have no idle between them. The trailing digit differs per pattern, 1 here and 3, 4, 6,
		// 2, 5 and 9 elsewhere, which keeps each entry a separate HashManager member.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern1AswordCharge1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern1AswordCharge3Atk1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern1BswordSlowSlash180_1);
		// The teleport sets, Around, Center, Close, OutOfCorner and later Far, Near and South,
		// each add a dash Start, Idle and End triplet. The trailing digits 1 to 8 are the only
		// thing separating their dash names.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportArounddash1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportArounddash2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportArounddash3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportCenterdash1Start4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportCenterdash2Idle4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportCenterdash3End4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportClosedash1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportClosedash2Idle3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportClosedash3End3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportOutOfCornerdash1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportOutOfCornerdash2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportOutOfCornerdash3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardDashGapCloserBackwardDashBackward1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardDashGapCloserBackwardDashBackward2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardDashGapCloserBackwardDashBackward3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern2A1swordCharge1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern2A1swordCharge3Atk3);
		// The three quick dashes, Left, Right and Backward, are single entries with no start or
		// end companions.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1QuickDashLeftstance1_dashQuick2Left);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1QuickDashRightstance1_dashQuick3Right);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1QuickDashBackwardstance1_dashQuick4Backward);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashShootLeft2gun2MoveRun2StrafeLeft1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashShootRight2gun2MoveRun3StrafeRight1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMSwipeSlash2sweepInwardBoth1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMSwipeSlash2sweepInwardBoth2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMSwipeSlash2sweepInwardBoth3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboE1swordComboE);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportFardash1Start5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportFardash2Idle5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportFardash3End5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardTeleportGapCloserdash1Start6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardTeleportGapCloserdash2Idle6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardTeleportGapCloserdash3End6);
		// The ParryCounterAttack entries mix sword slashes and parry6HitCounterAtk variants. 2B is
		// listed before 2A, and attack variants 5, 7 and 8 follow later in the list.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack2BswordSlowSlash360_4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack2AswordSlowSlash360_3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack1parry6HitCounterAtk);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack3parry6HitCounterAtk2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashShootLeft4gun2MoveRun2StrafeLeft2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashShootRight4gun2MoveRun3StrafeRight2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMSwipeSlash4swordATKRight1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMSwipeSlash4swordATKLeft1);
		// ShootPattern5B is registered here, but ShootPattern5A, a three-step swordATKFront set,
		// appears much further down. Related patterns are not always kept together.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern5BswordCharge1Start7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern5BswordCharge3Atk7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern5AswordSlowSlash360_6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect3repelGuard1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect3repelGuard2Idle3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect3repelGuard3End3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect2repelGuard1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect2repelGuard2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryReflect2repelGuard3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack5swordATKHorizontal1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern5BswordComboC1);
		// Each swipe-shot set is a Start, Idle and End triplet. The direction part of the name
		// (InOut, LtoR, RtoL) tells the sets apart, and so does the pattern code before it (6A,
		// 6B1, 6B2, 7A and others).
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern6Astance1_SwipeShotInOut1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern6Astance1_SwipeShotInOut2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern6Astance1_SwipeShotInOut3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6B1stance1_SwipeShotLtoR1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6B1stance1_SwipeShotLtoR2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6B1stance1_SwipeShotLtoR3End1);
		// The gun1Charge sets sometimes list Charge1Start, Charge2Idle and Charge3Shot, as here
		// and in CCMPattern6A and ShootPattern6B and 7B. Others list only the start and the shot
		// or end step.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6Agun1Charge1Start8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6Agun1Charge2Idle8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6Agun1Charge3Shot8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6B2stance1_SwipeShotRtoL1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6B2stance1_SwipeShotRtoL2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern6B2stance1_SwipeShotRtoL3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6BswordComboF1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6Agun1Charge1Start9);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6Agun1Charge2Idle9);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6Agun1Charge3Shot9);
		// Four DefenseBullet sets follow: 6A left, 6B right, 7A left and 7B right. Each is a dash
		// Start, Idle and End triplet, giving twelve consecutive entries.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet6AdashLeft1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet6AdashLeft2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet6AdashLeft3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet6BdashRight1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet6BdashRight2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet6BdashRight3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet7AdashLeft1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet7AdashLeft2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet7AdashLeft3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet7BdashRight1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet7BdashRight2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DefenseBullet7BdashRight3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardComboArenaPattern7AswordComboC2);
		// Each Camo set registers two DashBackward steps followed by a dashStart entry whose name
		// ends in grab. The CamoAround set further down instead has a full DashBackward Start,
		// Idle and End triplet.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoCloseDashBackward1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoCloseDashBackward2Idle3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoClosedashStart_grab);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoCenterDashBackward1Start4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoCenterDashBackward2Idle4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoCenterdashStart_grab2);
		// Only the teleport start of ShootPattern8A1 is registered here. Its two idle variants,
		// 12b then 12a, are registered near the end of the method, so one pattern's entries need
		// not sit next to each other in this list.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern8A1StartTeleport1Start12);
		// ParryCounterAttack8 is listed as B, A, C. Each is a single entry: a horizontal sword
		// attack, a counter attack and a combo.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack8BswordATKHorizontal2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack8Aparry6HitCounterAtk3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack8CswordComboC3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboB8swordComboB);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboG1swordComboG);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern2swordSlowSlash360_5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern3BswordComboG2);
		// The ShootPattern3A and 3B teleport triplets are registered in separate places. A single
		// Teleport4Recover entry for pattern 3 appears further down.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3ATeleport1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3ATeleport2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3ATeleport3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern4Agun1Charge1Start6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern4Agun1Charge3Shot6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern4Bgun1Charge1Start7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern4Bgun1Charge3Shot7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern5AswordATKFront1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern5AswordATKFront2Atk1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern5AswordATKFront3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern7Bgun1Charge1Start10);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern7Bgun1Charge2Idle10);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern7Bgun1Charge3Shot10);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportNeardash1Start7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportNeardash2Idle7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportNeardash3End7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern7BswordSlowSlash360_7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern3BswordComboG1);
		// UltraArenaPattern1A and 2A each register a single slow 360 slash. The UltraArenaPattern
		// 3A to 7A teleport triplets are near the end.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern1AswordSlowSlash360_1);
		// ComboK1 and ComboK2 are registered in different spots, and a third ComboK3 entry falls
		// under CCMPattern7A.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboK1swordComboK1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportSouthdash1Start8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportSouthdash2Idle8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1TeleportSouthdash3End8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern5BswordComboJ1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern5BswordComboJ2Atk1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern5BswordComboJ3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttack1swordCharge1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttack1swordCharge3Atk2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboPattern4swordComboG3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern7Astance1_SwipeShotLtoR1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern7Astance1_SwipeShotLtoR2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern7Astance1_SwipeShotLtoR3End2);
		// Only the start of the fury state is registered, as stance1_fury1Start. The FuryEnd
		// entries further down form a separate weakened Start, Idle and End triplet.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1FuryStartstance1_fury1Start);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern1BswordATKFront1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern1BswordATKFront2Atk3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern1BswordATKFront3End3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern1AswordATKFront1Start4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern1AswordATKFront2Atk4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern1AswordATKFront3End4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttack3swordCharge1Start5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttack3swordCharge3Atk5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboK2swordComboK2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3BTeleport1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3BTeleport2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3BTeleport3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboE3swordComboE2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern5AswordATKFront1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern5AswordATKFront2Atk2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern5AswordATKFront3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttack8swordCharge1Start9);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttack8swordCharge3Atk9);
		// This is the one charge set with a Feint step between start and attack. The matching
		// DashAttack8 set just above it has only start and attack.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttackFeint8swordCharge1Start8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttackFeint8swordCharge2Feint8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1DashAttackFeint8swordCharge3Atk8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern6Bgun1Charge1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern6Bgun1Charge2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern6Bgun1Charge3Shot2);
		// Three consecutive weakened entries end the fury state. Their trailing 2 separates them
		// from any other weakened members HashManager may hold.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1FuryEndweakened1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1FuryEndweakened2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1FuryEndweakened3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern2AswordSlowSlash360_2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern2A2swordCharge1Start4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern2A2swordCharge3Atk4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern2Bgun1Charge1Start5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern2Bgun1Charge3Shot5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoAroundDashBackward1Start5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoAroundDashBackward2Idle5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CamoAroundDashBackward3End5);
		// This group mixes directions. It lists SwipeShotLtoR 1Start and 2Idle, then SwipeShotRtoL
		// 2Idle and 3End, all with suffix 3. That gives four entries rather than two full
		// triplets.
		AddState (UnitySingleton<HashManager>.Instance.SBernardstance1ShootPattern1Cstance1_SwipeShotLtoR1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardstance1ShootPattern1Cstance1_SwipeShotLtoR2Idle3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardstance1ShootPattern1Cstance1_SwipeShotRtoL2Idle3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardstance1ShootPattern1Cstance1_SwipeShotRtoL3End3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern3AswordCharge1Start6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern3AswordCharge3Atk6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern3RecoverATeleport4Recover1);
		// CCMPattern8A1 registers a right and a left sword attack, and 8A2 and 8A3 each add one
		// front attack.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern8A1swordATKRight2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern8A1swordATKLeft2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern8A2swordATKFront3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern8A3swordATKFront4);
		// The sweepCrossedOutward set ends with 3End3 while its start and idle end in 1, so its
		// suffixes do not match across the set.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2AsweepCrossedOutward1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2AsweepCrossedOutward2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2AsweepCrossedOutward3End3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern1Bgun1Charge1Start3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern1Bgun1Charge3End3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern1Agun1Charge1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern1Agun1Charge2Shot1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2Bgun1Charge1Start4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2Bgun1Charge3Shot4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern5AswordComboJ1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern5AswordComboJ2Atk2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern5AswordComboJ3End2);
		// The GunUp set is a plain Start, Idle and End triplet, all suffixed 1.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2Cstance1_GunUp1Start1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2Cstance1_GunUp2Idle1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern2Cstance1_GunUp3End1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboBFeint8swordComboBFeint);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern7AswordComboK3);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern7Agun1Charge1Start11);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern7Agun1Charge3Shot11);
		// ComboA1 is a single entry, like the other combo letters B, E, G and K registered above.
		// The B combo also has a separate Feint entry.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ComboAswordComboA1);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6Cstance1_SwipeShotRtoL1Start2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6Cstance1_SwipeShotRtoL2Idle2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1CCMPattern6Cstance1_SwipeShotRtoL3End2);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ParryCounterAttack7swordATKHorizontal3);
		// Five UltraArenaPattern teleport triplets follow, for 3A, 4A, 5A, 6A and 7A, adding
		// fifteen entries. Their trailing numbers run 4, 9, 8, 10, 11 rather than in pattern
		// order.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern3ATeleport1Start4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern3ATeleport2Idle4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern3ATeleport3End4);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern4ATeleport1Start9);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern4ATeleport2Idle9);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern4ATeleport3End9);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern5ATeleport1Start8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern5ATeleport2Idle8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern5ATeleport3End8);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern6ATeleport1Start10);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern6ATeleport2Idle10);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern6ATeleport3End10);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern7ATeleport1Start11);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern7ATeleport2Idle11);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1UltraArenaPattern7ATeleport3End11);
		// These two idle variants belong to the ShootPattern8A1 start registered earlier. b is
		// listed before a.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern8A2IdleBTeleport2Idle12b);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1ShootPattern8A2IdleATeleport2Idle12a);
		// The method ends with three teleport triplets, SpecialArenaPattern4A, 4B and
		// SpecialCCMPattern4A, suffixed 5, 6 and 7. They bring the total after the base call to
		// 268 AddState calls.
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern4ATeleport1Start5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern4ATeleport2Idle5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern4ATeleport3End5);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern4BTeleport1Start6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern4BTeleport2Idle6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialArenaPattern4BTeleport3End6);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern4ATeleport1Start7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern4ATeleport2Idle7);
		AddState (UnitySingleton<HashManager>.Instance.SBernardStance1SpecialCCMPattern4ATeleport3End7);
	}
}
