/*
 * Pulses a light's intensity along a sine wave of unscaled real time, so it keeps pulsing while
 * the time scale is zero.
 */
using UnityEngine;

namespace Altatia.VFX {
	[RequireComponent(typeof(Light))]
	public class VFXPulseLight : MonoBehaviour {

		private Light _theLight;
		public float Phase = 1;
		public float MaxIntensity = 4;
		public float MinIntensity = 0;
	
		private Light theLight {
			get { 
				if(_theLight == null){
					_theLight = GetComponent<Light>();
				}
				return _theLight;
			}
		}
		
		void Update() {
			float value = Mathf.Sin(Time.realtimeSinceStartup * Phase);
			if(theLight != null) {
				// (sin + 1) / 2 maps the sine's -1..1 range onto 0..1 between MinIntensity and
				// MaxIntensity.
				theLight.intensity = Mathf.Lerp(MinIntensity, MaxIntensity, (value+1)/2);
			}
		}
	}
}
