/*
 * Registers the Wise NPC's full state list on top of the AI set. InitPawnStates calls the
 * AIPawnStateController version first, which itself adds the base PawnStateController states. The
 * result is the base states, then the shared AI states, then the entries below, each passed to
 * AddState in the order written. Each entry is a HashManager.Instance member whose name joins a
 * group name with a stance-prefixed state name, used as it stands.
 */
using UnityEngine;

public class NPCWisePawnStateController : AIPawnStateController
{
    public override void InitPawnStates()
    {
        // Must stay first, because the shared AI states such as guard, hit, weakened and stun are
        // not repeated in this list.
        base.InitPawnStates();

        // Stance 2 movement: a forward quick dash, left and right dashes registered as Start, Idle
        // and End parts, and forward and backward teleport gap closers with only Start and End
        // parts.
        AddState(HashManager.Instance.SWiseStance2QuickDashForwardstance2_quickDash1Forward);
        AddState(HashManager.Instance.SWiseStance2DashLeftstance2_Dash2Left1Start);
        AddState(HashManager.Instance.SWiseStance2DashLeftstance2_Dash2Left2Idle);
        AddState(HashManager.Instance.SWiseStance2DashLeftstance2_Dash2Left3End);
        AddState(HashManager.Instance.SWiseStance2DashRightstance2_Dash3Right1Start);
        AddState(HashManager.Instance.SWiseStance2DashRightstance2_Dash3Right2Idle);
        AddState(HashManager.Instance.SWiseStance2DashRightstance2_Dash3Right3End);
        AddState(HashManager.Instance.SWiseStance2GapCloserDashTeleportBackwardstance2_DashTeleport4Backward1Start);
        AddState(HashManager.Instance.SWiseStance2GapCloserDashTeleportBackwardstance2_DashTeleport4Backward3End);
        AddState(HashManager.Instance.SWiseStance2GapCloserDashTeleportForwardstance2_DashTeleport1Forward1Start);
        AddState(HashManager.Instance.SWiseStance2GapCloserDashTeleportForwardstance2_DashTeleport1Forward3End);
        // The GetOutOfCorner entries reuse the right and left dash part names with a trailing 2.
        // They are separate members from the plain dash entries above.
        AddState(HashManager.Instance.SWiseGetOutOfCornerRightstance2_Dash3Right1Start2);
        AddState(HashManager.Instance.SWiseGetOutOfCornerRightstance2_Dash3Right2Idle2);
        AddState(HashManager.Instance.SWiseGetOutOfCornerRightstance2_Dash3Right3End2);
        AddState(HashManager.Instance.SWiseGetOutOfCornerLeftstance2_Dash2Left1Start2);
        AddState(HashManager.Instance.SWiseGetOutOfCornerLeftstance2_Dash2Left2Idle2);
        AddState(HashManager.Instance.SWiseGetOutOfCornerLeftstance2_Dash2Left3End2);
        // Telekinesis shots B, C and A. Shots E, K, N, O and L are added further down.
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotBstance2_TelekinesisShotB);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotCstance2_TelekinesisShotC);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotAstance2_TelekinesisShotA);
        // The basic backward gap closer has only Start and Idle parts. It is followed by all three
        // parts of the final weakened sequence.
        AddState(HashManager.Instance.SWiseStance2GapCloserBackwardBasicstance2_gapBasic4Backward1Start);
        AddState(HashManager.Instance.SWiseStance2GapCloserBackwardBasicstance2_gapBasic4Backward2Idle);
        AddState(HashManager.Instance.SWiseStance2WeakenedFinalstance2_weakened1Start2);
        AddState(HashManager.Instance.SWiseStance2WeakenedFinalstance2_weakened2Idle2);
        AddState(HashManager.Instance.SWiseStance2WeakenedFinalstance2_weakened3End2);
        // Parry, guard and contact dash states belonging to stance 2, kept distinct from the
        // shared SGuard states that the AI base registers.
        AddState(HashManager.Instance.SWiseStance2ParrySimplestance2_parry1Start);
        AddState(HashManager.Instance.SWiseStance2ParrySimplestance2_parry2Idle);
        AddState(HashManager.Instance.SWiseStance2ParrySimplestance2_parry3End);
        AddState(HashManager.Instance.SWiseStance2GuardIdlestance2_guard2Idle);
        AddState(HashManager.Instance.SWiseStance2GuardEndstance2_guard3End);
        AddState(HashManager.Instance.SWiseStance2DashContactstance2_Dash1Forward1Start);
        AddState(HashManager.Instance.SWiseStance2DashContactstance2_Dash1Forward2Idle);
        // Stance 2 attack and teleport states: a wave combo, the three-part TeleportTK, shot E,
        // the destroy-pillar taunt, the first part of the teleport combo chain, and shot K.
        AddState(HashManager.Instance.SWiseStance2WideSlashCombostance2_waveComboC);
        AddState(HashManager.Instance.SWiseStance2TeleportTKstance2_TeleportTKStart);
        AddState(HashManager.Instance.SWiseStance2TeleportTKstance2_TeleportTKIdle);
        AddState(HashManager.Instance.SWiseStance2TeleportTKstance2_TeleportTKEnd);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotEstance2_TelekinesisShotE);
        AddState(HashManager.Instance.SWiseStance2DestroyPillarTauntstance2_tauntDestroyPillar);
        AddState(HashManager.Instance.SWiseStance2ComboTeleportChainstance2_comboTeleport1Start);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotKstance2_TelekinesisShotK);
        
        // Pillar idle, forward basic gap closer, idles, and TeleportCenter and backward dash, the
        // last two each registering Start, Idle and End.
        AddState(HashManager.Instance.SWiseStance2PillarIdlestance2_IdlePillar);
        AddState(HashManager.Instance.SWiseStance2GapCloserForwardBasicstance2_gapBasic1Forward1Start);
        AddState(HashManager.Instance.SWiseStance2GapCloserForwardBasicstance2_gapBasic1Forward2Idle);
        AddState(HashManager.Instance.SWiseStance2BasicIdlestance2_Idle);
        AddState(HashManager.Instance.SWiseStance2TeleportCenterstance2_TeleportCenterStart);
        AddState(HashManager.Instance.SWiseStance2TeleportCenterstance2_TeleportCenterIdle);
        AddState(HashManager.Instance.SWiseStance2TeleportCenterstance2_TeleportCenterEnd);
        AddState(HashManager.Instance.SWiseStance2CCMIdlestance2_Idle2);
        AddState(HashManager.Instance.SWiseStance2DashBackwardstance2_Dash4Backward1Start);
        AddState(HashManager.Instance.SWiseStance2DashBackwardstance2_Dash4Backward2Idle);
        AddState(HashManager.Instance.SWiseStance2DashBackwardstance2_Dash4Backward3End);
        // Stance 2 taunts and pillar jump-off states, then the left, right and backward quick
        // dashes that complete the forward quick dash registered at the top.
        AddState(HashManager.Instance.SWiseStance2TauntUpstance2_tauntUp);
        AddState(HashManager.Instance.SWiseStance2TauntGroundstance2_tauntGround);
        AddState(HashManager.Instance.SWiseStance2TauntDeathstance2_tauntDeath);
        AddState(HashManager.Instance.SWiseMCDeadJumpOffstance2_MCDeadJumpOffPilar);
        AddState(HashManager.Instance.SWiseJumpOffPillarstance2_JumpOffPilar);
        AddState(HashManager.Instance.SWiseStance2QuickDashLeftstance2_quickDash2Left);
        AddState(HashManager.Instance.SWiseStance2QuickDashRightstance2_quickDash3Right);
        AddState(HashManager.Instance.SWiseStance2QuickDashBackwardstance2_quickDash4Backward);
        // Stance 1 states: an alternate taunt, three taunts matching the stance 2 ones, and idle
        // variants. AntiStaling2 is registered here and AntiStaling1 further down.
        AddState(HashManager.Instance.SWiseStance1AltTauntstance1_Alttaunt);
        AddState(HashManager.Instance.SWiseStance1TauntDeathstance1_tauntDeath);
        AddState(HashManager.Instance.SWiseStance1TauntGroundstance1_tauntGround);
        AddState(HashManager.Instance.SWiseStance1TauntUpstance1_tauntUp);
        AddState(HashManager.Instance.SWiseStance1AntiStaling2stance1_idle3);
        AddState(HashManager.Instance.SWiseStance1BasicIdlestance1_idle);
        AddState(HashManager.Instance.SWiseStance1dle_Hardstance1_idle4);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotNstance2_TelekinesisShotN);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotOstance2_TelekinesisShotO);
        AddState(HashManager.Instance.SWiseStance2TelekinesisShotLstance2_TelekinesisShotL);
        // Stance 2 openers (combo A, dash attack, swipe slash combo A, wave combo A), then a
        // pillar taunt and the shock wave combo.
        AddState(HashManager.Instance.SWiseStance2ComboAstance2_comboA);
        AddState(HashManager.Instance.SWiseStance2DashAttackAstance2_dashAtk);
        AddState(HashManager.Instance.SWiseStance2SwipeSlashComboAstance2_swipeSlashComboA);
        AddState(HashManager.Instance.SWiseStance2ComboWaveAstance2_waveComboA);
        AddState(HashManager.Instance.SWiseStance2PillarTauntstance2_tauntPillar);
        AddState(HashManager.Instance.SWiseStance2ComboShockWavestance2_comboB);
        // The gap teleport reuses the forward dash part names with a trailing 2 and registers
        // Start, Idle and End.
        AddState(HashManager.Instance.SWiseGapTeleportstance2_Dash1Forward1Start2);
        AddState(HashManager.Instance.SWiseGapTeleportstance2_Dash1Forward2Idle2);
        AddState(HashManager.Instance.SWiseGapTeleportstance2_Dash1Forward3End2);
        AddState(HashManager.Instance.SWiseStance2SwipeSlashComboBstance2_swipeSlashComboB);
        // ComboTeleportCCM adds only Start and End parts. Fury part 3 adds two idle parts.
        AddState(HashManager.Instance.SWiseStance2ComboTeleportCCMstance2_comboTeleport1Start2);
        AddState(HashManager.Instance.SWiseStance2ComboTeleportCCMstance2_comboTeleport3End2);
        AddState(HashManager.Instance.SWiseStance2FuryPart3stance2_fury4Idle);
        AddState(HashManager.Instance.SWiseStance2FuryPart3stance2_fury4Idle2);
        // TeleportOOC in three parts, then the remaining entries of combo C, swipe slash combo C
        // and the teleport combo's final end.
        AddState(HashManager.Instance.SWiseStance2TeleportOOCstance2_TeleportOOCStart);
        AddState(HashManager.Instance.SWiseStance2TeleportOOCstance2_TeleportOOCIdle);
        AddState(HashManager.Instance.SWiseStance2TeleportOOCstance2_TeleportOOCEnd);
        AddState(HashManager.Instance.SWiseStance1AntiStaling1stance1_idle2);
        AddState(HashManager.Instance.SWiseStance2ComboCstance2_comboC);
        AddState(HashManager.Instance.SWiseStance2SwipeSlashComboCstance2_swipeSlashComboC);
        AddState(HashManager.Instance.SWiseStance2ComboTeleportFinalstance2_comboTeleport3End);
        
        // The parry counter attack, then the fury sequence: part 1 has a Start and three idle
        // variants, and part 2 has only a Start.
        AddState(HashManager.Instance.SWiseStance2ParryCounterAttackstance2_parry4CounterAtkDble);
        AddState(HashManager.Instance.SWiseStance2FuryPart1stance2_fury1Start);
        AddState(HashManager.Instance.SWiseStance2FuryPart1stance2_fury2Idle);
        AddState(HashManager.Instance.SWiseStance2FuryPart1stance2_fury2Idle3);
        AddState(HashManager.Instance.SWiseStance2FuryPart1stance2_fury2Idle2);
        AddState(HashManager.Instance.SWiseStance2FuryPart2stance2_fury3Start);

        // Jump-on-pillar states: two entries marked Nerfed and two unmarked, each pointing at its
        // own state name.
        AddState(HashManager.Instance.SWiseJumpOnPilarNerfedstance2_JumpOnPilar3);
        AddState(HashManager.Instance.SWiseJumpOnpilllar2Nerfedstance2_JumpOnPilar4);
        AddState(HashManager.Instance.SWiseJumpOnPillarstance2_JumpOnPilar);
        AddState(HashManager.Instance.SWiseJumpOnPilllar2stance2_JumpOnPilar2);
    }
}
