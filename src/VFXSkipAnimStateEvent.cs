/*
 * Once the base checks pass, asks GameEventManager to skip the loop of the configured VFX on the
 * actor.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "VFX Skip", CinemaGlobalSettings.NotPlayable)]
public class VFXSkipAnimStateEvent : VFXAnimStateEvent
{
    public override void TriggerVFX(GameObject actor)
    {
        GameEventManager.SkipVFXLoop(vfxTriggerEvent, actor);
    }
}
