/*
 * Counts repels of projectiles flagged ownedByMC during an arena fight, ignoring any repel that
 * comes within five frames of the last counted one.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementBulletParry : AchievementEventsInAFight
{
    // Internal
    int lastEventFrame;

    public AchievementBulletParry( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
        lastEventFrame = 0;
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
        // Example: a repel counted at frame 100 blocks repels at frames 101 to 105, and the next
        // can count from frame 106.
        if( p.ownedByMC && Time.frameCount > lastEventFrame + 5 )
        {
            OnOccurrence();
            // The frame is stored only when a repel counts, so the window runs from the last
            // counted repel.
            lastEventFrame = Time.frameCount;
        }
    }
}
