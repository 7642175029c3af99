/*
 * Main-menu entry, activable only while SwitchSelectedStoreDlc.IsSteamSocialActive reports an
 * initialized Steam backend.
 */
using UnityEngine;

public class LogIsOverlayEnabled : DebugCommand
{
	public LogIsOverlayEnabled() : base(5004)
	{
		
	}
	
	public override string GetDisplayName()
	{
		return string.Format("Log Is Steam Overlay enabled");
	}
	
	public override void Execute()
	{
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
