/*
 * Fades the light's range instead of its intensity. Each enable picks a random starting range and
 * duration, shrinks the range linearly to zero, then deactivates the GameObject.
 */
using UnityEngine;

namespace Altatia.VFX {
	[RequireComponent(typeof(Light))]
	public class VFXLightRangeFade : MonoBehaviour {
		
		private Light _theLight;
		public float MinRange = 2f;
		public float MaxRange = 4f;
		public float MinDuration = 1f;
		public float MaxDuration = 1f;
		
		private float mRange;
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
			mRange = UnityEngine.Random.Range(MinRange, MaxRange);
			t = 0;
			
			if(theLight == null){
				enabled = false;
				Debug.LogWarning("[VFXLightRangeFade] No Light component found on GameObject " + name);
			}
		}
		
		void Update () {
			
			float delta = Mathf.Clamp01(t/mDuration);
			if(theLight != null){
				theLight.range = Mathf.Lerp(mRange, 0, delta);
			}
			
			t+= Time.deltaTime;
			// Range is forced to exactly zero here because the lerp above used the time from
			// before the increment.
			if(t >= mDuration){
				gameObject.SetActive(false);
				
				if(theLight != null){
					theLight.range = 0;
				}
			}
		}
	}
}
