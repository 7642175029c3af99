/*
 * In play mode, once the base checks pass, plays the configured vibration through
 * VibrationManager; the actor argument is not used.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Vibration Event", CinemaGlobalSettings.NotPlayable)]
public class VibrationAnimStateEvent : AnimStateEvent
{
    public VibrationSettings vibrationSettings;

    public override void TriggerForUs(GameObject actor)
    {
        if (Application.isPlaying)
        {
            VibrationManager.Instance.PlayVibration(vibrationSettings);
        }
    }
}
