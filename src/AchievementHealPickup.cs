/*
 * Counts heal-projectile pickups by the player's arena game object within one arena fight, as
 * occurrences toward the inherited required count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementHealPickup : AchievementEventsInAFight
{

    public AchievementHealPickup( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
        base.RegisterToEvents( register );

        if( register )
        {
            GameEventManager.OnHealProjectilePickedup += OnHealProjectilePickedup;
        }
        else
        {
            GameEventManager.OnHealProjectilePickedup -= OnHealProjectilePickedup;
        }
    }

    void OnHealProjectilePickedup( GameObject target, HitProperties hitProperties )
    {
        // A pickup counts only when the picker is the player's arena object and the event carries
        // no hit properties; every other pickup is ignored.
        if( target == UnitySingleton<PawnManager>.Instance.GetPlayerGameObject( GameState.Arena ) && hitProperties == null )
        {
            OnOccurrence();
        }
    }
}
