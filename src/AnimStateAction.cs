/*
 * Runs a cutscene actor action only when the actor's animator is in a chosen state on layer 0.
 * Trigger sets the shared forUs flag and calls TriggerForUs, and End calls EndForUs only while
 * that flag stays set, which Stop clears.
 */
using UnityEngine;

public class AnimStateAction : CinemaDirector.CinemaActorAction
{
    public string animStateName;

    protected bool forUs;

    public override void Trigger(GameObject actor)
    {
        Animator iGSActorAnimator = Helper.GetIGSActorAnimator(actor);
        if (iGSActorAnimator != null)
        {
            // An empty or null state name accepts whatever state is current.
            if (string.IsNullOrEmpty(animStateName) || iGSActorAnimator.GetCurrentAnimatorStateInfo(0).IsName(animStateName))
            {
                forUs = true;
                TriggerForUs(actor);
            }
        }
    }

    public override void End(GameObject Actor)
    {
        if (forUs)
        {
            EndForUs(Actor);
        }
    }

    public override void Stop(GameObject Actor)
    {
        forUs = false;
    }

    public virtual void TriggerForUs(GameObject actor)
    {
    }

    public virtual void EndForUs(GameObject actor)
    {
    }
}
