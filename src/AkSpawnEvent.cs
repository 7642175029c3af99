/*
 * Pooled one-shot emitter. PostSpawnEvent takes an instance from the PoolManager, places it and
 * assigns EventID, whose setter posts the Wwise event on it. When the event ends or starves, the
 * callback deactivates the object, which makes it readyToUse for the pool again, and raises
 * Stoped. Reactivating it through PoolableReset raises Started.
 */
using System;
using UnityEngine;

public class AkSpawnEvent : MonoBehaviour, IPoolable
{
    public float volume;

    public event System.Action Started;
    public event System.Action Stoped;

    public bool readyToUse
    {
        get { return !gameObject.activeSelf; }
    }

    uint _eventID;
    public uint EventID
    {
        get { return _eventID; }

        set 
        {
            _eventID = value;
            // Both end-of-event and starvation callbacks go to Callback, and either one returns
            // the emitter to the pool.
            AkSoundEngine.PostEvent(_eventID, gameObject, (uint)(AkCallbackType.AK_EndOfEvent | AkCallbackType.AK_Starvation), Callback, null);
            // Bus volume is set on every post, as a reused emitter still holds its last one.
            AkSoundEngine.SetGameObjectOutputBusVolume(gameObject, volume);
        }
    }

    void OnEnable()
    {
        if(Started != null)
        {
            Started();
        }
    }

    void OnDisable()
    {
    }

    void Callback(object in_cookie, AkCallbackType in_type, object in_info)
    {
        Desactivate();

        if(Stoped != null)
        {
            Stoped();
        }
    }

    public void Desactivate()
    {
        gameObject.SetActive(false);
    }

    public void PoolableReset()
    {
        gameObject.SetActive(true);
    }

    public static AkSpawnEvent PostSpawnEvent(uint eventId, Vector3 position, float volume = 1)
    {
        AkSpawnEvent pooledParticle = UnitySingleton<PoolManager>.Instance.GetNewGameObject<AkSpawnEvent>(UnitySingleton<SoundManager>.Instance.AkOneShotPrefab);
        pooledParticle.transform.position = position;
        // volume is set before EventID because the EventID setter applies it to the output bus.
        pooledParticle.volume = volume;
        pooledParticle.EventID = eventId;

        return pooledParticle;
    }

    public void OnGameReset()
    {
    }
}
