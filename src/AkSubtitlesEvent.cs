/*
 * Plays a Wwise event that carries subtitle markers. Each marker label is looked up as a
 * localization key and shown through SubtitlesManager. The end of the event clears the subtitle
 * and raises EndOfEvent. A game reset stops the event on the target last passed to Play.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class AkSubtitlesEvent : MonoBehaviour
{
    public AkEventReference stEvent;
    GameObject currentTarget;

    void OnEnable()
    {
        GameEventManager.OnGameReset += OnGameReset;
    }

    void OnDisable()
    {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    void OnGameReset()
    {
        // If Play has not run yet, currentTarget is null and Stop falls back to this object.
        Stop(currentTarget);
    }

    public void Play(GameObject target = null)
    {
        if (target == null)
            target = gameObject;
        currentTarget = target;
        AkSoundEngine.PostEvent(stEvent.ID, target, (uint)(AkCallbackType.AK_Marker | AkCallbackType.AK_EndOfEvent), Callback, null);
    }

    public void Stop(GameObject target = null)
    {
        if (target == null)
            target = gameObject;
        AkSoundEngine.ExecuteActionOnEvent(stEvent.ID, AkActionOnEventType.AkActionOnEventType_Stop, target);
    }

    public event Action EndOfEvent;

    void Callback(object in_cookie, AkCallbackType in_type, object in_info)
    {
        // The two flags are tested separately, so a callback carrying both would post the subtitle
        // and then clear it.
        if ((in_type & AkCallbackType.AK_Marker) != 0)
        {
            AkCallbackManager.AkMarkerCallbackInfo markerInfo = (AkCallbackManager.AkMarkerCallbackInfo)in_info;

            UnitySingleton<SubtitlesManager>.Instance.PostSubtitle(UnitySingleton<LocalizationManager>.Instance.GetText(markerInfo.strLabel));
        }
        if ((in_type & AkCallbackType.AK_EndOfEvent) != 0)
        {
            UnitySingleton<SubtitlesManager>.Instance.StopSubtitle();
            if (EndOfEvent != null)
            {
                EndOfEvent();
            }
        }
    }
}
