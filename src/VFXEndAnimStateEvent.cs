/*
 * Once the base checks pass, ends the configured VFX on the actor through GameEventManager.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "VFX End", CinemaGlobalSettings.NotPlayable)]
public class VFXEndAnimStateEvent : VFXAnimStateEvent
{
    public override void TriggerVFX(GameObject actor)
    {
        GameEventManager.EndVFX(vfxTriggerEvent, actor);
    }
}
