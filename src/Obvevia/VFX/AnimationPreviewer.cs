/*
 * Runs in edit mode too, posing the object each frame at time seconds into clip.
 */
using UnityEngine;

namespace Obvevia.VFX
{
	[ExecuteInEditMode]
	public class AnimationPreviewer : MonoBehaviour
	{
		public AnimationClip clip;
		public float time;
		
		void Update () {
			if (clip)
				clip.SampleAnimation(gameObject, time);
		}
	}
}
