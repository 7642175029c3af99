/*
 * Cycles the social manager's fake DLC state through NONE, UNAVAILABLE, AVAILABLE and INSTALLED,
 * then back to NONE. The display name shows the current value, and any state not listed here is
 * left as it is.
 */
using UnityEngine;

public class SwitchDLCState : DebugCommand
{
	public SwitchDLCState() : base(5006)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Switch DLC State (Current : {0})", UnitySingleton<SocialManager>.Instance.debugFakeState);
	}

	public override void Execute()
	{
		switch (UnitySingleton<SocialManager>.Instance.debugFakeState)
		{
			case DLCState.NONE:
				{
					UnitySingleton<SocialManager>.Instance.debugFakeState = DLCState.UNAVAILABLE;
				}
				break;
			case DLCState.UNAVAILABLE:
				{
					UnitySingleton<SocialManager>.Instance.debugFakeState = DLCState.AVAILABLE;
				}
				break;
			case DLCState.AVAILABLE:
				{
					UnitySingleton<SocialManager>.Instance.debugFakeState = DLCState.INSTALLED;
					// Only the step into INSTALLED asks the global game manager to re-check DLC
					// boss states.
					UnitySingleton<GlobalGameManager>.Instance.CheckDLCBossStates(DLCState.INSTALLED);
				}
				break;
			case DLCState.INSTALLED:
				{
					UnitySingleton<SocialManager>.Instance.debugFakeState = DLCState.NONE;
				}
				break;
		}
	}

	public override bool Activable()
	{
		return true;
	}

	public override DebugState AvailableState()
	{
		return DebugState.MainMenu;
	}
}
