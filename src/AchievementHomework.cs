/*
 * Completes an achievement once the global list of watched how-to videos reaches a threshold,
 * checked each time a new video is watched.
 */
using System.Collections.Generic;

public class AchievementHomework : FuriAchievement
{
    int homeworkCount;

    public AchievementHomework(Dictionary<string, object> achievementParams) : base(achievementParams)
    {
		homeworkCount = GetIntParam(achievementParams);
    }

	/// <summary>
	/// Returning false exempts it from the difficulty check in Complete.
	/// </summary>
	protected override bool UnlockInGame()
	{
		return false;
	}

	protected override void RegisterToEvents(bool register)
	{
		if (register)
		{
            GameEventManager.OnWatchNewHowToVideo += OnWatchNewHowToVideo;
		}
		else
		{
            GameEventManager.OnWatchNewHowToVideo -= OnWatchNewHowToVideo;
		}
	}

    void OnWatchNewHowToVideo(string video)
    {
		// Example: with a threshold of 5, the fifth watched video gives a count of 5 and completes
		// it.
		if (GlobalGameManager.Instance.GlobalGameData != null && GlobalGameManager.Instance.GlobalGameData._homeworkList.Count >= homeworkCount)
        {
            GameEventManager.OnWatchNewHowToVideo -= OnWatchNewHowToVideo; 
            Complete();
        }
    }
}
