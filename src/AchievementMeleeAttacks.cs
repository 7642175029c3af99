/*
 * Counts melee triggers during an arena fight. A single melee and a melee sequence each add one
 * occurrence, whatever the sequence id, and the count resets only through the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementMeleeAttacks : AchievementEventsInAFight
{

    public AchievementMeleeAttacks( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
        base.RegisterToEvents( register );

        if( register )
        {
            GameEventManager.OnTriggerMelee += OnTriggerMelee;
            GameEventManager.OnTriggerMeleeSequence += OnTriggerMeleeSequence;
        }
        else
        {
            GameEventManager.OnTriggerMelee -= OnTriggerMelee;
            GameEventManager.OnTriggerMeleeSequence -= OnTriggerMeleeSequence;
        }
    }

    void OnTriggerMelee()
    {
        OnOccurrence();
    }

    void OnTriggerMeleeSequence( MeleeSequenceId sequenceId )
    {
        // The sequence id is ignored, so every sequence counts the same as a single melee.
        OnOccurrence();
    }

}
