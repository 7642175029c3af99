/*
 * When the cutscene triggers it in play mode, sets the assigned component's enabled flag to value;
 * edit-mode triggers and unassigned components do nothing.
 */
using UnityEngine;

namespace CinemaDirector
{
	[CutsceneItem("Duels", "Enable/Disable Component", CutsceneItemGenre.GlobalItem)]
	public class CutsceneEnableDisableComponent : CinemaGlobalEvent
	{
		public MonoBehaviour component;
		public bool value;
		
		public override void Trigger()
		{
            if (!Application.isPlaying)
                return;

            if (component != null)
				component.enabled = value;
		}
	}
}
