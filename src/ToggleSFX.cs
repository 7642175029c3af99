/*
 * Mutes or restores the sound effects bus, doing nothing until SettingsManager is ready.
 */
using UnityEngine;

public class ToggleSFX : DebugCommand
{
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/

	public ToggleSFX() : base(1100)
	{
	}


	/****************************************************/
	/* Overridden Methods                               */
	/****************************************************/

	public override string GetDisplayName()
	{
		return string.Format("Toggle SFX");
	}

	public override void Execute()
	{
		if (SettingsManager.Instance.IsReady)
		{
			// An exact 0 switches to 100. Any other value, say 25, switches to 0, so the earlier
			// level is not kept.
			if (SettingsManager.Instance.Data._audioSettings.GetBusVolume(AK.GAME_PARAMETERS.SFX_VOLUME) == 0)
			{
				SettingsManager.Instance.Data._audioSettings.SetBusVolume(AK.GAME_PARAMETERS.SFX_VOLUME, 100);
			}
			else
			{
				SettingsManager.Instance.Data._audioSettings.SetBusVolume(AK.GAME_PARAMETERS.SFX_VOLUME, 0f);
			}
		}
	}
}
