/*
 * Subclass whose hook only calls the empty base implementation, so triggering it does nothing.
 */
using UnityEngine;
using CinemaDirector;

public class TestAnimStateEvent : AnimStateEvent
{
    public override void TriggerForUs(GameObject actor)
    {
        base.TriggerForUs(actor);
    }
}
