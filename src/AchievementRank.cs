/*
 * Completes when a story-mode run finishes at a configured difficulty with a global rank at or
 * above a configured rank. Both come from a "difficulty_rank" string parameter parsed in the
 * constructor, and the difficulty check passes only when current game data exists and its
 * difficulty was not changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementRank : FuriAchievement
{
    GameDifficulty difficulty;
    GameRanking.Rank rank;

    public AchievementRank( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
        // A missing key throws KeyNotFoundException, and a value that is not a string throws
        // InvalidCastException.
        string paramString = (string) achievementParams[ STRING_PARAM_KEY ];
        string[] paramSplit = paramString.Split( '_' );

        // Example: "furier_s" splits into "furier" and "s", but "furi" or "furi_a_b" give another
        // length, so the constructor logs and returns with both fields left at their defaults.
        if( paramSplit.Length != 2 )
        {
            Debug.LogError( "Error: achievement AchievementRank needs a string param with the syntax difficulty_rank (for example \"furi_a\")." );
            return;
        }

        if( paramSplit[0].Equals( "furi" ) )
        {
            difficulty = GameDifficulty.Medium;
        }
        else if( paramSplit[0].Equals( "furier" ) )
        {
            difficulty = GameDifficulty.Hard;
        }
        else
        {
            // An unknown difficulty only logs; the field keeps its default and rank parsing still
            // goes on.
            Debug.LogError( "Error: achievement AchievementRank needs a string param with the syntax difficulty_rank (for example \"furi_a\"). Difficulty has to be \"furi\" or \"furier\"." );
        }

        if( paramSplit[1].Equals( "a" ) )
        {
            rank = GameRanking.Rank.A;
        }
        else if( paramSplit[1].Equals( "s" ) )
        {
            rank = GameRanking.Rank.S;
        }
        else if( paramSplit[1].Equals( "any" ) )
        {
            // "any" maps to NONE, and the finish check compares integer enum values, so it accepts
            // every rank whose value is at least that of NONE.
            rank = GameRanking.Rank.NONE;
        }
        else
        {
            // An unknown rank only logs, leaving the field at its default.
            Debug.LogError( "Error: achievement AchievementRank needs a string param with the syntax difficulty_rank (for example \"furi_a\"). Rank has to be \"a\", \"s\" or \"any\"." );
        }
    }

    protected override void RegisterToEvents( bool register )
    {
        if( register )
        {
            GameEventManager.OnFinishRun += OnFinishRun;
        }
        else
        {
            GameEventManager.OnFinishRun -= OnFinishRun;
        }

    }

    void OnFinishRun( GameMode gameMode, GameEnding ending, GameDifficulty difficulty, GameRanking ranking, Statistics statistics, GlobalSpeedrunData speedrun )
    {
        // Story mode, right difficulty, and need at least a rank A, S.
        if( gameMode == GameMode.Story && difficulty == this.difficulty && ranking != null && ( int ) ranking.globalRank >= ( int ) rank )
        {
            // The parameter named difficulty shadows the field, so this.difficulty is the parsed
            // value and difficulty is the run's.
            Complete();
        }

    }

    protected override bool CheckForDifficulty()
    {
        // Fails when there is no current game data or when its difficulty was changed.
        if( UnitySingleton<GlobalGameManager>.Instance.CurrentGameData == null || UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._difficultyChanged )
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
