using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Sample subclass. TriggerForUs runs only after the parameter check passes, and here adds
    /// nothing.
    /// </summary>
    public class TestAnimParamEvent : AnimParamEvent
    {
        //this method triggers the event if the actor has an animator and if the animator is parameterized by the correct value.
        public override void TriggerForUs(GameObject actor)
        {
            //tigger whatever we want with this event
            base.TriggerForUs(actor);
        }
    }
}
