/*
 * Asks the active social backend whether the DLC selected by SwitchSelectedStoreDlc is installed.
 * The command is offered only in the main menu, while the Steam social backend is initialized.
 */
using UnityEngine;

public class LogDlcInstalledStatus : DebugCommand
{
	public LogDlcInstalledStatus() : base(5003)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Log Dlc installed status");
	}

	public override void Execute()
	{
		bool result = SwitchSelectedStoreDlc.testingOneMoreFight ? UnitySingleton<SocialManager>.Instance.Active.IsOneMoreFightInstalled() : UnitySingleton<SocialManager>.Instance.Active.IsSoundtrackDlcInstalled();
	}

	public override bool Activable()
	{
		return SwitchSelectedStoreDlc.IsSteamSocialActive();
	}

	public override DebugState AvailableState()
	{
		return DebugState.MainMenu;
	}
}
