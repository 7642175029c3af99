/*
 * Pushes the inspector Scale value into the referenced VFXScaler, but only on frames where it
 * changed.
 */
using UnityEngine;
using Altatia.VFX;

namespace Altatia.Tools {
	public class VFXScalerTest : MonoBehaviour {
		
		public Altatia.VFX.VFXScaler vfxScaler;
		public float Scale = 1;
		private float cachedScale = 1;

		void Update () {
			if(cachedScale != Scale){
				cachedScale = Scale;
				vfxScaler.Scale = Scale;
			}
		}
	}
}
