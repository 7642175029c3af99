/// <summary>
/// The horn pawn state controller.
/// </summary>
public class NPCHornPawnStateController : AIPawnStateController
{
    /// <inheritdoc />
    public override void InitPawnStates()
    {
        // Registers the states shared by all AI pawns first, so the Horn-specific states below are
        // added on top of that base set rather than in place of it.
        base.InitPawnStates();

        // The horn controller fires the TGapJump trigger when it reaches an off-mesh link, keeps
        // the pawn at the link start until the current state reports IsJumping, and only then
        // interpolates it toward the link end.
        AddState(UnitySingleton<HashManager>.Instance.SGapJump);
        // Each hash comes from the HashManager singleton, one AddState call per animator state, so
        // a multi-stage pattern such as this parry adds its Start, Idle and End stages separately.
        AddState(UnitySingleton<HashManager>.Instance.SHornParrySimplestance1_parry1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornParrySimplestance1_parry2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornParrySimplestance1_parry3End);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashBackwardstance1_dash4Backward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashBackwardstance1_dash4Backward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashBackwardstance1_dash4Backward3End);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1QuickDashForwardstance1_quickDash1Forward);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1QuickDashBackwardstance1_quickDash4Backward);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashLeftstance1_dash2Left1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashLeftstance1_dash2Left2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashLeftstance1_dash2Left3End);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashRightstance1_dash3Right1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashRightstance1_dash3Right2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SimpleDashRightstance1_dash3Right3End);
        // The reflect-bullet parry uses its own suffixed Idle and End hashes and has no Start
        // entry of its own in this list.
        AddState(UnitySingleton<HashManager>.Instance.SHornParryReflectBulletstance1_parry2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SHornParryReflectBulletstance1_parry3End2);
        AddState(UnitySingleton<HashManager>.Instance.SHornGapDashCloserForwardstance1_dash1Forward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ComboBstance1_comboB);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ComboAstance1_comboA);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1Shockwavestance1_simpleShockwave);
        // States ending in _CCM sit next to patterns the controller plays in close combat mode,
        // where it sets the PCCM animator parameter to 1.
        AddState(UnitySingleton<HashManager>.Instance.SHornBasicCCMIdlestance1_idle_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornGuardSimplestance1_guard1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornGuardSimplestance1_guard2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornGuardSimplestance1_guard3End);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShockwavestance1_simpleShockwave2);
        // The simple, cluster, monopole and circular shots each register a Start, Shot and End
        // stage, told apart by the numeric suffix on their hashes.
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ShootSimplestance1_simpleShot1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ShootSimplestance1_simpleShot2Shot);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ShootSimplestance1_simpleShot3End);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShootClusterstance1_simpleShot1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShootClusterstance1_simpleShot2Shot2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShootClusterstance1_simpleShot3End2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunAngularWavestance1_swipeWave1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunAngularWavestance1_swipeWave2Swipe2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunAngularWavestance1_swipeWave3End2);
        // The chain shot registers a Start, a Loop and an End stage rather than a single Shot
        // stage.
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunChainShotstance1_multipleShots1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunChainShotstance1_multipleShots3Loop);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunChainShotstance1_multipleShots4End2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShootMonopolestance1_simpleShot1Start3);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShootMonopolestance1_simpleShot2Shot3);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1RunShootMonopolestance1_simpleShot3End3);
        AddState(UnitySingleton<HashManager>.Instance.SHornBasicIdlestance1_idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornGapCloserBasicBackwardstance1_gapBasicBackward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornGapCloserBasicBackwardstance1_gapBasicBackward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornGapCloserBasicBackwardstance1_gapBasicBackward3End);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ParryCounterAttackstance1_parry4CounterAtkEnd);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ShootCircularstance1_simpleShot1Start4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ShootCircularstance1_simpleShot2Shot4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1ShootCircularstance1_simpleShot3End4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SoundWavestance1_swipeWave1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SoundWavestance1_swipeWave2Swipe);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1SoundWavestance1_swipeWave3End);
        // The guard break, the taunts and the side quick dashes below are the close combat mode
        // variants, marked by the _CCM suffix on their hashes.
        AddState(UnitySingleton<HashManager>.Instance.SHornGuardBreakCCMstance1_GuardBreak_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntWhystance1_tauntWhy_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntShortLeftstance1_tauntLeft_short_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntRightstance1_tauntRight_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntLeftstance1_tauntLeft_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntStopstance1_tauntStop_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntShortRightstance1_tauntRight_short_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornQuickDashRightCCMstance1_quickDashRight_CCM);
        AddState(UnitySingleton<HashManager>.Instance.SHornQuickDashLeftCCMstance1_quickDashLeft_CCM);
        // These idle and taunt states each have a matching entry in the horn special pattern enum:
        // WelcomeIdle, IdleRunningTaunt, IdleDeathTaunt, IdleDeathFinalTaunt and IdleGroundTaunt.
        AddState(UnitySingleton<HashManager>.Instance.SHornWelcomeIdlestance1_welcomeIdle);
        AddState(UnitySingleton<HashManager>.Instance.SHornIdleRunningTauntstance1_idleRunningTaunt);
        AddState(UnitySingleton<HashManager>.Instance.SHornIdleDeathTauntstance1_idleDeathTaunt);
        AddState(UnitySingleton<HashManager>.Instance.SHornIdleDeathFinalTauntstance1_idleDeathFinalTaunt);
        AddState(UnitySingleton<HashManager>.Instance.SHornIdleGroundTauntstance1_idleGroundTaunt);
        AddState(UnitySingleton<HashManager>.Instance.SHornTauntDenialstance1_tauntDenial_CCM);
        // Each 360 shot variant (Special1, Arena1, Arena2) adds four stages, a start, a second
        // start stage, a loop and an end, with its own suffix so the variants stay separate
        // states.
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1Special1stance1_360Shots1Start4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1Special1stance1_360Shots3Start4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1Special1stance1_360Shots4Loop4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1Special1stance1_360Shots5End4);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena2stance1_360Shots1Start2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena2stance1_360Shots3Start2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena2stance1_360Shots4Loop2);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena2stance1_360Shots5End2);
        // The forward gap closer adds a Start, Idle and End stage, like the backward one
        // registered earlier.
        AddState(UnitySingleton<HashManager>.Instance.SHornGapCloserBasicForwardstance1_gapBasic1Forward1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornGapCloserBasicForwardstance1_gapBasicForward2Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornGapCloserBasicForwardstance1_gapBasic1Forward3End);
        // The close combat combo maps to a single comboC state, unlike combos A and B, which use
        // their own hashes.
        AddState(UnitySingleton<HashManager>.Instance.SHornComboCCMstance1_comboC);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena1stance1_360Shots1Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena1stance1_360Shots3Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena1stance1_360Shots4Loop);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1360Arena1stance1_360Shots5End);
        // These two side quick dashes finish the set of four quick dash directions, joining the
        // forward and backward ones added near the top of this method.
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1QuickDashLeftstance1_quickDash2Left);
        AddState(UnitySingleton<HashManager>.Instance.SHornStance1QuickDashRightstance1_quickDash3Right);
    }
}
