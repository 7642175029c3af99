/*
 * Repeatedly plays the listed particle systems and activates the listed GameObjects. Bursts are
 * separated by a random delay between MinDelay and MaxDelay, and the countdown restarts on each
 * enable.
 */
using UnityEngine;

namespace Altatia.VFX {
	public class VFXRandomParticleEmission : MonoBehaviour {
		public ParticleSystem[] ParticleSystems;

		[Tooltip("GameObjects that will be enabled when emitting particles")]
		public GameObject[] EnableGameObjects;

		public float MinDelay = 2, MaxDelay = 2;
		public bool PlayChildren = true;

		private float mDelay = 0;

		void OnEnable() {
			RandomizeDelay();
		}

		void Update() {
			mDelay -= Time.deltaTime;
			// The first burst happens only when the delay picked in OnEnable runs out, not
			// immediately.
			if(mDelay < 0) {
				RandomizeDelay();
				Emit();
			}
		}

		private void RandomizeDelay() {
			mDelay = UnityEngine.Random.Range(MinDelay, MaxDelay);
		}

		private void Emit() {
			if(ParticleSystems != null){
				foreach(ParticleSystem ps in ParticleSystems) {
					ps.Play(PlayChildren);
				}
			}

			if(EnableGameObjects != null){
				foreach(GameObject go in EnableGameObjects) {
					go.SetActive(true);
				}
			}
		}
	}
}
