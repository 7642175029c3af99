/*
 * Publishes itself as a static instance on Awake so triggers can find it. A later Awake replaces
 * the reference and logs the previous instance.
 */
using UnityEngine;

namespace Altatia.VFX {
	public class VFXOverlayCamera : MonoBehaviour {

		public enum OverlayType {Rain}
		public OverlayType type = OverlayType.Rain;

		public static VFXOverlayCamera Instance;

		void Awake() {
			if(Instance != null){
				Debug.LogWarning("[VFXOverlayCamera] Assigning new ref to the singleton!\nPrevious instance was: " + Instance.name + " (overlay type = "+ Instance.type.ToString() + ")", null);
			}
			Instance = this;
		}
	}
}
