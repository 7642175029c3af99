/*
 * During play only, eases the linked energy renderer's phase and alpha to one shared target value
 * over the same duration, doing nothing if no renderer is linked.
 */
using UnityEngine;

namespace CinemaDirector
{
    [CutsceneItemAttribute("Duels", "GuardianEnergyRenderer Event", CutsceneItemGenre.GlobalItem)]
	public class GuardianEnergyRendererEvent : CinemaGlobalEvent
    {
		public GuardianEnergyRenderer guardianEnergyRenderer;

		public float targetValue = 1;
		public float duration = 0.2f;

		public override void Trigger()
		{
            if (Application.isPlaying)
            {
				if (guardianEnergyRenderer != null)
				{
					guardianEnergyRenderer.SetPhase(targetValue, duration);
					guardianEnergyRenderer.SetAlpha(targetValue, duration);
				}
            }
        }
    }
}
