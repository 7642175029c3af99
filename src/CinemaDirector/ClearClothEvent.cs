/*
 * A cutscene event that, when triggered, clears the referenced cloth handler's simulated motion
 * and does nothing if no handler is assigned.
 */
using UnityEngine;

namespace CinemaDirector
{
	[CutsceneItem("Duels", "Clear Cloth Event", new CutsceneItemGenre[]{CutsceneItemGenre.AnimationItem})]
	public class ClearClothEvent : CinemaGlobalEvent
	{
        public ClothHandler clothHandler;

		public override void Trigger()
		{			
            if (clothHandler != null)
			{
			    clothHandler.ForceClearCloth();
			}
		}
	}
}
