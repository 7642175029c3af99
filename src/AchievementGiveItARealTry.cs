/*
 * Completes once the total KO count passed with the event exceeds the configured threshold, then
 * removes its own handler so later increases are not checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementGiveItARealTry : FuriAchievement
{
    int requiredKO;

    public AchievementGiveItARealTry( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
        requiredKO = FuriAchievement.GetIntParam( achievementParams );
        if( requiredKO <= 0 )
        {
            Debug.LogWarning( "Warning: a strictly positive ko count is required for AchievementGiveItARealTry." );
        }
    }

    protected override void RegisterToEvents( bool register )
    {
        if( register )
        {
            GameEventManager.OnTotalKOIncrease += OnTotalKOIncrease;
        }
        else
        {
            GameEventManager.OnTotalKOIncrease -= OnTotalKOIncrease;
        }
    }


    void OnTotalKOIncrease( int ko )
    {
        // The test is strictly greater: with 10 required, a total of 10 does nothing and 11
        // completes.
        if( ko > requiredKO )
        {
            Complete();
            // Removing the handler here stops further checks; a later unregister is then a no-op,
            // since removing an absent delegate does nothing in C#.
            GameEventManager.OnTotalKOIncrease -= OnTotalKOIncrease;
        }
    }

}
