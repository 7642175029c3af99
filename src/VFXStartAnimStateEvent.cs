/*
 * Once the base checks pass, starts the configured VFX on the actor through GameEventManager.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "VFX Start", CinemaGlobalSettings.NotPlayable)]
public class VFXStartAnimStateEvent : VFXAnimStateEvent
{
    public override void TriggerVFX(GameObject actor)
    {
        GameEventManager.StartVFX(vfxTriggerEvent, actor);
    }
}
