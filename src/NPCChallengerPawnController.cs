/*
 * Runs a two-stance boss opponent on top of the shared AI pawn controller. Named special patterns
 * are looked up in a name-to-enum table, stored as the current pattern, and sent to the animator
 * as an integer plus a trigger. The current stance, or the stances of the current and previous
 * fight phases, choose the cutscene ids for phase change, game over, melee and grab. A boost state
 * makes the pawn unstoppable and drives a boost effect's intensity; starting it, game reset and
 * full-HP regen keep that flag and the VFX start/end events in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCChallengerPawnController : AIPawnController {
    /// <summary>
    /// The integer value of each member is sent to the animator as the pattern id, so inserting or
    /// reordering members shifts every later value. The explicit values skip 3 and 41–42. For
    /// example, Stance1QuickDashLeft is 5 and Stance2FeintComboA is 44. No two members share a
    /// value, which CreateMoveEnumsDict relies on for unique name keys.
    /// </summary>
    public enum EChallengerSpecialPattern {
        None,
        Stance1BasicIdle,
        Stance1GuardDefense,
        Stance1PlaceholderAttack = 4,
        Stance1QuickDashLeft,
        Stance1QuickDashRight,
        Stance1ParrySimple,
        Stance1ComboA,
        Stance1ComboB,
        Stance1ComboC,
        Stance1FeintComboA,
        Stance1FeintComboB,
        Stance1FeintComboC,
        Stance1ParryCounterAttackA,
        Stance1ParryCounterAttackB,
        Stance1ParryCounterAttackC,
        Stance1DashAttack,
        Stance1SwipeSlashA,
        Stance1SwipeSlashB,
        Stance1LeftOutOfCorner,
        Stance1RightOutOfCorner,
        Stance1QuickDashBackward,
        Stance1IdleBreak,
        Stance2BasicIdle,
        Stance2ComboD,
        Stance2FeintComboD,
        Stance2Hadoken,
        Stance2Cut,
        Stance2ParrySimple,
        Stance2IdleBreak,
        Stance2GapCloserForward,
        Stance2GapCloserBackward,
        Stance2ChargedSlash3,
        Stance2Boost,
        Stance1DashForwardOOC,
        Stance2DashForwardOOC,
        Stance2ParryCounterAttackA,
        Stance2QuickDashBackward,
        Stance2ChargedBackDash,
        Stance2QuickDashForward,
        Stance2ComboA = 43,
        Stance2FeintComboA,
        Stance2ComboB,
        Stance2FeintComboB,
        Stance2ComboCancelled,
        Stance2BackDash,
        Stance2ParryCounterAttackB,
        Stance2ParryCounterAttackC,
        Stance2ComboShoryuken,
        Stance2ComboSpecial,
        Stance2ChargedSlash2,
        Stance2ChargedSlash1,
        Stance2SpecialHadoken,
        Stance2Shoryuken,
        Stance1TauntUp,
        Stance2TauntUp,
        Stance2TauntGround,
        Stance2TauntDeath,
        Stance1TauntDeath,
        Stance1TauntGround,
        Stance1TauntWelcome,
        Stance2TauntBackDashUp
    }

    /// <summary>
    /// Set by PlaySpecialPattern(EChallengerSpecialPattern) and reset to None by
    /// StopSpecialPattern.
    /// </summary>
    private NPCChallengerPawnController.EChallengerSpecialPattern currentSpecialPattern;

    private bool _inBoostState;

    public NPCChallengerPawnController() {
    }

    /// <summary>
    /// Uses the stance of the current phase and of the one before it, and defaults to 1 when there
    /// is no such phase. For example, with phase stances [1, 2, 2], phase 0 gives Challenger1To1,
    /// phase 1 gives Challenger1To2 and phase 2 gives Challenger2To2. A stance other than 1 or 2
    /// gives None. Phase 0 in stance 2 yields Challenger1To2, because the missing previous stance
    /// counts as 1.
    /// </summary>
    public override PhaseChangeSequenceId phaseChangeSequenceId {
        get {
            int stance = (this.currentPhaseNumber >= 0 ? this.bossFightPhases.phases[this.currentPhaseNumber].bossPhaseContainer.stance : 1);
            int previousStance = (this.currentPhaseNumber > 0 ? this.bossFightPhases.phases[this.currentPhaseNumber - 1].bossPhaseContainer.stance : 1);
            if (stance == 1) {
                return PhaseChangeSequenceId.Challenger1To1;
            }
            if (stance != 2) {
                return PhaseChangeSequenceId.None;
            }
            if (previousStance != 1) {
                return PhaseChangeSequenceId.Challenger2To2;
            }
            return PhaseChangeSequenceId.Challenger1To2;
        }
    }

    public override GameOverSequenceId gameOverSequenceId {
        get {
            int stance = this._currentStance;
            if (stance == 1) {
                return GameOverSequenceId.ChallengerStance1;
            }
            if (stance != 2) {
                return GameOverSequenceId.Generic;
            }
            return GameOverSequenceId.ChallengerStance2;
        }
    }

    /// <summary>
    /// Both known stances return None, and only an unrecognised stance value falls through to
    /// Generic.
    /// </summary>
    public override MeleeSequenceId meleeSequenceId {
        get {
            int stance = this._currentStance;
            if (stance == 1) {
                return MeleeSequenceId.None;
            }
            if (stance != 2) {
                return MeleeSequenceId.Generic;
            }
            return MeleeSequenceId.None;
        }
    }

    public override GrabSequenceId grabSequenceId {
        get {
            int stance = this._currentStance;
            if (stance == 1) {
                return GrabSequenceId.ChallengerStance1;
            }
            if (stance != 2) {
                return GrabSequenceId.None;
            }
            return GrabSequenceId.ChallengerStance2;
        }
    }

    /// <summary>
    /// The setter acts only on a real change and sets the boost effect's intensity to 1 while
    /// boosting and 0 otherwise. This needs boostVFX to be assigned, which Awake does. The matching
    /// GameEventManager start and end calls are made separately by the callers.
    /// </summary>
    private bool inBoostState {
        get {
            return this._inBoostState;
        }
        set {
            if (value != this._inBoostState) {
                this._inBoostState = value;
                this.boostVFX.intensity = (!this._inBoostState ? 0 : 1);
            }
        }
    }

    public VFXWeaponCharge katanaChargeVFX {
        get;
        set;
    }

    public VFXWeaponCharge paddleChargeVFX {
        get;
        set;
    }

    public VFXChallengerBoost boostVFX {
        get;
        set;
    }

    /// <summary>
    /// The base setup runs first, then the three effect components are taken from child transforms
    /// found by these exact names. Renaming those children in the prefab breaks this lookup.
    /// </summary>
    public override void Awake() {
        base.Awake();
        this.katanaChargeVFX = Helper.FindTransform(base.transform, "VFX_Challenger_WeaponCharge_Katana").GetComponent<VFXWeaponCharge>();
        this.paddleChargeVFX = Helper.FindTransform(base.transform, "VFX_Challenger_WeaponCharge_Paddle").GetComponent<VFXWeaponCharge>();
        this.boostVFX = Helper.FindTransform(base.transform, "VFX_ChallengerBoostState").GetComponent<VFXChallengerBoost>();
    }

    /// <summary>
    /// Stun is allowed only while HP is above zero.
    /// </summary>
    public override bool CanBeStunned() {
        return this.pawn.damageable.hp > 0f;
    }

    public override bool CanTriggerEndFightMelee() {
        return false;
    }

    /// <summary>
    /// In close-combat mode while in stance 2, a positive requested range is returned unchanged
    /// instead of going through the base check. Zero or negative ranges, the other stance and
    /// normal mode all use the base result.
    /// </summary>
    protected override float CheckStrongsideRange(float requestedRange) {
        if (UnitySingleton<GameManager>.Instance.closeCombatModeOn && requestedRange > 0f && this.currentStance == 2) {
            return requestedRange;
        }
        return base.CheckStrongsideRange(requestedRange);
    }

    /// <summary>
    /// Maps each member's name to its value, including "None". Enum.GetValues lists each distinct
    /// value, and Add would throw if two values produced the same name.
    /// </summary>
    protected override void CreateMoveEnumsDict() {
        this._movesEnums = new Dictionary<string, Enum>();
        foreach (NPCChallengerPawnController.EChallengerSpecialPattern value in Enum.GetValues(typeof(NPCChallengerPawnController.EChallengerSpecialPattern))) {
            this._movesEnums.Add(value.ToString(), value);
        }
    }

    /// <summary>
    /// In 2D combat, the offset is projected onto the reference's right axis, which drops any
    /// sideways or vertical part. For example, with right = (1, 0, 0), an offset of (0.3, 0, 0.4)
    /// becomes (0.3, 0, 0).
    /// </summary>
    public override void ExecuteMove(Vector3 moveOffset) {
        if (UnitySingleton<GameManager>.Instance.combat2DOn) {
            moveOffset = UnitySingleton<GameManager>.Instance.combat2dReference.right * Vector3.Dot(moveOffset, UnitySingleton<GameManager>.Instance.combat2dReference.right);
        }
        base.ExecuteMove(moveOffset);
    }

    public override float GetCloseObstacleRadius() {
        return 0.5f;
    }

    /// <summary>
    /// Boost overrides the base rule; outside boost, the base decides.
    /// </summary>
    public override bool IsUnstoppable() {
        if (this.inBoostState) {
            return true;
        }
        return base.IsUnstoppable();
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }

    /// <summary>
    /// Boost is cleared on reset only if active, so no end event is sent without a matching start.
    /// </summary>
    public override void OnGameReset() {
        base.OnGameReset();
        if (this.inBoostState) {
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Challenger_BoostState, base.gameObject);
            this.inBoostState = false;
        }
    }

    /// <summary>
    /// A failed lookup or cast is caught and logged, and leaves the pattern at None, so unknown
    /// names and "None" itself both return false without touching the animator. The current-pattern
    /// check is given the new name before the overload below overwrites currentSpecialPattern.
    /// </summary>
    public override bool PlaySpecialPattern(string enumName) {
        NPCChallengerPawnController.EChallengerSpecialPattern pattern = NPCChallengerPawnController.EChallengerSpecialPattern.None;
        try {
            pattern = (NPCChallengerPawnController.EChallengerSpecialPattern)this.movesEnums[enumName];
        } catch {
            Debug.LogWarning(string.Concat("Error while parsing ", enumName));
        }
        if (pattern == NPCChallengerPawnController.EChallengerSpecialPattern.None) {
            return false;
        }
        this.CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
        this.PlaySpecialPattern(pattern);
        return true;
    }

    public void PlaySpecialPattern(NPCChallengerPawnController.EChallengerSpecialPattern patternId) {
        this.currentSpecialPattern = patternId;
        // The parameter must be set before the trigger fires so the animator reads the new id.
        this.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)this.currentSpecialPattern);
        this.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    /// <summary>
    /// Signals the final hit only when the current phase index is the last one (for example index 2
    /// of 3 phases) and HP, read after the base call, minus this damage is at or below zero.
    /// </summary>
    public override void ReceiveDamages(float damage, HitResolution hitResolution) {
        base.ReceiveDamages(damage, hitResolution);
        if (this.pawn.damageable.hp - damage <= 0f && this.currentPhaseNumber == this.bossFightPhases.phases.Count - 1) {
            GameEventManager.BossLastHit();
        }
    }

    /// <summary>
    /// Ignores the flag and always stores -1.
    /// </summary>
    protected override void SetRecoverSlowHitsAllowedRemainingAmount(bool lastHitIsCcmNoBackSlashDefense = false) {
        this.recoverSlowHitsAllowedRemainingAmount = -1;
    }

    /// <summary>
    /// Returns early while already boosting, so the VFX start event is sent only once per boost.
    /// </summary>
    public void StartBoostState() {
        if (this.inBoostState) {
            return;
        }
        this.inBoostState = true;
        GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Challenger_BoostState, base.gameObject);
    }

    /// <summary>
    /// The pattern is cleared after the base stop runs.
    /// </summary>
    public override void StopSpecialPattern() {
        base.StopSpecialPattern();
        this.currentSpecialPattern = NPCChallengerPawnController.EChallengerSpecialPattern.None;
    }

    public override void Start() {
        base.Start();
    }

    /// <summary>
    /// Full regeneration ends an active boost in the same way as a game reset.
    /// </summary>
    protected override void HandleOnRegenFullHP(float duration) {
        base.HandleOnRegenFullHP(duration);
        if (this.inBoostState) {
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Challenger_BoostState, base.gameObject);
            this.inBoostState = false;
        }
    }

    public override void Update() {
        base.Update();
    }
}
