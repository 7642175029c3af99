/*
 * Completes an achievement when one named achievement event is raised. The name comes from the
 * string parameter and is turned into an enum value once, at construction.
 */
using System.Collections.Generic;
using System;

public class AchievementEvent : FuriAchievement
{
    public enum EAchievementEvent
    {
        None,
        EndingInvasion,
        EndingDefense,
		EndingChangeYourMind,
		EndingWing,
		MeetVoiceFreeWorld,
		MeetVoiceLawJail,
		NORRELIACode,
        PathGlow,
        Breakout,
        BeatABoss,
    }

    EAchievementEvent concernedEvent;

    public AchievementEvent(Dictionary<string, object> achievementParams) : base(achievementParams)
    {
        string eventNameKey = (string)achievementParams[STRING_PARAM_KEY];
        try
        {
            // Enum.Parse is case-sensitive here; an unknown name is caught below, leaving
            // concernedEvent at its default None.
            concernedEvent = (EAchievementEvent)Enum.Parse(typeof(EAchievementEvent), eventNameKey);
        }
        catch
        {
            UnityEngine.Debug.LogWarning("Error while parsing event " + eventNameKey + " for achievement " + id);
        }
    }

    protected override void RegisterToEvents(bool register)
    {
        if (register)
            GameEventManager.OnAchievementEvent += OnAchievementEvent;
        else
            GameEventManager.OnAchievementEvent -= OnAchievementEvent;
    }

    private void OnAchievementEvent(EAchievementEvent eventType)
    {
        if (eventType == concernedEvent)
        {
            Complete();
        }
    }

	/// <summary>
	/// Returning false makes CheckForDifficulty skip the Easy-difficulty and missing-game-data
	/// check for this one event.
	/// </summary>
	protected override bool UnlockInGame()
	{
		// the code event doesn't unlock in game
		return (concernedEvent != EAchievementEvent.NORRELIACode);
	}
}
