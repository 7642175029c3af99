/*
 * Relays sound requests from this object's gameplay owner to a Wwise AkEvent. When the owner
 * raises play for the SoundEvent in triggerEvent, akEvent is posted on this object. When it raises
 * stop, stopEvent is posted if it is set, and otherwise akEvent itself is stopped. Awake resolves
 * the owner and subscribes, and OnDestroy undoes it.
 */
using UnityEngine;

public class AkEventTrigger : MonoBehaviour
{
    public SoundEvent triggerEvent;
    public AkEvent akEvent;
    public AkEvent stopEvent;

    private GameplayObjectOwner gameplayObjectOwner
    {
        get;
        set;
    }

    private void Awake()
    {
        gameplayObjectOwner = Helper.GetGameplayObjectOwnerComponent(gameObject);

        if (gameplayObjectOwner == null)
        {
            Debug.LogWarning(gameObject + " AudioClipTrigger didn't find gamplay object owner");
        }
        // An empty akEvent field falls back to an AkEvent on this same object, before IsValid
        // needs it.
        if (akEvent == null)
        {
            akEvent = GetComponent<AkEvent>();
        }
        // Subscribes only with an owner, an event and a trigger other than None; OnDestroy checks the same
        // test, so subscribe and unsubscribe stay paired.
        if (IsValid())
        {
            gameplayObjectOwner.OnPlaySound += OnPlaySound;
            gameplayObjectOwner.OnStopSound += OnStopSound;
        }
    }

    void OnDestroy()
    {
        if (IsValid())
        {
            gameplayObjectOwner.OnPlaySound -= OnPlaySound;
            gameplayObjectOwner.OnStopSound -= OnStopSound;
        }
    }

    bool IsValid()
    {
        // akEvent is tested through Unity's object bool conversion, so a destroyed component
        // counts as missing.
        return gameplayObjectOwner != null && akEvent && triggerEvent != SoundEvent.None;
    }

    bool IsForUs(SoundEvent soundEvent)
    {
        return soundEvent == triggerEvent;
    }

    private void OnPlaySound(SoundEvent soundEvent)
    {
        if (IsForUs(soundEvent))
        {
            akEvent.HandleEvent(gameObject);
        }
    }

    private void OnStopSound(SoundEvent soundEvent)
    {
        if (IsForUs(soundEvent))
        {
            if(stopEvent != null)
            {
                stopEvent.HandleEvent(gameObject);
            }
            else
            {
                akEvent.Stop(100, AkCurveInterpolation.AkCurveInterpolation_Linear);
            }
        }
    }
}
