/*
 * Asks the active social backend whether the DLC selected by SwitchSelectedStoreDlc is available.
 * The command is offered only in the main menu, while the Steam social backend is initialized.
 */
using UnityEngine;

public class LogDlcAvailableStatus : DebugCommand
{
	public LogDlcAvailableStatus() : base(5002)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Log Dlc available status");
	}

	public override void Execute()
	{
		bool result = SwitchSelectedStoreDlc.testingOneMoreFight ? UnitySingleton<SocialManager>.Instance.Active.IsOneMoreFightAvailable() : UnitySingleton<SocialManager>.Instance.Active.IsSoundtrackDlcAvailable();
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
