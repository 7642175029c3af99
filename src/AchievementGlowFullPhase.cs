/*
 * Completes an achievement when the player's glow stays at maximum for a whole boss phase.
 * Entering the arena hooks the active boss controller's phase changes. Glow events set a per-phase
 * flag whenever glow drops, and a phase change or an enemy death while the flag is still clear
 * completes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementGlowFullPhase : FuriAchievement
{
    AIPawnController currentEnemy;
    bool glowMaxActive = false;
    /// <summary>
    /// True means the current phase is already disqualified; it starts true so that a phase under
    /// way before tracking began never counts.
    /// </summary>
    bool hadGlowOffDuringPhase = true;

    public AchievementGlowFullPhase(Dictionary<string, object> achievementParams) : base(achievementParams)
    {
    }

    protected override void RegisterToEvents(bool register)
    {
        if(register)
        {
            GameEventManager.OnChangeGameState += OnChangeGameState;
            GameEventManager.OnMCGlowMaxActive += OnMCGlowMaxActive;
            GameEventManager.OnDeadPawn += OnDeadPawn;
        }
        else
        {
            GameEventManager.OnChangeGameState -= OnChangeGameState;
            GameEventManager.OnMCGlowMaxActive -= OnMCGlowMaxActive;
            GameEventManager.OnDeadPawn -= OnDeadPawn;
        }
    }

    void OnChangeGameState(GameState previous, GameState current)
    {
        if (current == GameState.Arena)
        {
            currentEnemy = PawnManager.Instance.GetActiveBossPawn().aiPawn.aiPawnController;
            currentEnemy.OnPhaseChanged += OnPhaseChanged;
            hadGlowOffDuringPhase = true;
        }
        else if(previous == GameState.Arena && currentEnemy != null)
        {
            currentEnemy.OnPhaseChanged -= OnPhaseChanged;
            currentEnemy = null;
            hadGlowOffDuringPhase = true;
        }
    }

    void OnMCGlowMaxActive(bool bActive)
    {
        if (GameManager.Instance.gameState == GameState.Arena)
        {
            glowMaxActive = bActive;
            if (!bActive)
                hadGlowOffDuringPhase = true;
        }
    }

    void OnPhaseChanged(int newPhase)
    {
        if (newPhase > 0)
        {
            // Example: phase 1 begins with glow at max, so the flag is false; glow never drops,
            // and the change to phase 2 completes. Unsubscribing here is needed because Deactivate
            // only removes the global event handlers.
            if (!hadGlowOffDuringPhase)
            {
                currentEnemy.OnPhaseChanged -= OnPhaseChanged;
                currentEnemy = null;
                Complete();
            }
            hadGlowOffDuringPhase = glowMaxActive ? false : true;
        }
        else
            hadGlowOffDuringPhase = true;
    }

    void OnDeadPawn(Pawn p)
    {
        if (p.IsEnemy() && !hadGlowOffDuringPhase)
            Complete();
    }
}
