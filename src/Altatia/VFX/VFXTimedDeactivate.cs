/*
 * Deactivates its GameObject once Delay seconds have passed since it was last enabled.
 */
using UnityEngine;

namespace Altatia.VFX {
	public class VFXTimedDeactivate : MonoBehaviour {
		
		public float Delay = 0.1f;
		
		private float t;
		
		void OnEnable(){
			t = Delay;	
		}
		
		void LateUpdate () {
			t-= Time.deltaTime;
			
			if(t <= 0)
				gameObject.SetActive(false);
		}
	}
}
