/*
 * Mutes or restores the music bus through the audio settings, doing nothing until SettingsManager
 * is ready.
 */
using UnityEngine;

public class ToggleMusic : DebugCommand
{
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/

	public ToggleMusic() : base(1100)
	{
	}


	/****************************************************/
	/* Overridden Methods                               */
	/****************************************************/

	public override string GetDisplayName()
	{
		return string.Format("Toggle Music");
	}

	public override void Execute()
	{
		if (SettingsManager.Instance.IsReady)
		{
			// Only an exact 0 counts as muted, and any other level is muted. Example: a volume of
			// 40 goes to 0, and the next run sets 100, not 40.
			if (SettingsManager.Instance.Data._audioSettings.GetBusVolume(AK.GAME_PARAMETERS.MUSIC_VOLUME) == 0)
			{
				SettingsManager.Instance.Data._audioSettings.SetBusVolume(AK.GAME_PARAMETERS.MUSIC_VOLUME, 100);
			}
			else
			{
				SettingsManager.Instance.Data._audioSettings.SetBusVolume(AK.GAME_PARAMETERS.MUSIC_VOLUME, 0f);
			}
		}
	}
}
