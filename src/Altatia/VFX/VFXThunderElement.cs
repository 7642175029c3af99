/*
 * Holds the animation settings for one thunder bolt and finds its light and line renderer among
 * its children on Awake. Awake also hides the line and deactivates the extra objects so that
 * VFXThunder can switch them on for each strike.
 */
using System;
using UnityEngine;

namespace Altatia.VFX {
	public class VFXThunderElement : MonoBehaviour {
		
		public Gradient lineColorAnimation;
		
		[Range(1, 8)]
		public float lightMaxIntensity = 4;
		[Tooltip("Curve animating intensity in range 0-1")]
		public AnimationCurve lightIntensityCurve = AnimationCurve.Linear(0, 0, 1, 1);
		
		public float lightDuration = 0.4f;
		public float lineColorDuration = 0.2f;
		
		public GameObject[] ActivateObjects;
		
		private Light mLight;
		private LineRenderer mLineRenderer;
		
		public Light thunderLight { get{ return mLight; } }
		public LineRenderer lineRenderer { get{ return mLineRenderer; } }
		
		public bool disabled;
		
		void Awake () {
			mLight = GetComponentInChildren<Light>();
			mLineRenderer = GetComponentInChildren<LineRenderer>();
			
			lineRenderer.enabled = false;
			
			foreach(GameObject go in ActivateObjects){
				go.SetActive(false);	
			}
		}		
	}
	
}
