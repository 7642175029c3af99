using UnityEngine;

namespace CinemaDirector
{
	public class AnimParamEvent : CinemaActorEvent
	{
        //name of the parameter to check

        public string paramName;

        //value we want this parameter to be at the time of the trigger
        public float paramValue = 0;
        // This is called by Cinema Director when cutscene playback crosses over this event. It allows you to trigger your cinematic logic from within a scene contained event.
        public override void Trigger(GameObject actor)
        {
            Animator anim = Helper.GetIGSActorAnimator(actor);
            // Exact float comparison: the parameter must hold this value at the moment playback
            // crosses the event. An actor without an animator never triggers.
            if (anim != null && anim.GetFloat(paramName) == paramValue)
                TriggerForUs(actor);
        }

        //this event can be overriden in case we want to add more conditions than just an animator parameter check
        public virtual void TriggerForUs(GameObject actor) { }
	}
}
