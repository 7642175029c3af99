/*
 * Three debug commands. Two flip flags in the debug settings, and one unlocks every boss practice
 * level through the global game manager. The settings toggles do nothing until SettingsManager
 * reports IsReady, so running them during startup has no effect.
 */
using UnityEngine;

public class EnableDebug : DebugCommand
{
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/

	public EnableDebug() : base(300)
	{
	}


	/****************************************************/
	/* Overridden Methods                               */
	/****************************************************/

	public override string GetDisplayName()
	{
		return string.Format("Enable Debug");
	}

	public override void Execute()
	{
		if (SettingsManager.Instance.IsReady)
		{
			// Each run inverts the stored value, so two runs leave it unchanged.
			SettingsManager.Instance.Data._debugSettings.EnableDebug = !SettingsManager.Instance.Data._debugSettings.EnableDebug;
		}
	}
	
	public override DebugState AvailableState() 
	{
		// The states are combined with a bitwise OR, so the command is listed both in game and in
		// the main menu.
		return DebugState.InGame | DebugState.MainMenu;
	}
}





public class ShowDebugUI : DebugCommand
{
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/

	public ShowDebugUI() : base(301)
	{
	}


	/****************************************************/
	/* Overridden Methods                               */
	/****************************************************/

	public override string GetDisplayName()
	{
		return string.Format("Show Debug UI");
	}

	public override void Execute()
	{
		if (SettingsManager.Instance.IsReady)
		{
			SettingsManager.Instance.Data._debugSettings.ShowUI = !SettingsManager.Instance.Data._debugSettings.ShowUI;
		}
	}
	
	public override DebugState AvailableState() 
	{
		return DebugState.InGame | DebugState.MainMenu;
	}
}




public class UnlockAllPractice : DebugCommand
{
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/

	public UnlockAllPractice() : base(302)
	{
	}


	/****************************************************/
	/* Overridden Methods                               */
	/****************************************************/

	public override string GetDisplayName()
	{
		return string.Format("Unlock all boss practice");
	}

	public override void Execute()
	{
		UnitySingleton<GlobalGameManager>.Instance.UnlockAllPracticeLevels();
	}
	
	public override DebugState AvailableState() 
	{
		// Offered only from the main menu, unlike the two settings toggles.
		return DebugState.MainMenu;
	}
}
