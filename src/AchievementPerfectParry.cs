/*
 * Counts perfect parries in one arena fight; the event carries no data, so each one raised while
 * in the Arena state adds one occurrence.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPerfectParry : AchievementEventsInAFight
{

    public AchievementPerfectParry( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
        base.RegisterToEvents( register );

        if( register )
        {
            GameEventManager.OnPerfectParry += OnPerfectParry;
        }
        else
        {
            GameEventManager.OnPerfectParry -= OnPerfectParry;
        }
    }

    void OnPerfectParry()
    {
        OnOccurrence();
    }
}
