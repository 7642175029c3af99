/*
 * Holds the static choice between the OneMoreFight and Soundtrack DLC that the store and DLC log
 * commands read. It also provides the Steam-readiness check those commands use for Activable.
 */
using UnityEngine;

public class SwitchSelectedStoreDlc : DebugCommand
{
	public SwitchSelectedStoreDlc() : base(5001)
	{

	}

	public static bool testingOneMoreFight = true;

	public override string GetDisplayName()
	{
		return string.Format("SelectedDlc: " + GetSelectedDlcName());
	}

	public static string GetSelectedDlcName()
	{
		return testingOneMoreFight ? "OneMoreFight" : "Soundtrack";
	}

	public override void Execute()
	{
		testingOneMoreFight = !testingOneMoreFight;
	}

	public override bool Activable()
	{
		return IsSteamSocialActive();
	}

	public override DebugState AvailableState()
	{
		return DebugState.MainMenu;
	}

	public static bool IsSteamSocialActive()
	{
		// The manager must exist and have an active backend before isInitialized is read;
		// otherwise the result is false.
		if (UnitySingleton<SocialManager>.IsAvailable()
			&& (UnitySingleton<SocialManager>.Instance.Active != null))
		{
			return (UnitySingleton<SocialManager>.Instance.Active as SteamSocial).isInitialized;
		}
		else
		{
			return false;
		}
	}
}
