/*
 * Tracks a streak of sword parries by the player in an arena fight. Each parried sword-type hit on
 * the player adds one, and any unparried hit on the player resets the streak to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementConsecutiveParry : AchievementEventsInAFight
{

    public AchievementConsecutiveParry( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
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

    void OnHit( HitResolution hitResolution )
    {
        // Check if we are fairly in a given situation for this to count
        if( hitResolution.targetPawnOwner != null && hitResolution.targetPawnOwner.IsPlayer() )
        {
            if( hitResolution.parried )
            {
                // A parried hit of another type neither adds to the streak nor resets it.
                if( hitResolution.hitProperties.type == HitProperties.EHitType.Sword )
                {
                    OnOccurrence();
                }
            }
            else
            {
                ResetEventsInAFight();
            }
        }
    }
}
