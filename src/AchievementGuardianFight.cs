/*
 * Completes when a dead pawn is an enemy whose AI controller reports it as the main enemy and a
 * subclass condition holds at that moment. One subclass requires the boss time to be within a
 * configured maximum, and the other requires the combat hit count to be zero.
 */
using UnityEngine;
using System.Collections.Generic;


public abstract class AchievementGuardianFight : FuriAchievement
{

    public AchievementGuardianFight( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override void RegisterToEvents( bool register )
    {
        if( register )
        {
            GameEventManager.OnDeadPawn += OnDeadPawn;
        }
        else
        {
            GameEventManager.OnDeadPawn -= OnDeadPawn;
        }
    }

    void OnDeadPawn( Pawn pawn )
    {
        // Short-circuiting means the subclass condition runs only for the main enemy; the cast
        // assumes every enemy pawn is an AIPawn.
        if( pawn.IsEnemy() && ( ( AIPawn ) pawn ).aiPawnController.IsMainEnemy() && CheckGuardianFightEndCondition() )
        {
            Complete();
        }
    }

    /// <summary>
    /// Evaluated when the main enemy dies, using GameManager values as they stand at that moment.
    /// </summary>
    protected abstract bool CheckGuardianFightEndCondition();
}

// Guardian Fights
public class AchievementGuardianFightDuration : AchievementGuardianFight
{
    int maxDuration;

    public AchievementGuardianFightDuration( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
        maxDuration = FuriAchievement.GetIntParam( achievementParams );
    }

    protected override bool CheckGuardianFightEndCondition()
    {
        // The test is inclusive: a BossTime equal to the configured maximum still completes.
        return UnitySingleton<GameManager>.Instance.BossTime <= maxDuration;
    }
}

public class AchievementGuardianFightPerfect : AchievementGuardianFight
{

    public AchievementGuardianFightPerfect( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
    }

    protected override bool CheckGuardianFightEndCondition()
    {
        // Requires exactly zero CombatHits when the main enemy dies.
        return UnitySingleton<GameManager>.Instance.CombatHits == 0;
    }
}
