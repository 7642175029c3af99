/*
 * Resets Steam stats and achievements for the current user, then deactivates every achievement the
 * social manager tracks. Both steps require SteamManager to be initialized.
 */
using UnityEngine;

public class ResetSteamAchievements : DebugCommand
{
	public ResetSteamAchievements() : base(4000)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Reset Steam achievements");
	}

	public override void Execute()
	{
		if (SteamManager.Initialized)
		{
			// Passing true makes Steamworks clear achievements as well as stats.
			Steamworks.SteamUserStats.ResetAllStats(true);
			foreach (var achievement in UnitySingleton<SocialManager>.Instance.achievements)
			{
				achievement.Value.Activate(false);
			}
		}
	}

	public override bool Bindable()
	{
		return false;
	}

	public override bool Activable()
	{
		return SteamManager.Initialized;
	}
}
