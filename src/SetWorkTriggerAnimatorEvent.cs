/*
 * Fires an Animator trigger by name on the actor's own Animator, skipping game scenes and actors
 * without an Animator component.
 */
using CinemaDirector;
using UnityEngine;

[CutsceneItem("Duels", "Set Animator Work Trigger", CinemaGlobalSettings.Scenes)]
public class SetWorkTriggerAnimatorEvent : CinemaActorEvent
{
    public string Name;

    public override void Trigger(GameObject actor)
    {
        if (Helper.IsInGameScene(this.transform))
            return;

        Animator work_anim = actor.GetComponent<Animator>();
        if (work_anim == null)
            return;
        work_anim.SetTrigger(Name);
    }
}
