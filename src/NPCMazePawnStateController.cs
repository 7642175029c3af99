/// <summary>
/// Registers this pawn controller's states by overriding InitPawnStates: the base class's
/// InitPawnStates runs first, then 320 members of the HashManager singleton are passed one by one
/// to the inherited AddState. Data flows in one direction only, from
/// UnitySingleton&lt;HashManager&gt;.Instance into AddState, and nothing else is read or stored
/// here. Calls run in the order listed, so AddState receives the base class's entries first and
/// then these from top to bottom. Whatever AddState does with each value, including equal values
/// arriving twice, is decided by AddState and not by this class.
/// </summary>
public class NPCMazePawnStateController : AIPawnStateController {          
    /// <summary>
    /// Takes no arguments and returns nothing, so its only effect is through the AddState calls
    /// below and through the base implementation. It runs every step each time it is called;
    /// nothing here checks whether it has already run.
    /// </summary>
    public override void InitPawnStates () {
        // Removing this call would skip all of the base class's own initialization, so none of the
        // states it adds would be registered. It must stay before the first AddState below so that
        // the base entries come first in the sequence AddState receives.
        base.InitPawnStates ();

        // This is the first of 320 AddState calls. The call count up to any entry equals that
        // entry's position in the list, so SGapJump is call 1. Every argument is read afresh
        // through UnitySingleton<HashManager>.Instance, so the singleton must be reachable when
        // this method runs.
        AddState(UnitySingleton<HashManager>.Instance.SGapJump);
        // The Guard entries for stance 1 are calls 2 and 3: Idle and then End.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1Guardstance1_guard2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1Guardstance1_guard3End);
        // Calls 4 to 6 are the three steps of the stance 1 LRRL swipe loop in Start, Shot, End
        // order. The single LR swipe entry follows as call 7.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ArmSwipeLoopLRRLstance1_armSwipeLoopLRRL1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ArmSwipeLoopLRRLstance1_armSwipeLoopLRRL2Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ArmSwipeLoopLRRLstance1_armSwipeLoopLRRL3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ArmSwipeLRstance1_armSwipeLR);
        // Calls 8 to 10 are the leg taunt group in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntLegstance1_snipeTauntLeg1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntLegstance1_snipeTauntLeg2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntLegstance1_snipeTauntLeg3End);
        // Calls 11 to 13 are the stance 2 aim-at loop in Start, Shot, End order. They are followed
        // by two single-entry stance 2 members, the simple gun shot and the LR swipe.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmAimAtLoopstance2_armAimAtLoop1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmAimAtLoopstance2_armAimAtLoop2Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmAimAtLoopstance2_armAimAtLoop3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmGunShotSimplestance2_armGunShotSimple);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmSwipeLRstance2_armSwipeLR);
        // Calls 16 to 18 are the three steps of the stance 2 backward dash.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashBackwardstance2_dash4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashBackwardstance2_dash4Backward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashBackwardstance2_dash4Backward3End);
        // Calls 19 to 22 are four single-entry CCM members, each passed as one value with no Start
        // or End split.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CCMComboCstance2_CCMComboC);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CCMComboDBackToShotstance2_CCMComboBackToShot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CCMSwipeShop160stance2_CCMSwipeShop160);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CCMSwipeShot60stance2_CCMSwipeShot60);
        // This charged snipe shot is call 23. The aim-at loop that follows spans calls 24 to 26 in
        // the order Start, Idle, 4End, as the member names stand.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeGunShotChargedstance1_snipeGunShotCharged);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeAimAtLoopstance1_snipeAimAtLoop1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeAimAtLoopstance1_snipeAimAtLoop2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeAimAtLoopstance1_snipeAimAtLoop4End);
        // A single stance 2 free-move shot entry, call 27. The standing-shot pair, 3Shot and 4End,
        // follows as calls 28 and 29.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmFreeMoveSimpleShotstance2_armFreeMoveSimpleShot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeStandingShotstance1_snipeStandingShot3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeStandingShotstance1_snipeStandingShot4End);
        // The stance 1 free-move shot is call 30. The crouch-shot group follows as calls 31 to 33
        // in the order 1Start, 3Shot, 4End.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ArmFreeMoveSimpleShotstance1_armFreeMoveSimpleShot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeCrouchShotstance1_snipeCrouchShot1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeCrouchShotstance1_snipeCrouchShot3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeCrouchShotstance1_snipeCrouchShot4End);
        // Calls 34 to 36 mix stances: a stance 1 RL swipe, a stance 2 charged gun shot and a
        // stance 2 RL swipe. The stance 1 backward dash pair, Start then Idle, is calls 37 and 38.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ArmSwipeRLstance1_armSwipeRL);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmGunShotChargedstance2_armGunShotCharged);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmSwipeRLstance2_armSwipeRL);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashBackwardstance1_dash4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashBackwardstance1_dash4Backward2Idle);
        // Calls 39 to 42 are the Camo dash members. The backward Start and Idle come first, then
        // the quick left and the quick right entries.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashBackwardstance1_Camodash4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashBackwardstance1_Camodash4Backward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashQuickLeftstance1_CamoquickDash2Left);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashQuickRightstance1_CamoquickDash3Right);
        // The stance 2 three-shot CCM combo is call 43. The parry group follows as calls 44 to 46
        // in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance23ShotCCMstance2_CCMThreeShotsCombo);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParrySimplestance1_parry1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParrySimplestance1_parry2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParrySimplestance1_parry3End);
        // Calls 47 to 49 register the stance 1 flee walls in three steps. The cover and dead-end
        // groups that follow each pass two values, Start and End, as calls 50 to 53.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsFleestance1_raiseWallsFlee1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsFleestance1_raiseWallsFlee2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsFleestance1_raiseWallsFlee3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsCoverstance1_raiseWallsCover1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsCoverstance1_raiseWallsCover3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsDeadEndstance1_raiseWallsDeadEnd1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsDeadEndstance1_raiseWallsDeadEnd3End);
        // The reflect parry group is calls 54 to 56 in start, Idle, End order, with the member
        // names used exactly as HashManager declares them.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParryReflectstance2_DeflectParry1start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParryReflectstance2_DeflectParry2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParryReflectstance2_DeflectParry3End);
        // Calls 57 and 58 are two single-entry stance 2 members, the LR laser swipe and the Camo
        // three-shot combo. The summon group after them passes Start and End as calls 59 and 60.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2SwipeLaserLRCCMstance2_armSwipeLRCCM);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2Camo3ShotCCMstance2_CamoCCMThreeShotsCombo);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SummonRobots1stance1_summonRobots1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SummonRobots1stance1_summonRobots3End);
        // Calls 61 to 66 are the long Camo dashes: three steps to the right first, then three to
        // the left, each in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1LongCamoDashRightstance1_dashLongCamoRight1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1LongCamoDashRightstance1_dashLongCamoRight2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1LongCamoDashRightstance1_dashLongCamoRight3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1LongCamoDashLeftstance1_dashLongCamoLeft1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1LongCamoDashLeftstance1_dashLongCamoLeft2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1LongCamoDashLeftstance1_dashLongCamoLeft3End);
        // The stance 2 cover walls are calls 67 and 68, Start then End. The 360 shot wave follows
        // as calls 69 to 71.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsCoverstance2_raiseWallsCover1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsCoverstance2_raiseWallsCover3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360ShotWavestance2_armGun3601Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360ShotWavestance2_armGun3602Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360ShotWavestance2_armGun3603End2);
        // The stance 2 trap walls are calls 72 and 73. The Angular1 360 shot that follows adds
        // three more, calls 74 to 76.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsTrapstance2_raiseWallsTrap1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsTrapstance2_raiseWallsTrap3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360ShotAngular1stance2_armGun3601Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360ShotAngular1stance2_armGun3602Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360ShotAngular1stance2_armGun3603End);
        // The static idle is a single entry, call 77.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1StaticIdlestance1_staticidle);
        // Calls 78 to 86 are three 360 Angular groups of three steps each. They are listed in the
        // order 1, 3, 2, which is also the order AddState receives them.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular1stance2_360Angular1Start1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular1stance2_360Angular2Idle1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular1stance2_360Angular3End1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular3stance2_360Angular1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular3stance2_360Angular2Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular3stance2_360Angular3End3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular2stance2_360Angular1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular2stance2_360Angular2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360Angular2stance2_360Angular3End2);
        // The Camo contact dash passes Start and Idle as calls 87 and 88.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashContactstance1_dash1Forward1StartCamo);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashContactstance1_dash1Forward2IdleCamo);
        // Calls 89 to 92 are two stance 2 wall pairs, the inner trap and then the dead end, each
        // passed as Start followed by End.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallInerTrapstance2_raiseWallsInerTrapStart);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallInerTrapstance2_raiseWallsInerTrapEnd);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsDeadEndstance2_raiseWallsDeadEnd1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsDeadEndstance2_raiseWallsDeadEnd3End);
        // Calls 93 to 98 are Start/End pairs for the LD6, LD5 and LD4 raises, in that descending
        // order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseLD6stance1_raiseLD61Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseLD6stance1_raiseLD63End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseLD5stance1_raiseLD51Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseLD5stance1_raiseLD53End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseLD4stance1_raiseLD41Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseLD4stance1_raiseLD43End);
        // The first big shock wave passes Start and Idle as calls 99 and 100. The stance 2 parry
        // counter and the arena three-shot combo follow as single entries.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360BigShockWave1stance2_360BigShockWave1Start1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360BigShockWave1stance2_360BigShockWave2Idle1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ParryCounterAttackstance2_parry4CounterAtk);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance23ShotArenastance2_ArenaThreeShotsCombo);
        // The stance 1 trap walls are calls 103 and 104. The second big shock wave follows as
        // calls 105 and 106.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsTrapstance1_raiseWallsTrap1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1RaiseWallsTrapstance1_raiseWallsTrap3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360BigShockWave2stance2_360BigShockWave1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360BigShockWave2stance2_360BigShockWave2Idle2);
        // The 360 loop wave group spans five calls, 107 to 111. It passes two Start/Idle pairs and
        // closes with a single End.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360LoopWavestance2_360LoopWave1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360LoopWavestance2_360LoopWave2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360LoopWavestance2_360LoopWave1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360LoopWavestance2_360LoopWave2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2360LoopWavestance2_360LoopWave3End);
        // Calls 112 to 115 are four single-entry combo and swipe members, mixing stance 1 and
        // stance 2 names.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2SwipeBulletRLCCMstance2_armSwipeRLCCM);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoComboAstance1_CamoCCMComboA);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CamoCCMComboBstance2_CamoCCMComboB);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CCMComboBstance2_CCMComboB);
        // The LD03 pattern is calls 116 to 118 in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD03stance2_360Angular1Start_PatternLD03);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD03stance2_360Angular2Idle_PatternLD03);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD03stance2_360Angular3End_PatternLD03);
        // Calls 119 to 134 are 16 gap-closer entries. There are five three-step groups (stance 1
        // Camo forward, then stance 2 basic backward, Camo backward, basic forward and Camo
        // forward), followed by one single-entry Camo forward dash.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoGapCloserBasicForwardstance1_CamogapBasic1Forward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoGapCloserBasicForwardstance1_CamogapBasic1Forward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoGapCloserBasicForwardstance1_CamogapBasic1Forward3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserBasicBackwardstance2_gapBasic4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserBasicBackwardstance2_gapBasic4Backward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserBasicBackwardstance2_gapBasic4Backward3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserCamoBackwardstance2_gapCamo4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserCamoBackwardstance2_gapCamo4Backward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserCamoBackwardstance2_gapCamo4Backward3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserBasicForwardstance2_gapBasic1Forward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserBasicForwardstance2_gapBasic1Forward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserBasicForwardstance2_gapBasic1Forward3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserCamoForwardstance2_gapCamo1Forward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserCamoForwardstance2_gapCamo1Forward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GapCloserCamoForwardstance2_gapCamo1Forward3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashCamoForwardGapCloserstance2_dash1CamoForwardGapCloser);
        // The hiding idle and hiding taunt are single entries, calls 135 and 136.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1HidingIdlestance1_hidingIdle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1HidingTauntstance1_hidingTaunt);
        // The support snipe taunt is calls 137 to 139 in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntSupportstance1_snipeTauntSupport1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntSupportstance1_snipeTauntSupport2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntSupportstance1_snipeTauntSupport3End);
        // The stance 1 Camo basic backward gap closer is calls 140 to 142.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoGapCloserBasicBackwardstance1_CamogapBasic4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoGapCloserBasicBackwardstance1_CamogapBasic4Backward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoGapCloserBasicBackwardstance1_CamogapBasic4Backward3End);
        // Calls 143 and 144 are single entries, the basic idle and the Camo three-shot arena
        // combo.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1BasicIdlestance1_idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1Camo3ShotsArenastance1_CamoCCMThreeShotsCombo);
        // The defensive charged shot passes Start, Shot and End as calls 145 to 147.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ChargedShotDefensestance2_armGunChargedDefense1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ChargedShotDefensestance2_armGunChargedDefense3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ChargedShotDefensestance2_armGunChargedDefense4End);
        // Calls 148 and 149 are single entries, the double parry counter and the stance 1 Camo-on.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DoubleParryCounterAttackstance2_parry5CounterAtkDble);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoOnstance1_camoOn);
        // The stance 2 LRRL swipe loop is calls 150 to 152, matching the three stance 1 steps
        // registered near the top of the list.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmSwipeLoopLRRLstance2_armSwipeLoopLRRL1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmSwipeLoopLRRLstance2_armSwipeLoopLRRL2Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmSwipeLoopLRRLstance2_armSwipeLoopLRRL3End);
        // The stance 1 basic backward gap closer passes Start and Idle as calls 153 and 154.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GapCloserBasicBackwardstance1_gapBasic4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GapCloserBasicBackwardstance1_gapBasic4Backward2Idle);
        // Calls 155 to 160 are the vanish dashes: three steps to the left, then three to the
        // right.
        AddState(UnitySingleton<HashManager>.Instance.SMazeVanishDashLeftstance2_dash2Left1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeVanishDashLeftstance2_dash2Left2Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeVanishDashLeftstance2_dash2Left3End3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeVanishDashRightstance2_dash3Right1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeVanishDashRightstance2_dash3Right2Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeVanishDashRightstance2_dash3Right3End3);
        // The fury taunt is call 161. The arm taunt pair, Start then End, is calls 162 and 163.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FuryTauntstance1_furyWarn);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmTauntstance2_armTaunt1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmTauntstance2_armTaunt3End);
        // Calls 164 to 175 are the fade dashes, 12 in all. They run right, left, backward, then
        // forward, with three steps each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashRightstance2_dash3Right1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashRightstance2_dash3Right2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashRightstance2_dash3Right3End2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashLeftstance2_dash2Left1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashLeftstance2_dash2Left2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashLeftstance2_dash2Left3End2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashBackwardstance2_dash4Backward1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashBackwardstance2_dash4Backward2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashBackwardstance2_dash4Backward3End2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashForwardstance2_dash1Forward1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashForwardstance2_dash1Forward2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadeDashForwardstance2_dash1Forward3End2);
        // The stance 2 quick dashes to the right and to the left are single entries, calls 176 and
        // 177.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashQuickRightstance2_quickDash3Right);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashQuickLeftstance2_quickDash2Left);
        // Calls 178 to 181 are two arm taunt pairs, Down and then Ko, each passed as Start
        // followed by End.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmDownTauntstance2_armTauntDown1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmDownTauntstance2_armTauntDown3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmKoTauntstance2_armTauntKo1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ArmKoTauntstance2_armTauntKo3End);
        // Calls 182 to 187 are the Ko and Down support snipe taunts, with three steps each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntKoSupportstance1_snipeTauntSupportKo1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntKoSupportstance1_snipeTauntSupportKo2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntKoSupportstance1_snipeTauntSupportKo3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntDownSupportstance1_snipeTauntSupportDown1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntDownSupportstance1_snipeTauntSupportDown2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntDownSupportstance1_snipeTauntSupportDown3End);
        // The stance 2 summon pair is calls 188 and 189.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2SummonRobotsstance2_summonRobots1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2SummonRobotsstance2_summonRobots3End);
        // Calls 190 to 196 hold the hidden Ko support taunt (three steps), then the single hiding
        // down taunt, then the hidden Ko snipe support taunt (three steps).
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntHiddenKoSupportstance1_snipeTauntSupportHiddenKo1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntHiddenKoSupportstance1_snipeTauntSupportHiddenKo2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntHiddenKoSupportstance1_snipeTauntSupportHiddenKo3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1HidingDownTauntstance1_hidingDownTaunt);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntHiddenKoSnipeSupportstance1_snipeTauntSupportHiddenKoSnipe1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntHiddenKoSnipeSupportstance1_snipeTauntSupportHiddenKoSnipe2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntHiddenKoSnipeSupportstance1_snipeTauntSupportHiddenKoSnipe3End);
        // The disappear idle is call 197. The stance 1 gap-closer dash follows as calls 198 and
        // 199 in Idle, End order, and the CCM idle is call 200.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DisappearIdlestance2_idleDisappear);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashGapCloserstance1_dash1Forward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashGapCloserstance1_dash1Forward3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CCMIdlestance1_idle2);
        // Calls 201 to 209 are the fade phases, nine in all. They run left, right, then backward,
        // with three steps each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseLeftstance2_dash2Left1Start4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseLeftstance2_dash2Left2Idle4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseLeftstance2_dash2Left3End4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseRightstance2_dash3Right1Start4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseRightstance2_dash3Right2Idle4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseRightstance2_dash3Right3End4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseBackwardstance2_dash4Backward1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseBackwardstance2_dash4Backward2Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FadePhaseBackwardstance2_dash4Backward3End3);
        // The stance 1 basic forward gap closer passes Start and Idle as calls 210 and 211.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GapCloserBasicForwardstance1_gapBasic1Forward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GapCloserBasicForwardstance1_gapBasic1Forward2Idle);
        // Calls 212 to 217 are the stance 1 move dashes: right first, then left, with three steps
        // each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1MoveDashRightstance1_dash3Right1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1MoveDashRightstance1_dash3Right2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1MoveDashRightstance1_dash3Right3End2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1MoveDashLeftstance1_dash2Left1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1MoveDashLeftstance1_dash2Left2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1MoveDashLeftstance1_dash2Left3End2);
        // Calls 218 to 220 are the fury Camo-on entry and the two Camo grab members.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CCMFuryTauntstance1_CamoOnFinal);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CamoGrabstance1_camoOn2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CamoGrabstance2_idle2);
        // Calls 221 to 223 are the stance 1 quick dashes, in the order backward, left, right.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashQuickBackwardstance1_quickDash4Backward);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashQuickLeftstance1_quickDash2Left);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashQuickRightstance1_quickDash3Right);
        // The forward out-of-combat dash is calls 224 to 226 in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeForwardOOCstance2_dash1Forward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeForwardOOCstance2_dash1Forward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeForwardOOCstance2_dash1Forward3End);
        // Calls 227 to 232 are the stance 1 plain dashes: left first, then right, with three steps
        // each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashLeftstance1_dash2Left1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashLeftstance1_dash2Left2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashLeftstance1_dash2Left3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashRightstance1_dash3Right1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashRightstance1_dash3Right2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashRightstance1_dash3Right3End);
        // Calls 233 to 236 form the frenzy snipe sequence. Each of its four steps comes from a
        // differently named HashManager member rather than from one shared group name.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotFrenzy1Startstance1_snipeGunShotSimple1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotFrenzy2Idlestance1_snipeGunShotSimple2Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotFrenzy3Shotstance1_snipeGunShotSimple3Shot3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotFrenzy4FinalShotStance1_SniperFinal3Shot);
        // Calls 237 to 239 are single entries: the Camo combo E, the Camo dash attack and the Camo
        // double dash attack.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoComboEstance1_CamoCCMComboE);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashAttackstance1_Camodash1Forward4Atk);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1CamoDashDblAttackstance1_dash1CamoForward5AtkDble);
        // The LD01 pattern is calls 240 to 242. The stance 2 flee walls follow as Start and End,
        // calls 243 and 244.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD01stance2_360Angular1Start_PatternLD01);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD01stance2_360Angular2Idle_PatternLD01);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD01stance2_360Angular3End_PatternLD01);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsFleestance2_raiseWallsFlee1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RaiseWallsFleestance2_raiseWallsFlee3End);
        // Calls 245 to 250 are the stance 2 plain dashes: left first, then right, with three steps
        // each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashLeftstance2_dash2Left1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashLeftstance2_dash2Left2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashLeftstance2_dash2Left3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashRightstance2_dash3Right1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashRightstance2_dash3Right2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2DashRightstance2_dash3Right3End);
        // The LD05 pattern is calls 251 to 253 in Start, Idle, End order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD05stance2_360Angular1Start_PatternLD05);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD05stance2_360Angular2Idle_PatternLD05);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2PatternLD05stance2_360Angular3End_PatternLD05);
        // The fury snipe entries span calls 254 to 263. The START member comes last, as call 263,
        // so AddState receives this group in the listed order and not in Start-first order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe1stance2_snipeGunShotFury2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe1stance2_snipeGunShotFury3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe2stance2_snipeGunShotFury2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe2stance2_snipeGunShotFury3Shot2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe3FinalShootStance2_SniperFinal3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe3Shootstance2_snipeGunShotFury3Shot3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe3Shootstance2_snipeGunShotFury4End3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipeEND1stance2_snipeGunShotFury4End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipeEND2stance2_snipeGunShotFury4End2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipeSTARTstance2_snipeGunShotFury1Start);
        // The third rifle fury passes Idle and Shot as calls 264 and 265. The third fury snipe aim
        // follows as Start and Idle, calls 266 and 267.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury3stance1_RifleShot2Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury3stance1_RifleShot3Shot3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe3Aimstance2_snipeGunShotFury1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2FurySnipe3Aimstance2_snipeGunShotFury2Idle3);
        // The stance 2 rifle shoot is calls 268 to 270. The stance 1 360 cluster shot follows as
        // calls 271 to 273.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GunRifleShootstance2_armGunSimpleShot1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GunRifleShootstance2_armGunSimpleShot3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GunRifleShootstance2_armGunSimpleShotShot4End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotClusterstance1_armGun3601Start3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotClusterstance1_armGun3602Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotClusterstance1_armGun3603End3);
        // The upward snipe taunt pair is calls 274 and 275. The stance 1 three-shot arena combo is
        // call 276.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntUpstance1_snipeTauntUp1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeTauntUpstance1_snipeTauntUp3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance13ShotsArenastance1_CCMThreeShotsCombo);
        // Calls 277 to 281 are the rifle fury entries: two steps for the second one, then three
        // for the first one.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury2stance1_RifleShot2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury2stance1_RifleShot3Shot2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury1stance1_RifleShot1Start1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury1stance1_RifleShot2Idle1);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleFury1stance1_RifleShot3Shot1);
        // Calls 282 to 287 are the standing gun shots, three steps for stance 1 and then three for
        // stance 2.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GunStandingShootstance1_armGunStandingShot1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GunStandingShootstance1_armGunStandingShot3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1GunStandingShootstance1_armGunStandingShot4End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GunStandingShootstance2_armGunStandingShot1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GunStandingShootstance2_armGunStandingShot3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2GunStandingShootstance2_armGunStandingShot4End);
        // Calls 288 to 293 are the stance 1 360 shots: the Out group first, then the In group,
        // with three steps each.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotOutstance1_armGun3601Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotOutstance1_armGun3602Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotOutstance1_armGun3603End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotInstance1_armGun3601Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotInstance1_armGun3602Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1360ShotInstance1_armGun3603End2);
        // The second simple snipe shot spans four calls, 294 to 297, in Start, Idle, Shot, End
        // order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple3Shot2);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple4End2);
        // Calls 298 to 304 are seven single entries: stance 1 combos A and E, the two dash
        // attacks, stance 2 combo F and the two stance 1 parry counters.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ComboAstance1_CCMComboA);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ComboEstance1_CCMComboE);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashAttackstance1_dash1Forward4Atk);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1DashDblAttackstance1_dash1Forward5AtkDble);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2ComboFstance2_CCMComboF);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParryCounterDbleAttackstance1_parry5CounterAtkDble);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1ParryCounterAttackstance1_parry4CounterAtk);
        // Calls 305 to 310 are the out-of-corner moves: three steps to the left, then three to the
        // right, with member names used as they stand.
        AddState(UnitySingleton<HashManager>.Instance.SMazeLeftOutOfCornerstance1_LeftOutOfCorner1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeLeftOutOfCornerstance1_LeftOutOfCorner2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeLeftOutOfCornerstance1_LeftOutOfCorner3End);
        AddState(UnitySingleton<HashManager>.Instance.SMazeRightOutOfCornerstance1_RighttOutOfCorner1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeRightOutOfCornerstance1_RighttOutOfCorner2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeRightOutOfCornerstance1_RighttOutOfCorner3End);
        // The first simple snipe shot spans four calls, 311 to 314, in Start, Idle, Shot, End
        // order.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple1Start);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple3Shot);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple4End);
        // The stance 2 Camo-on is a single entry, call 315.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2CamoOnstance2_camoOn);
        // The final five calls, 316 to 320, are the first nerfed rifle fury in three steps and the
        // second in two. With this last one, the total is 320, each made through its own AddState
        // call.
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleNerfedFury1stance1_RifleShot1Start4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleNerfedFury1stance1_RifleShot2Idle4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleNerfedFury1stance1_RifleShot3Shot4);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleNerfedFury2stance1_RifleShot2Idle5);
        AddState(UnitySingleton<HashManager>.Instance.SMazeStance2RifleNerfedFury2stance1_RifleShot3Shot5);
    }
}
