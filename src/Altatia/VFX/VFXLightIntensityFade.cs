/*
 * Fades a light's intensity linearly from a random start value to zero over a random duration,
 * then deactivates its GameObject. Each enable picks new values and restarts the clock, so
 * reactivating the object replays the fade.
 */
using UnityEngine;

namespace Altatia.VFX {
	[RequireComponent(typeof(Light))]
	public class VFXLightIntensityFade : MonoBehaviour {
		
		private Light _theLight;
		public float MinIntensity = 2f;
		public float MaxIntensity = 4f;
		public float MinDuration = 1f;
		public float MaxDuration = 1f;
		
		private float mIntensity;
		private float mDuration;
		private float t;
		
		private Light theLight {
			get { 
				if(_theLight == null){
					_theLight = GetComponent<Light>();
				}
				return _theLight;
			}
		}
		
		void OnEnable () {
			
			mDuration = UnityEngine.Random.Range(MinDuration, MaxDuration);
			mIntensity = UnityEngine.Random.Range(MinIntensity, MaxIntensity);
			t = 0;
			
			if(theLight == null){
				enabled = false;
				Debug.LogWarning("[VFXLightIntensityFade] No Light component found on GameObject " + name);
			}
		}
		
		void Update () {
			
			// delta is sampled before t advances, so the first frame shows the full start
			// intensity. With a 1 s duration, t = 0.5 gives half of it.
			float delta = Mathf.Clamp01(t/mDuration);
			
			if(theLight != null){
				theLight.intensity = Mathf.Lerp(mIntensity, 0, delta);
			}
			
			t+= Time.deltaTime;
			
			if(t >= mDuration){
				gameObject.SetActive(false);
				
				if(theLight != null){
					theLight.intensity = 0;
				}
			}
		}
	}
}
