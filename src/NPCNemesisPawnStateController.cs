/*
 * Fills this NPC's state set when the AI pawn state controller asks for it. InitPawnStates first
 * lets the base controller add its own states, then passes each key to AddState, reading every key
 * from a field of the HashManager singleton. Nothing is stored or computed here, so the only
 * dependency between the two steps is that the base call runs first. The keys are roughly grouped
 * by stance and move, with multi-phase moves listed phase by phase. One naming scheme runs through
 * them: a Stance1, Stance2 or Stance3 marker, then a move name, then a phase suffix such as
 * 1start, 2idle or 3end.
 */
using UnityEngine;

/// <summary>
/// Specialises AIPawnStateController for the Nemesis NPC. It declares no fields and overrides only
/// InitPawnStates, so everything else it does comes from the base class.
/// </summary>
public class NPCNemesisPawnStateController : AIPawnStateController
{
	/// <summary>
	/// Builds the full state set for this pawn: the base states, then the Nemesis keys below. Each
	/// key is fetched through UnitySingleton&lt;HashManager&gt;.Instance when the call runs, so
	/// HashManager's instance must be reachable whenever this method is invoked. Adding a Nemesis
	/// state takes two edits: a field on HashManager and an AddState line here. A key with no line
	/// here is never passed to this controller's AddState.
	/// </summary>
	public override void InitPawnStates()
	{
		// Runs before any Nemesis key is added, so the base controller's states are registered
		// first. Dropping this call would leave this pawn with only the keys listed below.
		base.InitPawnStates();
		// SGrabNemesis keys: one Jump chain (Jump1, Jump1Success, Jump2) and one Rush chain
		// (Rush1, Rush1Success, Rush2, Rush2Success, Rush3). Jump2 and Rush3 are the only steps
		// here with no Success key.
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisJump1);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisJump1Success);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisJump2);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisRush1);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisRush1Success);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisRush2);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisRush2Success);
		AddState(UnitySingleton <HashManager>.Instance.SGrabNemesisRush3);
		// Alternate Stance1 idle. The basic and other Stance1 idles are added further down, at the
		// stance1_idle and stance1_idle2 keys.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1IdleAltIdlestance1_idleAlt);
		// Stance1 HideAndSeek keys. The Flee side has three phases (1Start, plain, 3End); the Show
		// side that follows has only a plain key and a 3end key, with no start phase.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1HideAndSeekFleestance1_move12m1Forward1StartFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1HideAndSeekFleestance1_move12m1ForwardFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1HideAndSeekFleestance1_move12m1Forward3EndFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1HideAndSeekShowstance1_move12m1ForwardShow);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1HideAndSeekShowstance1_move12m1Forward3endShow);
		// Stance2 HideAndSeek keys, laid out the same way as the Stance1 block above: three Flee
		// phases, then two Show phases.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2HideAndSeekFleestance2_move12m1Forward1startFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2HideAndSeekFleestance2_move12m1ForwardFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2HideAndSeekFleestance2_move12m1Forward3endFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2HideAndSeekShowstance2_move12m1ForwardShow);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2HideAndSeekShowstance2_move12m1Forward3endShow);
		// Stance3 HideAndSeek Flee phases, keyed on move5m where Stance1 and Stance2 use move12m.
		// The matching Show keys come after the two Stance2 entries below.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3HideAndSeekFleestance3_move5m1Forward1startFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3HideAndSeekFleestance3_move5m1ForwardFlee);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3HideAndSeekFleestance3_move5m1Forward3endFlee);
		// These two Stance2 keys sit inside the Stance3 HideAndSeek block. The list is not grouped
		// strictly by stance, so search the whole method before adding a key that may already be
		// present.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ScythSlashFrontRight330stance2_scytheSlashFrontRight330);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2BasicRepelDefensestance2_repel);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3HideAndSeekShowstance3_move5m1ForwardShow);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3HideAndSeekShowstance3_move5m1Forward3endShow);
		// Guard and parry keys for stances 2 and 3. The Stance2 parry has three phases
		// (parry1start, parry2idle, parry3end). The Stance2 guard idle is added after them, at
		// S2Guardstance2_guard2idle.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisS2EndGuardstance2_guard3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisS3Guardstance3_guard2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisS3EndGuardstance3_guard3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisS2EndGuardstance2_guard3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Parrystance2_parry1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Parrystance2_parry2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Parrystance2_parry3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisS2Guardstance2_guard2idle);
		// Stance2 FrenzyFire, three phases, all carrying the _BLM suffix. Stance1 and Stance3 have
		// their own FrenzyFire blocks without that suffix further down.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2FrenzyFirestance2_gunBackAndForth1Start_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2FrenzyFirestance2_gunBackAndForth2Shot_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2FrenzyFirestance2_gunBackAndForth3End_BLM);
		// Stance2 BasicRoll has only a start key and an idle key here, with no end phase. The
		// Stance1 and Stance3 BasicRoll keys below follow the same two-phase pattern.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2BasicRollstance2_move12m1Forward1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2BasicRollstance2_move12m1Forward2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1IdleBasicIdlestance1_idle);
		// Stance3 DashContact, a start key and an idle key, then Stance3's repel defence. The
		// Stance1 and Stance2 repel keys are added in other places in the list.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashContactstance3_dash1Forward1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashContactstance3_dash1Forward2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3BasicRepelDefensestance3_repel);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2IdleBasicIdlestance2_idle);
		// Stance3 FrenzyFire (frenzyFire1start, 2idle, 3end), then the first Stance3 StraightBeam.
		// A second StraightBeam variant, straightBeam2, is the last key in the method.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3FrenzyFirestance3_frenzyFire1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3FrenzyFirestance3_frenzyFire2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3FrenzyFirestance3_frenzyFire3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3StraightBeamstance3_straightBeam);
		// Stance3 GrabRush start and idle keys. They sit apart from the SGrabNemesisRush keys at
		// the top.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabRushgrabNemesisRush0Run17m1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabRushgrabNemesisRush0Run17m2Idle);
		// One CyberBait key and one Flagstone key per stance, in stance order 1, 2, 3. All six use
		// the move2m names.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1CyberBaitAttackstance1_move2mCyberBait);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1FlagstoneAttackstance1_move2mFlagStone);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2CyberBaitAttackstance2_move2mCyberBait);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2FlagstoneAttackstance2_move2mFlagStone);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3CyberBaitAttackstance3_move2mCyberBait);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3FlagstoneAttackstance3_move2mFlagStone);
		// Stance3 side dashes, Right then Left, each with start, idle and end keys. Note the
		// numbering in the names: dash3Right and dash2Left.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashRightstance3_dash3Right1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashRightstance3_dash3Right2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashRightstance3_dash3Right3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashLeftstance3_dash2Left1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashLeftstance3_dash2Left2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashLeftstance3_dash2Left3end);
		// Stance2 backward dash (dash4Backward, Start, Idle and End), followed by the Stance2
		// taunt, keyed stance2_mock.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2DashBackwardstance2_dash4Backward1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2DashBackwardstance2_dash4Backward2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2DashBackwardstance2_dash4Backward3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Tauntstance2_mock);
		// Stance3 parry, three phases, matching the Stance2 parry block above.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Parrystance3_parry1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Parrystance3_parry2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Parrystance3_parry3end);
		// Laser swipe and gun-shot keys for stances 1 and 2. The Stance2 GunShotLookAt group has a
		// start key, the stance2_string key and an end key, and no separate shot key.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeRLstance1_simpleSwipeRL_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunShotLookAtstance2_gunShot1startLookat_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunShotLookAtstance2_string);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunShotLookAtstance2_gunShot4endLookat_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeRLstance2_simpleSwipeRL_BLM);
		// Stance2 scythe keys: two SlashComboWave keys (RtoL, then LtoR) and one SlashWave key.
		// The Stance2 LR laser swipe key is added last in this group.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2SlashComboWave1stance2_scytheSwipeRtoL);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2SlashComboWave2stance2_scytheSwipeLtoR);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2SlashWavestance2_SlashWave1);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeLRstance2_simpleSwipeLR_BLM);
		// Fury laser-swipe keys. The Start key is added after the two idle keys (LR and RL), and
		// the End key is added only after the ShockWave and MadnessFire keys. Look these up by
		// name, not by position.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisFuryLaserSwipeLRstance3_swipeBeamWideLR2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisFuryLaserSwipeRLstance3_swipeBeamWideRL2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisFuryLaserSwipeStartstance3_swipeBeamWideRL1Start);
		// A Stance3 ShockWave key, then the Stance3 Fury MadnessFire phases, Start, Idle and End.
		// The plain Stance3 ShockWave key is added separately near the end.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3CCMShockWavestance3_ShockWave2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Furystance3_MadnessFire1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Furystance3_MadnessFire2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Furystance3_MadnessFire3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisFuryLaserSwipeEndstance3_swipeBeamWideLR3End);
		// Stance2 GunCharged has four phases, start, idle, shot and end, all with _BLM. The
		// Stance1 and Stance3 GunCharged blocks have the same four phases without that suffix.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunChargedstance2_gunCharged1start_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunChargedstance2_gunCharged2idle_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunChargedstance2_gunCharged3shot_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2GunChargedstance2_gunCharged4end_BLM);
		// Stance3 strafes over move5m, Left then Right, each with start, idle and end. The group
		// names carry the spelling Starfe, which must be matched exactly when referring to these
		// fields.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Move5mStarfeLeftstance3_move5m2StrafeLeft1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Move5mStarfeLeftstance3_move5m2StrafeLeft2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Move5mStarfeLeftstance3_move5m2StrafeLeft3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Move5mStarfeRightstance3_move5m3StrafeRight1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Move5mStarfeRightstance3_move5m3StrafeRight2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Move5mStarfeRightstance3_move5m3StrafeRight3end);
		// One CCMIdle key per stance, all named idle2. Together with the basic and alternate
		// idles, each stance has more than one idle key in this list.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1IdleCCMIdlestance1_idle2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2IdleCCMIdlestance2_idle2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3IdleCCMIdlestance3_idle2);
		// BasicRoll start and idle keys for Stance3 (move5m) and Stance1 (move12m), the same
		// two-phase pattern as the Stance2 BasicRoll above.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3BasicRollstance3_move5m1Forward1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3BasicRollstance3_move5m1Forward2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1BasicRollstance1_move12m1Forward1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1BasicRollstance1_move12m1Forward2idle);
		// BackwardRoll keys for Stance2, then Stance1, each with start, idle and end over
		// move12m6Backward. The Stance3 BackwardRoll uses move5m4Backward and is added further
		// down.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2BackwardRollstance2_move12m6Backward1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2BackwardRollstance2_move12m6Backward2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance2BackwardRollstance2_move12m6Backward3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1BackwardRollstance1_move12m6Backward1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1BackwardRollstance1_move12m6Backward2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance1BackwardRollstance1_move12m6Backward3end);
		// Single-key moves: the Stance3 mock idle and the quick backward dashes for Stances 2 and
		// 1. The Stance3 quick back dash is added with the other quick dashes below.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3IdleMockstance3_mock);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2DashQuickBackstance2_dashQuick4Backward);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1DashQuickBackstance1_dashQuick4Backward);
		// ForwardOOC for each stance in order 1, 2, 3, each with three phases. Only the Stance3
		// keys end in an extra 2 (dash1Forward1start2 and so on).
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1ForwardOOCstance1_dash1Forward1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1ForwardOOCstance1_dash1Forward2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1ForwardOOCstance1_dash1Forward3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ForwardOOCstance2_dash1Forward1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ForwardOOCstance2_dash1Forward2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ForwardOOCstance2_dash1Forward3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3ForwardOOCstance3_dash1Forward1start2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3ForwardOOCstance3_dash1Forward2idle2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3ForwardOOCstance3_dash1Forward3end2);
		// Stance3 BackwardRoll, three phases over move5m4Backward, closing out the roll keys.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3BackwardRollstance3_move5m4Backward1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3BackwardRollstance3_move5m4Backward2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisGapCloserStance3BackwardRollstance3_move5m4Backward3end);
		// Stance1 LaserCutDT, three phases on gunUpDown30m_BLM. The single-key LaserDT variants
		// for each stance appear later.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserCutDTstance1_gunUpDown30m_BLM_1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserCutDTstance1_gunUpDown30m_BLM_2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserCutDTstance1_gunUpDown30m_BLM_3End);
		// Quick side and back dashes. Stance1 has right and left, Stance2 has left and right, and
		// Stance3 has right, back and left. All of them are single-phase keys.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1DashQuickRightstance1_dashQuick3Right);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1DashQuickLeftstance1_dashQuick2Left);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2DashQuickLeftstance2_dashQuick2Left);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2DashQuickRightstance2_dashQuick3Right);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashQuickRightstance3_dashQuick3Right);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashQuickBackstance3_dashQuick4Backward);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DashQuickLeftstance3_dashQuick2Left);
		// Stance1 FrenzyFire (three phases), then Stance1 GunCharged (four phases: start, idle,
		// shot, end).
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1FrenzyFirestance1_frenzyFire1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1FrenzyFirestance1_frenzyFire2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1FrenzyFirestance1_frenzyFire3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunChargedstance1_gunCharged1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunChargedstance1_gunCharged2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunChargedstance1_gunCharged3shot);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunChargedstance1_gunCharged4end);
		// Stance1 HeadRush, then the Stance1 LaserSwipeCut keys, RL first and then LR, each with
		// _BLM 1Start, 2Idle and 3End.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1HeadRushstance1_headRush);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeCutRLstance1_simpleSwipeRL_BLM_1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeCutRLstance1_simpleSwipeRL_BLM_2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeCutRLstance1_simpleSwipeRL_BLM_3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeCutLRstance1_simpleSwipeLR_BLM_1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeCutLRstance1_simpleSwipeLR_BLM_2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserSwipeCutLRstance1_simpleSwipeLR_BLM_3End);
		// Stance1 strafes over move12m, Left (move12m2) then Right (move12m4), three phases each,
		// with the same Starfe spelling as the Stance3 strafes.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Move12mStarfeLeftstance1_move12m2StrafeLeft1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Move12mStarfeLeftstance1_move12m2StrafeLeft2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Move12mStarfeLeftstance1_move12m2StrafeLeft3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Move12mStarfeRightstance1_move12m4StrafeRight1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Move12mStarfeRightstance1_move12m4StrafeRight2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Move12mStarfeRightstance1_move12m4StrafeRight3end);
		// A Stance2 scythe slash and the Stance1 SwipeSlashA key, whose field name ends in
		// stance1_burningGround.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ScytheSlash240stance2_scytheSlash240);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1SwipeSlashAstance1_burningGround);
		// Stance2 LaserSwipeCut, LR first and then RL, three phases each. This is the reverse of
		// the Stance1 order above.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeCutLRstance2_simpleSwipeLR_BLM_1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeCutLRstance2_simpleSwipeLR_BLM_2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeCutLRstance2_simpleSwipeLR_BLM_3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeCutRLstance2_simpleSwipeRL_BLM_1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeCutRLstance2_simpleSwipeRL_BLM_2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserSwipeCutRLstance2_simpleSwipeRL_BLM_3End);
		// Stance2 strafes over move12m, Left then Right, three phases each, mirroring the Stance1
		// strafe block.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Move12mStarfeLeftstance2_move12m2StrafeLeft1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Move12mStarfeLeftstance2_move12m2StrafeLeft2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Move12mStarfeLeftstance2_move12m2StrafeLeft3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Move12mStarfeRightstance2_move12m4StrafeRight1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Move12mStarfeRightstance2_move12m4StrafeRight2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2Move12mStarfeRightstance2_move12m4StrafeRight3end);
		// Stance3 claws combo, then taunts for Stances 3 and 1, then the Stance2 parry
		// counter-attack (parry4HitCounterAtk). The Stance3 counter-attack appears further down.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3ClawsCombostance3_clawsCombo);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3Tauntstance3_mock2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1Tauntstance1_mock);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ParrCounterAtkstance2_parry4HitCounterAtk);
		// Stance3 fury and idle keys. TeleportFury has three keys in the order furyTaunt1,
		// furyTauntIdle1, furyTaunt2, while furyTaunt3 belongs to IdleFuryMock.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3IdleFuryMockstance3_furyTaunt3);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3IdleBasicIdlestance3_idle1);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3TeleportFurystance3_furyTaunt1);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3TeleportFurystance3_furyTauntIdle1);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3TeleportFurystance3_furyTaunt2);
		// Stance2 ScythComboA, then the Stance1 GunShotLookat keys: a start key, gunShot3shot and
		// an end key, with no idle key.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ScythComboAstance2_scytheComboA);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunShotLookatstance1_gunShot1startLookat_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunShotLookatstance1_gunShot3shot);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1GunShotLookatstance1_gunShot4endlookat_BLM);
		// One LaserDT key for each of Stances 1 and 2, on gunUpDown30m_BLM. The Stance3 LaserDT
		// key is added after its GunShotLookat group.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LaserDTstance1_gunUpDown30m_BLM);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LaserDTstance2_gunUpDown30m_BLM);
		// Stance3 GunShotLookat has two shot keys, gunShot3shot and gunShot3shot2, between its
		// start and end keys. Unlike the Stance1 and Stance2 groups, none of these names carries
		// _BLM.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunShotLookatstance3_gunShot1startLookat);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunShotLookatstance3_gunShot3shot);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunShotLookatstance3_gunShot3shot2);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunShotLookatstance3_gunShot4endLookat);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3LaserDTstance3_gunUpDown30m_BLM);
		// Stance2 scythe combo B, the Stance1 repel (completing repel keys for all three stances),
		// a Stance2 vertical scythe slash and the Stance3 parry counter-attack.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ScythComboBstance2_scytheComboB);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1BasicRepelDefensestance1_repel);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ScythSlashVerticalFrontBackstance2_scytheSlashVerticalFrontBack);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3ParrCounterAtkstance3_parry4HitCounterAtk);
		// OutOfCorner keys. Stance1 lists Right then Left, Stance2 Left then Right, and Stance3
		// Right then Left. Each side has Start, Idle and End keys.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1RightOutOfCornerstance1_OutOfCornerRight1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1RightOutOfCornerstance1_OutOfCornerRight2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1RightOutOfCornerstance1_OutOfCornerRight3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LeftOutOfCornerstance1_OutOfCornerLeft1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LeftOutOfCornerstance1_OutOfCornerLeft2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance1LeftOutOfCornerstance1_OutOfCornerLeft3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LeftOutOfCornerstance2_OutOfCornerLeft1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LeftOutOfCornerstance2_OutOfCornerLeft2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2LeftOutOfCornerstance2_OutOfCornerLeft3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2RightOutOfCornerstance2_OutOfCornerRight1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2RightOutOfCornerstance2_OutOfCornerRight2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2RightOutOfCornerstance2_OutOfCornerRight3End);
		// Only the Stance3 corner fields use the GetOutOfCorner spelling with lowercase phase
		// names. Stances 1 and 2 use OutOfCorner with capitalised phases.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3RightOutOfCornerstance3_GetOutOfCornerRight1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3RightOutOfCornerstance3_GetOutOfCornerRight2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3RightOutOfCornerstance3_GetOutOfCornerRight3end);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3LeftOutOfCornerstance3_GetOutOfCornerLeft1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3LeftOutOfCornerstance3_GetOutOfCornerLeft2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3LeftOutOfCornerstance3_GetOutOfCornerLeft3end);
		// Stance2 scythe combo C, then Stance3 BackForth (gunBackAndForth Start, Idle, End), then
		// the Stance3 claws combos B and C.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance2ScythComboCstance2_scytheComboC);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3BackForthstance3_gunBackAndForth1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3BackForthstance3_gunBackAndForth2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3BackForthstance3_gunBackAndForth3End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3StretchClawsComboBstance3_clawsComboB);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3DoubleSlapComboCstance3_clawsComboC);
		// Stance3 GunCharged, four phases. The start field is spelled gunCharge1start, without the
		// d that the other three phases have.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunChargedstance3_gunCharge1start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunChargedstance3_gunCharged2idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunChargedstance3_gunCharged3shot);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GunChargedstance3_gunCharged4end);
		// Stance3 ShockWave, then the five GrabJump keys: 1Start, 2Idle, 3Jump1Start, 3Jump2End
		// and 4Dodged. The 4Dodged key has no counterpart in the GrabRush pair.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3ShockWavestance3_ShockWave);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabJumpgrabNemesisJump0_1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabJumpgrabNemesisJump0_2Idle);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabJumpgrabNemesisJump0_3Jump1Start);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabJumpgrabNemesisJump0_3Jump2End);
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3GrabJumpgrabNemesisJump0_4Dodged);
		// Second Stance3 straight-beam key, straightBeam2 under CCMFury. It is the last key added,
		// so anything this method registers is in place once this call returns.
		AddState(UnitySingleton <HashManager>.Instance.SNemesisStance3CCMFuryStraightBeamstance3_straightBeam2);
	}
}
