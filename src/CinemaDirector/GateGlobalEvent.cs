/*
 * Cutscene event that, when triggered, looks up the registered start or end gate and passes the
 * configured activate flag to its ManualTrigger. Nothing happens if that gate has not registered
 * itself.
 */
using UnityEngine;
namespace CinemaDirector
{
	[CutsceneItem("Duels", "Gate Global Event", new CutsceneItemGenre[] { CutsceneItemGenre.CameraItem })]
	public class GateGlobalEvent : CinemaGlobalEvent
	{
		public bool activate;
		public GateController.GateType gate;
		
		public GateGlobalEvent()
		{
		}
		public override void Trigger()
		{
			GateController temp = GetGateInstance(gate);
			if (temp != null)
			{
				temp.ManualTrigger(activate);
			}
		}
		
		// Returns null when the static slot for the selected gate type is empty.
		private GateController GetGateInstance(GateController.GateType gateType)
		{
			if (gate == GateController.GateType.StartGate && GateController.startInstance != null)
				return GateController.startInstance;
			
			if (gate == GateController.GateType.EndGate && GateController.endInstance != null)
				return GateController.endInstance;

			return null;
		}

	}
}
