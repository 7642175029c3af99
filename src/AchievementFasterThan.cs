/*
 * Completes when a speedrun finishes on the Rebel ending at Medium difficulty or higher with a
 * total time below the configured maximum. UnlockInGame is overridden to return false, and the
 * difficulty check passes only when current game data exists and its _difficultyChanged flag is
 * unset.
 */
using UnityEngine;
using System.Collections.Generic;


public class AchievementFasterThan : FuriAchievement
{
    int maxDuration;

    public AchievementFasterThan( Dictionary<string, object> achievementParams )
        : base( achievementParams )
    {
        maxDuration = FuriAchievement.GetIntParam( achievementParams );
        if( maxDuration <= 0 )
        {
            // This only logs; the achievement is still built, and with a maximum of 0 a TotalTime
            // of 0 already fails the test.
            Debug.LogError( "Achievement Faster Than X max duration should be positive." );
        }
    }

    protected override bool UnlockInGame()
    {
        return false;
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
        // The test is strict: a TotalTime equal to the maximum does not complete, and a null
        // speedrun never completes.
        if( gameMode == GameMode.Speedrun && ending == GameEnding.Rebel && difficulty >= GameDifficulty.Medium && speedrun != null && speedrun.TotalTime < maxDuration )
        {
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
