/// <summary>
/// Registers this boss's animator states with the shared AI state controller. InitPawnStates runs
/// the inherited registration first, then adds one hash per state, each read from the HashManager
/// singleton. Each hash name joins a special pattern name with an animation clip name. Several
/// patterns add a Start, Idle and End state in order.
/// </summary>
public class NPCChallengerPawnStateController : AIPawnStateController {
    public NPCChallengerPawnStateController() {
    }

    /// <summary>
    /// Base states are registered before these. A new animator state for this boss is registered by
    /// adding another AddState line with its HashManager hash.
    /// </summary>
    public override void InitPawnStates() {
        base.InitPawnStates();
        // Guard defense exists only for stance 1, as a start, idle and end sequence.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1GuardDefensestance1_guard1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1GuardDefensestance1_guard2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1GuardDefensestance1_guard3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1PlaceholderAttackstance1_placeholderAttack);
        // Simple parry for both stances, each as start, idle and end. The counter-attacks that
        // follow a parry are registered at the end of this list.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ParrySimplestance1_parry1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ParrySimplestance1_parry2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ParrySimplestance1_parry3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ParrySimplestance2_parry1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ParrySimplestance2_parry2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ParrySimplestance2_parry3End);
        // ChargedBackDash and GapCloserBackward both use the stance-2 dash4Backward clips. The
        // charged version is told apart only by the trailing 2 in its clip names.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedBackDashstance2_dash4Backward1Start2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedBackDashstance2_dash4Backward2Idle2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedBackDashstance2_dash4Backward3End2);
        // Stance2Cut registers the stance-2 swipeSlashB clip, so pattern names and clip names do
        // not always match word for word.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2Cutstance2_swipeSlashB);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2GapCloserBackwardstance2_dash4Backward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2GapCloserBackwardstance2_dash4Backward2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2GapCloserBackwardstance2_dash4Backward3End);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2IdleBreakstance2_idleBreak);
        // BackDash adds a single Idle3 state, with no start or end state of its own.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2BackDashstance2_dash4Backward2Idle3);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2GapCloserForwardstance2_dash1Forward1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2GapCloserForwardstance2_dash1Forward2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2GapCloserForwardstance2_dash1Forward3End);
        // ChargedSlash2 uses a ChargedSlash3Feint clip. ChargedSlash1 provides the Start and Idle
        // clips, and ChargedSlash3 provides Bis, Unleash, Strike and End.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash2stance2_ChargedSlash3Feint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1IdleBreakstance1_idleBreak);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash1stance2_ChargedSlash1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash1stance2_ChargedSlash2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash3stance2_ChargedSlash3Bis);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash3stance2_ChargedSlash4Unleash);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash3stance2_ChargedSlash5Strike);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ChargedSlash3stance2_ChargedSlash6End);
        // Quick dashes in each direction are single states rather than start, idle and end
        // sequences.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2QuickDashForwardstance2_dashQuick1Forward);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2BasicIdlestance2_idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1QuickDashBackwardstance1_dashQuick4Backward);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1QuickDashLeftstance1_dashQuick2Left);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1QuickDashRightstance1_dashQuick3Right);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2QuickDashBackwardstance2_dashQuick4Backward);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1BasicIdlestance1_idle2);
        // Taunts for both stances; the stance-1 welcome taunt has no stance-2 counterpart here.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2TauntUpstance2_tauntA_Up);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2TauntGroundstance2_tauntA_Ground);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2TauntDeathstance2_tauntA_Death);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1TauntUpstance1_tauntA_Up);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1TauntDeathstance1_tauntA_Death);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1TauntGroundstance1_tauntA_Ground);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1TauntWelcomestance1_tauntA_Welcome);
        // Forward OOC dashes exist for both stances, each with start, idle and end clips marked by
        // a trailing 2.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1DashForwardOOCstance1_dash1Forward1Start2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1DashForwardOOCstance1_dash1Forward2Idle2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1DashForwardOOCstance1_dash1Forward3End2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2DashForwardOOCstance2_dash1Forward1Start2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2DashForwardOOCstance2_dash1Forward2Idle2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2DashForwardOOCstance2_dash1Forward3End2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1DashAttackstance1_dashAtk);
        // The out-of-corner patterns use the stance-1 left and right dash clips, again as start,
        // idle and end.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1LeftOutOfCornerstance1_dash2Left1Start2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1LeftOutOfCornerstance1_dash2Left2Idle2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1LeftOutOfCornerstance1_dash2Left3End2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1RightOutOfCornerstance1_dash3Right1Start2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1RightOutOfCornerstance1_dash3Right2Idle2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1RightOutOfCornerstance1_dash3Right3End2);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1SwipeSlashAstance1_swipeSlashA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1SwipeSlashBstance1_swipeSlashB);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2FeintComboDstance2_ComboDFeint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2TauntBackDashUpstance2_tauntA_BackDashUp);
        // The stance-2 Boost pattern has start, idle and end states.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2Booststance2_Boost1Start);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2Booststance2_Boost2Idle);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2Booststance2_Boost3End);
        // Combos and their feints. Stance 1 registers A to C with feints for each, while stance 2
        // registers A, B, D and a cancelled combo, with feints for A, B and D.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ComboAstance1_comboA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ComboBstance1_comboB);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ComboCstance1_comboC);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1FeintComboAstance1_comboAFeint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1FeintComboBstance1_comboBFeint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1FeintComboCstance1_comboCFeint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ComboAstance2_ComboA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ComboBstance2_ComboB);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ComboCancelledstance2_Combo_Cancelled);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ComboDstance2_ComboD);
        // Wave attacks: ComboShoryuken and Shoryuken both use AngularWaveA clips, Hadoken uses
        // Wave, and SpecialHadoken uses WavesMultiple. ComboSpecial registers the stance-2 ComboC
        // clip.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ComboShoryukenstance2_ComboAngularWaveA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2FeintComboAstance2_ComboAFeint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2FeintComboBstance2_ComboBFeint);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2Hadokenstance2_Wave);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2Shoryukenstance2_AngularWaveA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2SpecialHadokenstance2_WavesMultiple);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ComboSpecialstance2_ComboC);
        // Parry counter-attacks A to C for each stance, one state per variant.
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ParryCounterAttackAstance1_parry4CounterAtkA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ParryCounterAttackBstance1_parry4CounterAtkB);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance1ParryCounterAttackCstance1_parry4CounterAtkC);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ParryCounterAttackAstance2_parry4CounterAtkA);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ParryCounterAttackBstance2_parry4CounterAtkB);
        this.AddState(UnitySingleton<HashManager>.Instance.SChallengerStance2ParryCounterAttackCstance2_parry4CounterAtkC);
    }
}
