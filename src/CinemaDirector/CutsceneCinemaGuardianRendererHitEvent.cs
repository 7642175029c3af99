/*
 * Defines two cutscene global events that act on a GuardianRenderer only in play mode and do
 * nothing when no renderer is assigned. The hit event calls DoHit on the renderer itself for the
 * Simple highlight setup, and on each highlight part otherwise. The skin explode event passes its
 * gradient, curve and duration to SkinExplode.
 */
using UnityEngine;
using CinemaDirector;

namespace CinemaDirector
{
	[CutsceneItemAttribute("Duels", "GuardianRenderer Hit Event", CutsceneItemGenre.GlobalItem)]
	public class GuardianRendererHitEvent : CinemaGlobalEvent
	{
		public GuardianRenderer guardianRenderer;

		public override void Trigger ()
		{
			if(!Application.isPlaying)
				return;

			if(guardianRenderer != null)
			{
				if(guardianRenderer.highlightSetup == GuardianRenderer.HighlightSetup.Simple)
				{
					guardianRenderer.DoHit();
				}
				else
				{
					for(int i=0; i<guardianRenderer.highlightParts.Length; i++)
					{
						guardianRenderer.highlightParts[i].DoHit();
					}
				}
			}
		}
	}

	[CutsceneItemAttribute("Duels", "GuardianRenderer Skin Explode", CutsceneItemGenre.GlobalItem)]
	public class GuardianRendererSkinExplodeEvent : CinemaGlobalEvent
	{
		public GuardianRenderer guardianRenderer;

		public Gradient gradient;
		public AnimationCurve curve;
		public float duration = 0.2f;

		public override void Trigger ()
		{
			if(!Application.isPlaying)
				return;

			if(guardianRenderer != null)
			{
				guardianRenderer.SkinExplode(gradient, curve, duration);
			}
		}
	}
}
