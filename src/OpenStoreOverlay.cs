/*
 * Opens the Steam store overlay on whichever DLC SwitchSelectedStoreDlc has selected, passing the
 * flag chosen with SwitchStoreOverlayFlag. Execute casts the active backend to SteamSocial, and
 * Activable requires that Steam backend to be initialized.
 */
using UnityEngine;

public class OpenStoreOverlay : DebugCommand
{
	public OpenStoreOverlay() : base(5005)
	{
		
	}
	
	public override string GetDisplayName()
	{
		return string.Format("Open store overlay");
	}
	
	public override void Execute()
	{
		if (SwitchSelectedStoreDlc.testingOneMoreFight)
			((UnitySingleton<SocialManager>.Instance.Active as SteamSocial)).ShowOneMoreFightInStoreOverlay(SwitchStoreOverlayFlag.currentFlag);
		else
			((UnitySingleton<SocialManager>.Instance.Active as SteamSocial)).ShowSoundtrackDlcInStoreOverlay(SwitchStoreOverlayFlag.currentFlag);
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
