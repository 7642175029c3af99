/*
 * Saves at once through the global game manager, from either the main menu or a match.
 */
using UnityEngine;

public class ForceSave : DebugCommand
{
	public ForceSave() : base(4000)
	{
	}

	public override string GetDisplayName()
	{
		return string.Format("Force Save");
	}

	public override void Execute()
	{
		UnitySingleton<GlobalGameManager>.Instance.Save();
	}
	
	public override DebugState AvailableState()
	{
		return DebugState.InGame | DebugState.MainMenu;
	}
}
