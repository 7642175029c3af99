/*
 * Routes the base class hook to TriggerVFX, which subclasses override to act on vfxTriggerEvent
 * for the actor.
 */
using UnityEngine;
using CinemaDirector;

public class VFXAnimStateEvent : AnimStateEvent
{
    public VFXTrigger.VFXTriggerEvent vfxTriggerEvent;

    public override void TriggerForUs(GameObject actor)
    {
        TriggerVFX(actor);
    }

    public virtual void TriggerVFX(GameObject actor)
    {
        // EMPTY!!
    }
}
