/*
 * In play mode, once the base checks pass, applies hitPropreties to the actor's IGSPawnController
 * if it has one, optionally without VFX.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Hit", CinemaGlobalSettings.NotPlayable)]
public class HitAnimStateEvent : AnimStateEvent
{
    [Tooltip("Will not show any VFX if enabled")]
    public bool noVFX = false;

    public HitProperties hitPropreties;

    public override void TriggerForUs(GameObject actor)
    {
        if (Application.isPlaying)
        {
            IGSPawnController controller = actor.GetComponent<IGSPawnController>();
            if (controller)
            {
                controller.Hit(hitPropreties, noVFX);
            }
        }
    }
}
