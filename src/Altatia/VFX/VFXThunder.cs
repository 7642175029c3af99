/*
 * Strikes thunder using the VFXThunderElement children found in Awake, skipping those flagged
 * disabled. Update counts a delay down; at zero it starts a strike and picks the next random
 * delay, so strikes repeat while the component is enabled. Each strike runs a coroutine that
 * animates the element's light intensity and line color over their durations, then switches both
 * off. StartElement can also be called directly, optionally without scheduling another delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Altatia.VFX {
	
	public class VFXThunder : MonoBehaviour {
		
		private VFXThunderElement[] mThunderElements;
		[Header("SETTINGS")]
		public float MinDelay = 4;
		public float MaxDelay = 6;
		
		private float mDelay;
		
		private int mLastIndex = -1;
		
		void Awake(){
			List<VFXThunderElement> elements = new List<VFXThunderElement>();
			foreach(Transform t in transform){
				VFXThunderElement element = t.GetComponent<VFXThunderElement>();
				if(element != null && !element.disabled){
					elements.Add(element);
				}
			}
			mThunderElements = elements.ToArray();
		}
		
		void OnEnable(){
			// The first strike after each enable comes after a fixed six seconds rather than a
			// delay from the random range.
			mDelay = 6;
		}
		
		void Update(){
			
			if(mDelay > 0){
				mDelay -= Time.deltaTime;
				
				if(mDelay <= 0){
					StartNextElement();
				}
			}
		}
		
		void StartDelay(){
			mDelay = UnityEngine.Random.Range(MinDelay, MaxDelay);	
		}
		
		void StartNextElement(){
			
			int index = -1;
			if(mThunderElements.Length == 0) return;
			// Later picks reroll until they differ from the previous index, unless only one
			// element exists, so with two or more elements the same bolt never fires twice in a
			// row.
			do{
				if(mLastIndex < 0){
					// The first strike uses index 4 of the filtered array, or the last element
					// when there are fewer than five enabled children.
					index = Mathf.Min(4, mThunderElements.Length - 1); //Always start with default thunder
				}else{
					index = UnityEngine.Random.Range(0, mThunderElements.Length);
				}
			}while(index == mLastIndex && mThunderElements.Length > 1);
			
			mLastIndex = index;
			
			VFXThunderElement element = mThunderElements[index];
			StartElement(element);
		}
		
		public void StartElement(VFXThunderElement element, bool DontStartDelay=false){
			StartCoroutine(CR_Thunder(element));
			if(!DontStartDelay) StartDelay();
		}
		
		IEnumerator CR_Thunder(VFXThunderElement element){
			
			element.thunderLight.enabled = true;
			element.lineRenderer.enabled = true;
			
			foreach(GameObject go in element.ActivateObjects){
				go.SetActive(true);	
			}
			
			float t = 0;
			// The loop runs for the longer of the two durations; the shorter animation holds its
			// clamped end value for the remaining frames.
			float max = Mathf.Max(element.lightDuration, element.lineColorDuration);
			
			while(t < max){
				t+= Time.deltaTime;
				float delta = Mathf.Clamp01(t/element.lightDuration);
				element.thunderLight.intensity = Mathf.Lerp(0, element.lightMaxIntensity, element.lightIntensityCurve.Evaluate(delta));
				
				float colorDelta = Mathf.Clamp01(t/element.lineColorDuration);
				Color lrColor = element.lineColorAnimation.Evaluate(element.lightIntensityCurve.Evaluate(colorDelta));
				element.lineRenderer.SetColors(lrColor, lrColor);
				yield return null;
			}
			
			element.thunderLight.enabled = false;
			element.lineRenderer.enabled = false;
		}
	}
	
}
