/*
 * Plays sound events when its interruptor switches. Switching on posts the on event, either on
 * this object through the sound manager (then applying the volume) or as a spawned event at this
 * object's position. Switching off posts the off event the same way or, if there is no usable off
 * event and stopOnEvent is set, stops the on event instead. On reset while the interruptor is on,
 * it posts the off event or stops the on event before the base reset.
 */
using UnityEngine;

public class AkEventReceiver : Receiver {

    public AkEventReference onEvent;
    public bool spawnOn;

    public AkEventReference offEvent;
    public bool stopOnEvent;
    public bool spawnOff;
    
	[Range(0,1)]
	public float _volume = 1f;

    protected override void OnSwitchOn()
    {
        if (onEvent != null && onEvent.ID != 0 && SoundManager.Instance != null)
        {
			if( !spawnOn )
			{
                SoundManager.Instance.PostEvent(onEvent.ID, gameObject);
                // A volume of exactly 1 leaves the output bus volume unchanged; any other value in
                // the 0 to 1 range is set on this object after the event is posted.
                if( _volume != 1 )
                    AkSoundEngine.SetGameObjectOutputBusVolume(gameObject, _volume);
            }
            else
            {
                AkSpawnEvent.PostSpawnEvent(onEvent.ID, gameObject.transform.position, _volume);
            }
        }
        base.OnSwitchOn();
    }

    protected override void OnSwitchOff()
    {
        if (offEvent != null && offEvent.ID != 0 && SoundManager.IsAvailable())
        {
            if (!spawnOff)
            {
                SoundManager.Instance.PostEvent(offEvent.ID, gameObject);
                if (_volume != 1)
                    AkSoundEngine.SetGameObjectOutputBusVolume(gameObject, _volume);
            }
            else
            {
                AkSpawnEvent.PostSpawnEvent(offEvent.ID, gameObject.transform.position, _volume);
            }
        }
        else if (onEvent != null && stopOnEvent && SoundManager.IsAvailable())
        {
            SoundManager.Instance.StopEvent(onEvent.ID, gameObject, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
        }

        base.OnSwitchOff();
    }

    protected override void OnReset()
    {
		// If interractible was on, and react with a sound, turn it off with a fade out before reset
		if (interruptor != null && interruptor.State)
		{
			if (offEvent != null && offEvent.ID != 0)
			{
				SoundManager.Instance.PostEvent(offEvent.ID, gameObject);
			}
			else
			{
				SoundManager.Instance.StopEvent(onEvent.ID, gameObject, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
			}
		}

        base.OnReset();
    }
}
