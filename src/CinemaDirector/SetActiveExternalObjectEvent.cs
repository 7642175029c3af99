/*
 * A global cutscene event that asks VFXEventManager to activate or deactivate external objects
 * registered under stringRef.
 */
using CinemaDirector;

namespace CinemaDirector {

	[CutsceneItem("Duels", "Set Active External GameObject Event", CutsceneItemGenre.GlobalItem)]
	public class SetActiveExternalObjectEvent : CinemaGlobalEvent
	{
		public string stringRef; 
		public bool activate;
		
		public override void Trigger()
		{
            // Outside play mode nothing is toggled when the event fires.
            if(UnityEngine.Application.isPlaying == false) return;

			global::VFXEventManager.CutsceneSetActiveExternalGameObject(
                stringRef, 
                activate );
		}
	}
}
