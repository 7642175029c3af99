/*
 * Posts the music event on the sound manager's object when switched on. When switched off, posts
 * the stop event there if the sound manager is available.
 */
using UnityEngine;

public class MusicReceiver : Receiver
{
	public AkEventReference _music;
	public AkEventReference _stopMusic;

	protected override void OnSwitchOn ()
	{
		base.OnSwitchOn ();
		SoundManager.Instance.PostMusicEvent(_music.ID, SoundManager.Instance.gameObject);
    }

	protected override void OnSwitchOff()
    {
		base.OnSwitchOff();
		if(SoundManager.IsAvailable())
        	SoundManager.Instance.PostEvent(_stopMusic, SoundManager.Instance.gameObject);
	}
}
