/*
 * Rescales a visual effect by multiplying stored original values. Each scale group captures its
 * particle start size, start speed or transform scale in Awake. Setting Scale reapplies every
 * captured value times the new factor. Because each update starts from the originals, repeated
 * changes don't compound: an original start size of 2 becomes 1 at scale 0.5 and 4 at scale 2.
 * Groups that are null or have no GameObject are skipped at init and on update.
 */
using UnityEngine;

namespace Altatia.VFX {
	public class VFXScaler : MonoBehaviour {

		[System.Serializable]
		public class ScaleGroup {
			public GameObject GameObj;
			public bool ParticleStartSize;
			public bool ParticleStartSpeed;
			public bool TransformScale;

			private ParticleSystem mParticleSystem;

			private float mOrgStartSize;
			private float mOrgStartSpeed;
			private Vector3 mOrgScale;

			public void Init () {
				if (ParticleStartSize || ParticleStartSpeed) {
					mParticleSystem = GameObj.GetComponent<ParticleSystem> ();
					// Clearing both particle flags keeps UpdateScale from touching the missing
					// particle system.
					if (mParticleSystem == null) {
						Debug.LogWarning ("VFXScaler: Particle scaling property checked but GameObject " + GameObj.name + " doesn't have a ParticleSystem component attached!");
						ParticleStartSize = false;
						ParticleStartSpeed = false;
					}
				}

				if (ParticleStartSize)
					mOrgStartSize = mParticleSystem.startSize;
				if (ParticleStartSpeed)
					mOrgStartSpeed = mParticleSystem.startSpeed;
				if (TransformScale)
					mOrgScale = GameObj.transform.localScale;
			}

			public void UpdateScale (float scale) {
				if (ParticleStartSize)
					mParticleSystem.startSize = mOrgStartSize * scale;
				if (ParticleStartSpeed)
					mParticleSystem.startSpeed = mOrgStartSpeed * scale;
				if(TransformScale)
					GameObj.transform.localScale = mOrgScale * scale;
			}
		}

		public ScaleGroup[] ScaleGroups;

		private float mScale = 1;

		public float Scale {
			get { return mScale; }
			// Originals are captured in Awake, so a value set before then multiplies zeros.
			set {
				mScale = value;
				UpdateScale (mScale);
			}
		}

		void Awake () {
			int i = 0;
			foreach(ScaleGroup sGroup in ScaleGroups){
				if (sGroup == null || sGroup.GameObj == null) {
					Debug.LogWarning (string.Format("null reference in VFXScaler '{0}' (group {1})",name,i));
					i++;
					continue;
				}
				
				sGroup.Init ();
				i++;
			}
		}

		void UpdateScale (float scale) {
			for (int i = 0; i < ScaleGroups.Length; i++) {
				ScaleGroup sGroup = ScaleGroups [i];

				if (sGroup == null || sGroup.GameObj == null)
					continue;

				sGroup.UpdateScale (scale);
			}
		}
	}
}
