/*
 * Plays a one-shot light flash each time the object is enabled. The gradient supplies the light
 * color over Duration, and its alpha sets the intensity between MinIntensity and MaxIntensity.
 * After that the GameObject deactivates itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Altatia.VFX {
	[RequireComponent (typeof(Light))]
	public class VFXThunderHotLight : MonoBehaviour {
		
		[Tooltip("Alpha value controls Light Intensity")]
		public Gradient ColorAndIntensity;
		
		[Range(0, 8)]
		public float MinIntensity;
		[Range(0, 8)]
		public float MaxIntensity = 4;
		public float Duration = 1;
		
		private Light mLight;
		
		void Awake() {
			mLight = GetComponent<Light>();
		}
		
		void OnEnable(){
			StartCoroutine(CR_Fade());
		}
		
		void OnDisable(){
			StopAllCoroutines();	
		}
		
		IEnumerator CR_Fade(){
			float t = 0;
			
			while(t < Duration){
				
				float delta = Mathf.Clamp01(t/Duration);
				Color sampledColor = ColorAndIntensity.Evaluate(delta);
				
				mLight.color = sampledColor;
				// With the default range of 0 to 4, an alpha of 0.5 gives an intensity of 2.
				mLight.intensity = Mathf.Lerp(MinIntensity, MaxIntensity, sampledColor.a);
				
				t+= Time.deltaTime;
				
				yield return null;
			}
			
			gameObject.SetActive(false);
		}
	}
}
