/*
 * Animates a trail by sliding its material's texture offset from a start offset to an end offset,
 * showing the renderer only while the slide runs. Awake takes the renderer's material instance,
 * applies the tiling and hides the renderer. Each enable waits a random start delay, then loops
 * through slide, hide and random pause until the component is disabled, which stops all
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Altatia.VFX {
	[RequireComponent(typeof(Renderer))]
	public class VFXTrailMaterialAnimation : MonoBehaviour {
		
		private Renderer _renderer;
		private Material _material;
		[Tooltip("Material animation parameters")]
		public Vector2 MaterialTiling = new Vector2(1,1);
		public Vector2 StartOffset = new Vector2(-1,0);
		
		private Vector2 _startOffset;
		
		public Vector2 EndOffset = new Vector2(1,0);
		public bool SmoothAnimation = true;
		public bool ReverseDirection;
		
		[Tooltip("Random delay between two animations on this trail")]
		public float MinDelay = 1, MaxDelay = 2;
		
		[Tooltip("Duration of the offset animation")]
		public float Duration = 1;
		
		[Tooltip("Random start delay value, to prevent trails from starting at the same time")]
		public float StartDelayMin = 0;
		public float StartDelayMax = 0;
		
		void Awake () {
			_renderer = GetComponent<Renderer>();
			
			if(_renderer == null){
				Debug.LogError(string.Format("[VFXTrailMaterialAnimation] No <b>renderer</b> found on GameObject {0}!\nDisabling VFXTrailMaterialAnimation component.", name));
				enabled = false;
				return;
			}
			
			_material = _renderer.material;
			
			if(_material == null) {
				Debug.LogError(string.Format("[VFXTrailMaterialAnimation] No <b>material</b> found on GameObject {0}!\nDisabling VFXTrailMaterialAnimation component.", name));
				enabled = false;
				return;
			}
			
			// Only the start offset is multiplied by the tiling: with tiling (2,1), the default
			// (-1,0) becomes (-2,0), while EndOffset is used as given.
			_startOffset = Vector2.Scale(StartOffset, MaterialTiling);
			
			_renderer.enabled = false;
			_material.mainTextureScale = MaterialTiling;
		}
		
		void OnEnable(){
			StartCoroutine(CR_Start());
		}
		
		void OnDisable() {
			StopAllCoroutines();
		}
		
		IEnumerator CR_Start(){
			
			float delay = Random.Range(StartDelayMin, StartDelayMax);
			if(delay > 0) {
				yield return Yielders.WaitForSeconds(delay);
			}
			
			StartCoroutine(CR_TrailAnimation());
		}
		
		IEnumerator CR_TrailAnimation() {
			_renderer.enabled = true;
			
			float t = 0;
			while(t < Duration) {
				t+= Time.deltaTime;
				float delta = Mathf.Clamp01(t/Duration);
				if(SmoothAnimation) {
					delta = Mathf.SmoothStep(0,1,delta);
				}
				// ReverseDirection runs the same curve backwards, from EndOffset to the scaled
				// start offset.
				_material.mainTextureOffset = Vector2.Lerp(_startOffset, EndOffset, ReverseDirection ? 1-delta : delta);
				yield return null;
			}
			
			_renderer.enabled = false;
			float delay = Random.Range(MinDelay, MaxDelay);
			if(delay > 0) {
				yield return Yielders.WaitForSeconds(delay);
			}
			// Each new cycle is a fresh coroutine started from this one, not a loop inside it.
			StartCoroutine(CR_TrailAnimation());
		}
	}
}
