/*
 * Completes an achievement when the boss whose pawn name matches the configured string parameter
 * is beaten. Two routes lead there: a BeatABoss achievement event checked against the arena's boss
 * pawn, and, in Speedrun or Practice mode only, the death of a main enemy with that name.
 */
using System.Collections.Generic;
using System;

public class AchievementBeatNPC : FuriAchievement
{
    string bossName;

    public AchievementBeatNPC(Dictionary<string, object> achievementParams) : base(achievementParams)
    {
        bossName = (string)achievementParams[STRING_PARAM_KEY];
    }

	protected override void RegisterToEvents(bool register)
	{
		if (register)
		{
            GameEventManager.OnAchievementEvent += OnAchievementEvent;
            GameEventManager.OnDeadPawn += OnDeadPawn;
		}
		else
		{
            GameEventManager.OnAchievementEvent -= OnAchievementEvent;
            GameEventManager.OnDeadPawn -= OnDeadPawn;
		}
	}

    void OnAchievementEvent(AchievementEvent.EAchievementEvent achievementEvent)
    {
        // IsAvailable keeps this check from creating the pawn manager; with no manager, the event
        // is ignored.
        if (achievementEvent == AchievementEvent.EAchievementEvent.BeatABoss && PawnManager.IsAvailable())
        {
            AIPawn boss = PawnManager.Instance.GetBossPawn(GameState.Arena);
            if(boss != null && boss.pawnName.Equals(bossName))
                Complete();
        }
    }

	void OnDeadPawn(Pawn pawn)
	{
		if (GlobalGameManager.Instance.CurrentGameMode == GameMode.Speedrun || GlobalGameManager.Instance.CurrentGameMode == GameMode.Practice)
		{
			if (pawn.IsEnemy())
			{
				AIPawn enemy = (AIPawn)pawn;
				if (enemy.aiPawnController.IsMainEnemy () && enemy.pawnName.Equals (bossName)) 
				{		
					Complete ();
				}
			}
		}
	}
}
