/*
 * In play mode, once the base checks pass, deactivates the actor's GameObject.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Disable", CinemaGlobalSettings.NotPlayable)]
public class DisableAnimStateEvent : AnimStateEvent
{
    public override void TriggerForUs(GameObject actor)
    {
        if (Application.isPlaying && actor != null)
        {
            actor.SetActive(false);
        }
    }
}
