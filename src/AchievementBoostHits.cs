/*
 * Counts, within one arena fight, boost attacks by the player that hit an enemy for at least one
 * whole point of damage; each counts as one occurrence toward the inherited required count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementBoostHits : AchievementEventsInAFight
{

    public AchievementBoostHits( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
        // The base call comes first so arena-state tracking is subscribed and unsubscribed
        // together with this hit handler.
        base.RegisterToEvents( register );

        if( register )
        {
            GameEventManager.OnHit += OnHit;
        }
        else
        {
            GameEventManager.OnHit -= OnHit;
        }
    }

    void OnHit( HitResolution hr )
    {
        // Check if there are special conditions for this hit to count
        if( hr.targetPawnOwner != null && hr.targetPawnOwner.IsEnemy() && hr.instigatorPawnOwner != null && hr.instigatorPawnOwner.IsPlayer()
            && ( int ) hr.effectiveDamage > 0 && ( hr.hitProperties.specialProperty & HitProperties.ESpecialProperty.BoostAttack ) != 0 )
        {
            // Damage is cast to int before the test, so a hit dealing 0.9 truncates to 0 and is
            // not counted.
            OnOccurrence();
        }
    }
}
