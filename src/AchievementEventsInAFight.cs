/*
 * Base for achievements that need a number of occurrences inside an arena fight. It follows
 * game-state changes so that counting happens only in the Arena state, and it clears the count on
 * entering the arena and on each game reset. Subclasses call base.RegisterToEvents, subscribe
 * their own events, and from those handlers call OnOccurrence to add one or ResetEventsInAFight to
 * start over.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AchievementEventsInAFight : FuriAchievement
{
    // Internal 
    int requiredOccurrences;
    int doneOccurrences;
    bool isActive;

    public AchievementEventsInAFight( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
        // The required count comes from the int parameter; with 0 or less, the first active
        // occurrence already completes.
        requiredOccurrences = FuriAchievement.GetIntParam( achievementParams );
    }

    protected override void RegisterToEvents( bool register )
    {
        if( register )
        {
            GameEventManager.OnChangeGameState += OnChangeGameState;
            // If registration happens while already in the Arena state, monitoring starts here,
            // because no state change will arrive to start it.
            if( UnitySingleton<GameManager>.IsAvailable() && UnitySingleton<GameManager>.Instance.gameState == GameState.Arena )
            {
                // Need to monitor the events 
                GameEventManager.OnGameReset += ResetEventsInAFight;
                isActive = true;
                ResetEventsInAFight();
            }
        }
        else
        {
            GameEventManager.OnChangeGameState -= OnChangeGameState;
        }
    }

    void OnChangeGameState( GameState previous, GameState current )
    {
        if( current == GameState.Arena )
        {
            // Need to monitor the events 
            isActive = true;
            // The count is cleared before the game-reset subscription, so each arena entry starts
            // from zero.
            ResetEventsInAFight();
            GameEventManager.OnGameReset += ResetEventsInAFight;
        }
        else if( previous == GameState.Arena )
        {
            // We stop the monitoring
            GameEventManager.OnGameReset -= ResetEventsInAFight;
            isActive = false;
        }
    }

    protected void OnOccurrence()
    {
        // Occurrences outside the Arena state are dropped.
        if( isActive )
        {
            doneOccurrences++;

            // Example: with 3 required, the third counted occurrence calls Complete.
            if( doneOccurrences >= requiredOccurrences )
            {
                Complete();
            }
        }
    }

    protected void ResetEventsInAFight()
    {
        doneOccurrences = 0;
    }

}
