/*
 * Plays or stops the AudioSource on this object when its gameplay owner raises play or stop for
 * the SoundEvent in triggerEvent. Handlers are attached in Awake and removed in OnDestroy only
 * when IsValid holds. IsValid needs an owner, an AudioSource on this object and a trigger other
 * than None, so both calls test the same condition.
 */
using UnityEngine;

public class AudioClipTrigger : MonoBehaviour
{
    public SoundEvent triggerEvent;

    private GameplayObjectOwner gameplayObjectOwner
    {
        get;
        set;
    }

    private void Awake()
    {
        gameplayObjectOwner = Helper.GetGameplayObjectOwnerComponent(gameObject);

        if(gameplayObjectOwner == null)
        {
            Debug.LogWarning(gameObject + " AudioClipTrigger didn't find gamplay object owner");
        }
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
        return gameplayObjectOwner != null && GetComponent<AudioSource>() && triggerEvent != SoundEvent.None;
    }

    bool IsForUs(SoundEvent soundEvent)
    {
        return soundEvent == triggerEvent;
    }

    private void OnPlaySound(SoundEvent soundEvent)
    {
        if (IsForUs(soundEvent))
        {
            GetComponent<AudioSource>().Play();
        }
    }

    private void OnStopSound(SoundEvent soundEvent)
    {
        if (IsForUs(soundEvent))
        {
            GetComponent<AudioSource>().Stop();
        }
    }
}
