/*
 * Sets a float parameter on the actor's own Animator, but only when this event is not in a game
 * scene and the actor has an Animator component.
 */
using CinemaDirector;
using UnityEngine;

[CutsceneItem("Duels", "Set Animator Float Parameter", CinemaGlobalSettings.Scenes)]
public class SetWorkFloatAnimatorEvent : CinemaActorEvent
{
    public string FloatName;
    public float Value;

    public override void Trigger(GameObject actor)
    {
        if (Helper.IsInGameScene(this.transform))
            return;

        Animator work_anim = actor.GetComponent<Animator>();
        if (work_anim == null)
            return;
        work_anim.SetFloat(FloatName, Value);
    }
}
