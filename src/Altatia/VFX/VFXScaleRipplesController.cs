/*
 * Extends the character ripple controller for a scaled character. While the root bone is above the
 * water threshold, the base ripple update runs and a distance particle system follows the
 * character. Once the bone sinks below the threshold, the idle and distance particles are stopped
 * and both updates are skipped.
 */
using UnityEngine;

namespace Altatia.VFX {
	public class VFXScaleRipplesController : VFXCharacterRipplesController {

		public NPCScalePawnController ScaleController;
		public Transform ScaleRootBn;
		public float WaterImmersedThreshold = -4f;
		public float TeleportThreshold = 1f;

		private bool mImmersed = false;
		protected bool mDistParticlesEnabled = false;

		protected override void LateUpdate() {
			if (!mImmersed)
				base.LateUpdate();

			CheckImmersion ();

			if (!mImmersed)
				CheckDistanceParticles ();
		}

		void CheckImmersion () {

			bool bNewState = ScaleRootBn.position.y < WaterImmersedThreshold;

			if (bNewState && !mImmersed) {

				if (bNewState) {
					if (mIdleParticlesEnabled)
						DisableIdleParticles ();
					if (mDistParticlesEnabled)
						DisableDistanceParticles ();
				} else {
					if (!mIdleParticlesEnabled)
						EnableIdleParticles ();
					if (!mDistParticlesEnabled)
						EnableDistanceParticles ();
				}

			}

			mImmersed = bNewState;
		}

		void CheckDistanceParticles() {
			// Distance is measured before the particles are moved, so it is the character's jump
			// since the last frame. A jump larger than TeleportThreshold (1 unit by default) stops
			// emission, and a step within it restarts emission.
			float dist = Vector3.Distance (DistanceParticles.transform.position, Character.position);

			if (dist > TeleportThreshold && mDistParticlesEnabled) {
				DisableDistanceParticles ();
			} else if (dist <= TeleportThreshold && !mDistParticlesEnabled) {
				EnableDistanceParticles ();
			}

			DistanceParticles.transform.position = Character.position;
		}

		protected void EnableDistanceParticles () {
			mDistParticlesEnabled = true;
			DistanceParticles.Play ();
		}

		protected void DisableDistanceParticles () {
			DistanceParticles.Stop ();
			mDistParticlesEnabled = false;
		}
	}
}
