/*
 * Requires a LineRenderer and, on Awake, marks this component DontSaveInBuild so it is left out of
 * player builds.
 */
using UnityEngine;

namespace Altatia.Tools
{
	[ RequireComponent( typeof(LineRenderer) ) ]
	public class LineRendererHandles : MonoBehaviour {

		void Awake() {
			hideFlags = HideFlags.DontSaveInBuild;
		}
	}
}
