/*
 * Mirrors its own enabled state onto the overlay camera's GameObject. Enabling this component
 * activates the camera object and disabling it deactivates it; if no instance has registered, it
 * logs a warning.
 */
using UnityEngine;

namespace Altatia.VFX {
	public class VFXOverlayCameraTrigger : MonoBehaviour {
		void OnEnable(){
			if(VFXOverlayCamera.Instance != null){
				VFXOverlayCamera.Instance.gameObject.SetActive(true);
			}else{
				Debug.LogWarning("[VFXOverlayCameraTrigger] Couldn't enable VFXOverlayCamera, no static instance found.", null);
			}
		}
		
		void OnDisable(){
			if(VFXOverlayCamera.Instance != null){
				VFXOverlayCamera.Instance.gameObject.SetActive(false);
			}else{
				Debug.LogWarning("[VFXOverlayCameraTrigger] Couldn't enable VFXOverlayCamera, no static instance found.", null);
			}
		}
	}
}
