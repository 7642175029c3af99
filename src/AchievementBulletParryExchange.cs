/*
 * Counts repels by launch time, taken as now minus the projectile's elapsed time, against a stored
 * reference launch time. A repel outside that window resets the count and, if its projectile isn't
 * ownedByMC, makes that projectile's launch time the new reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementBulletParryExchange : AchievementEventsInAFight
{
    // Internal
    float currentRepelledProjectileTriggerDate;

    public AchievementBulletParryExchange( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
        base.RegisterToEvents( register );

        if( register )
        {
            GameEventManager.OnProjectileRepelled += OnProjectileRepelled;
        }
        else
        {
            GameEventManager.OnProjectileRepelled -= OnProjectileRepelled;
        }
    }

    void OnProjectileRepelled( Projectile p )
    {
        // Example: with a reference of 10.0, an ownedByMC projectile launched at 10.05 counts, one
        // launched at 10.3 resets the count, and a non-ownedByMC projectile inside the window
        // changes nothing.
        if( Mathf.Abs( Time.time - p.elapsedTime - currentRepelledProjectileTriggerDate ) <= 0.1f && p.ownedByMC )
        {
            OnOccurrence();
        }
        else if( Mathf.Abs( Time.time - p.elapsedTime - currentRepelledProjectileTriggerDate ) > 0.1f )
        {
            ResetEventsInAFight();
            if( !p.ownedByMC )
            {
                currentRepelledProjectileTriggerDate = Time.time - p.elapsedTime;
            }
        }
    }
}
