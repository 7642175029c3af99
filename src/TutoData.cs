/*
 * A tutorial step asset: one required player action, the game state, boss phase and mode it
 * applies to, and how many times the action must happen. ShouldStart checks live boss and player
 * state. StartTuto subscribes a counting handler to the matching event and primes the boss
 * controller, after which ShouldShowInputVisual, ShouldBeFullOpacity and ShouldEndTuto are polled.
 * EndTuto removes the same handler and adjusts the boss tutorial flags. The handlers share
 * remainingOccurrences and startDate with the polling methods; each counted action decrements the
 * counter, and reaching zero ends the step.
 */
using System;
using UnityEngine;

public class TutoData : ScriptableObject
{
    public enum ETutoRequiredAction
    {
        ShootEnemy,
        ParrySlashInGivenPattern,
        ChargeShootEnemy,
        ChargeSlashEnemy,
        Dodge,
        CounterAttackAfterParry,
        TriggerMelee,
        SlashWeakEnemy,
        DodgeStrongside,
        AutoWalk
    }

    public string description;
    public InputVisual iconAnim;
    public ETutoRequiredAction requiredAction;
    public string specificParameter;
    /// <summary>
    /// Number of counted actions that finish the step, copied into remainingOccurrences by
    /// StartTuto. AutoWalk and TriggerMelee subscribe no handler, so those steps end only through
    /// the state checks in ShouldEndTuto.
    /// </summary>
    public int requiredActionOccurrences;
    public GameState gameState = GameState.Arena;
    /// <summary>
    /// Boss phase counted from 1, while the boss controller counts from 0: phaseNumber 1 matches
    /// currentPhaseNumber 0.
    /// </summary>
    public int phaseNumber = 1;
    /// <summary>
    /// Compared with GameManager.closeCombatModeOn. In the Arena the step can start only while
    /// close combat mode differs from this value, and it ends once they match.
    /// </summary>
    public bool arenaMode = true;
    /// <summary>
    /// Seconds of Time.time after StartTuto, or after the last early action, before the input
    /// visual appears.
    /// </summary>
    public float delayBeforeStart = 10f;
    /// <summary>
    /// Runtime progress kept out of Unity serialization. remainingOccurrences stays -1 until
    /// StartTuto, so ShouldEndTuto's zero test cannot pass before the step has started.
    /// </summary>
    [NonSerialized] bool hasBeenPlayed;
    [NonSerialized] int remainingOccurrences = -1;
    [NonSerialized] float startDate;

    public bool ShouldStart()
    {
        // Outside its game state a step neither starts here nor stays running in ShouldEndTuto.
        if (UnitySingleton<GameManager>.Instance.gameState != gameState)
        {
            return false;
        }

        // ChargeShootEnemy has no case below, so it starts with no boss or player condition.
        var shouldHappen = true;
        switch (requiredAction)
        {
            case ETutoRequiredAction.AutoWalk:
                var pp = PawnManager.Instance.GetCurrentPlayerPawn();
                // Offered only while the player is not already auto-moving; ShouldEndTuto ends it
                // once auto-move is in use.
                shouldHappen = !pp.playerPawnController.IsUsingAutoMove;
                break;
            case ETutoRequiredAction.ShootEnemy:
                var ai = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Offered while the boss still has shield; ShouldEndTuto ends it when shieldHp
                // drops to 0 or below.
                shouldHappen = ai.shieldHp > 0;
                break;
            case ETutoRequiredAction.ParrySlashInGivenPattern:
                var ai2 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Because && binds tighter than ||, this reads: the boss is not recovering,
                // stunned, playing a hit animation or on the ground, and no in-game sequence runs;
                // or else the Arena player pawn is on the ground, which alone is enough.
                shouldHappen = !ai2.pawnStateController.currentState.IsInRecoverEvent()
                               && UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.InGameSequence
                               && !ai2.pawnStateController.currentState.IsStun()
                               && !ai2.pawnStateController.currentState.IsPlayingHitAnimation()
                               && !ai2.pawnStateController.currentState.IsOnGround()
                               || PawnManager.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsOnGround();
                break;
            case ETutoRequiredAction.CounterAttackAfterParry:
                var ai3 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Grouped as (boss in a recover event and an NPCLawPawnController that cannot
                // defend for the tutorial) or boss stunned. A stunned boss of any controller type
                // passes.
                shouldHappen = ai3.pawnStateController.currentState.IsInRecoverEvent() && ai3 is NPCLawPawnController npc && !npc.CanDefendRelatedToTuto()
                               || ai3.pawnStateController.currentState.IsStun();
                break;
            case ETutoRequiredAction.ChargeSlashEnemy:
                var ai4 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Mirrors ShouldEndTuto: the step runs only while the boss is neither stunned nor
                // in an automatic sequence.
                shouldHappen = !ai4.pawnStateController.currentState.IsStun()
                               && !ai4.pawnStateController.currentState.IsInAutomaticSequence();
                break;
            case ETutoRequiredAction.Dodge:
                // Dodge depends only on arenaMode: true lets it start, and when false
                // ShouldEndTuto ends it at once.
                shouldHappen = arenaMode;
                break;
            case ETutoRequiredAction.TriggerMelee:
                var ai5 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                shouldHappen = ai5.pawnStateController.currentState.IsStun();
                break;
            case ETutoRequiredAction.SlashWeakEnemy:
                var ai6 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                shouldHappen = ai6.IsWeakened();
                break;
            case ETutoRequiredAction.DodgeStrongside:
                var ai7 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                shouldHappen = ai7.IsPlayerInStrongside();
                break;
        }

        // Parsed as gameState != Arena || (close combat differs from arenaMode && boss phase + 1
        // == phaseNumber). Outside the Arena this is true without reading the boss pawn. In the
        // Arena, with arenaMode true and phaseNumber 1, it holds only while close combat is off
        // and currentPhaseNumber is 0.
        var needMatchSpecificParameters =
            gameState != GameState.Arena || 
            UnitySingleton<GameManager>.Instance.closeCombatModeOn != arenaMode
            && PawnManager.Instance.GetCurrentBossPawn().aiPawnController.currentPhaseNumber + 1 == phaseNumber;

        return shouldHappen
               && !hasBeenPlayed
               && needMatchSpecificParameters;
    }

    public void OnGameReset()
    {
        // Clears the played flag so ShouldStart can pass again after a reset.
        hasBeenPlayed = false;
    }

    public void StartTuto()
    {
        // Each subscription here has a matching removal in EndTuto. Adding a case without its
        // removal would leave the handler counting after the step ends.
        switch (requiredAction)
        {
            case ETutoRequiredAction.ShootEnemy:
                GameEventManager.OnHit += OnCheckHitEnemyWithBullet;
                break;
            case ETutoRequiredAction.ParrySlashInGivenPattern:
                var ai = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                if (ai is NPCLawPawnController npc)
                {
                    // Puts the boss into its parry tutorial mode and clears the per-move slash
                    // tracking that OnCheckParry reads.
                    npc.parryCounterAttackTuto = true;
                    npc.remainingSlashesAmountInCurrentMove = -1;
                    npc.didParryLastSlashInCurrentMove = false;
                }

                PawnManager.Instance.GetCurrentPlayerPawn().HealProjectilePickedup += OnCheckParry;
                break;
            case ETutoRequiredAction.CounterAttackAfterParry:
                var ai2 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                if (ai2 is NPCLawPawnController npc2)
                {
                    // Asks the boss to reset its parry counter-attack tutorial at its next
                    // pattern; EndTuto clears both flags.
                    npc2.resetParryCounterAttackTutoAtNextPattern = true;
                }

                GameEventManager.OnHit += OnCheckHitEnemyWithSlash;
                break;
            case ETutoRequiredAction.ChargeShootEnemy:
                GameEventManager.OnHit += OnCheckHitEnemyWithChargedShoot;
                break;
            case ETutoRequiredAction.ChargeSlashEnemy:
                GameEventManager.OnPlayerWillSwordAttack += OnCheckPlayerWillSwordAttack;
                break;
            case ETutoRequiredAction.Dodge:
                GameEventManager.OnDodgeStart += OnCheckPlayerDodge;
                break;
            case ETutoRequiredAction.SlashWeakEnemy:
                GameEventManager.OnCloseCombatModeChange += OnCheckCCMModeChange;
                break;
            case ETutoRequiredAction.DodgeStrongside:
                // Shares the Dodge handler, then asks the boss to defend if hit within a pattern,
                // with its hit flag cleared.
                GameEventManager.OnDodgeStart += OnCheckPlayerDodge;

                var ai3 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                if (ai3 is NPCLawPawnController npc3)
                {
                    npc3.tutoDefendIfMCHitInPattern = true;
                    npc3.tutoDefendIfMCHitInPatternMCWasHit = false;
                }
                break;
        }

        // Starts the count: with 3, three counted actions bring it to 0 and ShouldEndTuto returns
        // true. startDate uses scaled Time.time, so the delay does not advance while the time
        // scale is 0.
        remainingOccurrences = requiredActionOccurrences;
        startDate = Time.time;
    }

    public bool ShouldShowInputVisual()
    {
        // Example: delayBeforeStart 10 and StartTuto at Time.time 100 show the visual just after
        // 110, unless the step is already ending.
        return Time.time - startDate > delayBeforeStart
               && !ShouldEndTuto();
    }

    public bool ShouldBeFullOpacity()
    {
        // Only the parry step dims. It is fully opaque while the boss plays the pattern named by
        // specificParameter and is not recovering; every other action stays fully opaque.
        if (requiredAction == ETutoRequiredAction.ParrySlashInGivenPattern)
        {
            var ai = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
            return ai.currentPlayedPattern != null
                    && ai.currentPlayedPattern.patternName.Equals(specificParameter)
                    && !ai.pawnStateController.currentState.IsInRecoverEvent();
        }

        return true;

    }

    public bool ShouldEndTuto()
    {
        if (UnitySingleton<GameManager>.Instance.gameState != gameState)
        {
            return true;
        }

        var hasBeenDone = false;
        switch (requiredAction)
        {
            case ETutoRequiredAction.AutoWalk:
                var pp = PawnManager.Instance.GetCurrentPlayerPawn();
                hasBeenDone = pp.playerPawnController.IsUsingAutoMove;
                break;
            case ETutoRequiredAction.ShootEnemy:
                var ai = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                hasBeenDone = ai.shieldHp <= 0;
                break;
            case ETutoRequiredAction.ParrySlashInGivenPattern:
                var ai2 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Done when the boss recovers, is stunned or an in-game sequence begins, provided
                // the Arena player pawn is not on the ground. A grounded player keeps the step
                // open, matching its start condition.
                hasBeenDone = (ai2.pawnStateController.currentState.IsInRecoverEvent()
                               || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.InGameSequence
                               || ai2.pawnStateController.currentState.IsStun())
                              && !PawnManager.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsOnGround();
                break;
            case ETutoRequiredAction.CounterAttackAfterParry:
                var ai3 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                var playerPawnCtrl = PawnManager.Instance.GetCurrentPlayerPawn().playerPawnController;
                // Grouped as (NPCLawPawnController with parryCounterAttackTuto off) or any later
                // test. The boss dodging, guarding or idling, either pawn on the ground, or an
                // in-game sequence each end the step.
                hasBeenDone = ai3 is NPCLawPawnController npc && !npc.parryCounterAttackTuto
                              || ai3.pawnStateController.currentState.IsDodging() || ai3.pawnStateController.currentState.IsGuarding()
                              || (ai3.currentPlayedPattern != null && ai3.currentPlayedPattern.patternType == BossPhase.EPatternType.Idle)
                              || ai3.pawnStateController.currentState.IsOnGround() || playerPawnCtrl.pawnStateController.currentState.IsOnGround()
                              || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.InGameSequence;
                break;
            case ETutoRequiredAction.ChargeShootEnemy:
                var ai4 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // The step ends once the boss plays its weakened animation, whatever the count.
                hasBeenDone = ai4.pawnStateController.currentState.IsPlayingWeakenedAnimation();
                break;
            case ETutoRequiredAction.ChargeSlashEnemy:
                var ai5 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                hasBeenDone = ai5.pawnStateController.currentState.IsStun()
                              || ai5.pawnStateController.currentState.IsInAutomaticSequence();
                break;
            case ETutoRequiredAction.Dodge:
                hasBeenDone = !arenaMode;
                break;
            case ETutoRequiredAction.TriggerMelee:
                var ai2b = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // With no counting handler, TriggerMelee lasts only while the boss stays stunned.
                hasBeenDone = !ai2b.pawnStateController.currentState.IsStun();
                break;
            case ETutoRequiredAction.SlashWeakEnemy:
                var ai6 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Ends when close combat mode is on or the boss is no longer weakened.
                hasBeenDone = UnitySingleton<GameManager>.Instance.closeCombatModeOn || !ai6.IsWeakened();
                break;
            case ETutoRequiredAction.DodgeStrongside:
                var ai7 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                hasBeenDone = !ai7.IsPlayerInStrongside();
                break;
        }

        // The same name here holds the inverse test. Only in the Arena is it true, when close
        // combat equals arenaMode or the boss has moved to another phase; outside the Arena the
        // boss pawn is not read.
        var needMatchSpecificParameters =
            gameState == GameState.Arena &&
            (UnitySingleton<GameManager>.Instance.closeCombatModeOn == arenaMode
            || PawnManager.Instance.GetCurrentBossPawn().aiPawnController.currentPhaseNumber + 1 != phaseNumber);

        return hasBeenDone
               || remainingOccurrences == 0 || needMatchSpecificParameters;
    }

    public void EndTuto()
    {
        switch (requiredAction)
        {
            case ETutoRequiredAction.ShootEnemy:
                GameEventManager.OnHit -= OnCheckHitEnemyWithBullet;
                break;
            case ETutoRequiredAction.ParrySlashInGivenPattern:
                PawnManager.Instance.GetCurrentPlayerPawn().HealProjectilePickedup -= OnCheckParry;
                var ai = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                // Net effect: the reset flag is set when the boss is an NPCLawPawnController, not
                // stunned, and either not recovering or able to defend for the tutorial. A
                // recovering boss that cannot defend is left unchanged, which is the state in
                // which CounterAttackAfterParry can start.
                if (!ai.pawnStateController.currentState.IsInRecoverEvent()
                    || !(ai is NPCLawPawnController npc)
                    || npc.CanDefendRelatedToTuto())
                {
                    if (!ai.pawnStateController.currentState.IsStun() && ai is NPCLawPawnController lawAi)
                    {
                        lawAi.resetParryCounterAttackTutoAtNextPattern = true;
                    }
                }
                break;
            case ETutoRequiredAction.CounterAttackAfterParry:
                GameEventManager.OnHit -= OnCheckHitEnemyWithSlash;
                var ai2 = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
                if (ai2 is NPCLawPawnController npc2)
                {
                    // Turns the boss parry tutorial mode fully off, including the deferred reset
                    // requested at start.
                    npc2.parryCounterAttackTuto = false;
                    npc2.resetParryCounterAttackTutoAtNextPattern = false;
                }
                break;
            case ETutoRequiredAction.ChargeShootEnemy:
                GameEventManager.OnHit -= OnCheckHitEnemyWithChargedShoot;
                break;
            case ETutoRequiredAction.ChargeSlashEnemy:
                GameEventManager.OnPlayerWillSwordAttack -= OnCheckPlayerWillSwordAttack;
                break;
            case ETutoRequiredAction.Dodge:
                GameEventManager.OnDodgeStart -= OnCheckPlayerDodge;
                break;
            case ETutoRequiredAction.SlashWeakEnemy:
                GameEventManager.OnCloseCombatModeChange -= OnCheckCCMModeChange;
                break;
            case ETutoRequiredAction.DodgeStrongside:
                GameEventManager.OnDodgeStart -= OnCheckPlayerDodge;
                break;
        }
    }

    void OnRequiredActionOccurrence()
    {
        remainingOccurrences--;
        // An action counted before the visual appears restarts the delay. With delay 10, start at
        // 100 and an action at 104, startDate becomes 104 and the visual waits until 114.
        if (Time.time - startDate < delayBeforeStart)
        {
            startDate = Time.time;
        }
    }

    void OnCheckHitEnemyWithBullet(HitResolution hitResolution)
    {
        // Counts only bullets from the current player that hit the current boss; the charged-shot
        // handler adds a charged test.
        if (hitResolution.IsPawnInstigator(PawnManager.Instance.GetCurrentPlayerPawn())
            && hitResolution.IsPawnTarget(PawnManager.Instance.GetCurrentBossPawn())
            && hitResolution.hitProperties.type == HitProperties.EHitType.Bullet)
        {
            OnRequiredActionOccurrence();
        }
    }

    void OnCheckHitEnemyWithSlash(HitResolution hitResolution)
    {
        if (hitResolution.IsPawnInstigator(PawnManager.Instance.GetCurrentPlayerPawn())
            && hitResolution.IsPawnTarget(PawnManager.Instance.GetCurrentBossPawn())
            && hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
        {
            OnRequiredActionOccurrence();
        }
    }

    void OnCheckParry()
    {
        var ai = PawnManager.Instance.GetCurrentBossPawn().aiPawnController;
        // A parry made when the boss has no slashes left in its move marks the last slash as
        // parried. Every parry is counted either way.
        if (ai is NPCLawPawnController npc && npc.remainingSlashesAmountInCurrentMove == 0)
        {
            npc.didParryLastSlashInCurrentMove = true;
        }
        OnRequiredActionOccurrence();
    }

    void OnCheckHitEnemyWithChargedShoot(HitResolution hitResolution)
    {
        if (hitResolution.IsPawnInstigator(PawnManager.Instance.GetCurrentPlayerPawn())
            && hitResolution.IsPawnTarget(PawnManager.Instance.GetCurrentBossPawn())
            && hitResolution.hitProperties.type == HitProperties.EHitType.Bullet
            && hitResolution.hitProperties.charged)
        {
            OnRequiredActionOccurrence();
        }
    }

    void OnCheckPlayerWillSwordAttack()
    {
        // Reads the Arena player pawn rather than the current one. Any sword attack started with a
        // charge above 0 counts.
        var playerPawnController = PawnManager.Instance.GetPlayerPawn(GameState.Arena).playerPawnController;
        var charge = playerPawnController.swordChargeRatio;
        if (charge > 0f)
        {
            OnRequiredActionOccurrence();
        }
    }

    void OnCheckPlayerDodge(GameObject go)
    {
        // Only a dodge by the current player pawn's GameObject counts.
        if (PawnManager.Instance.GetCurrentPlayerPawn().gameObject == go)
        {
            OnRequiredActionOccurrence();
        }
    }

    void OnCheckCCMModeChange(bool ccm)
    {
        // Only switching close combat mode on counts; switching it off is ignored.
        if (ccm)
        {
            OnRequiredActionOccurrence();
        }
    }
}
