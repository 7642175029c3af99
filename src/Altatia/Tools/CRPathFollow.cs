/*
 * Moves this object along Spline, sampling it at timer divided by LoopDuration without
 * constant-speed correction, and wrapping the timer after each loop.
 */
using UnityEngine;
using Altatia.VFX;

namespace Altatia.Tools {
	public class CRPathFollow : MonoBehaviour 
	{
		public CRPath Spline;
		private float timer;
		private float delta;
		public float LoopDuration = 4;

		void Update () 
		{
			if (Spline!=null)
			{
				delta = timer / LoopDuration;
				transform.position = Spline.Lerp(delta, false);
			}
			timer += Time.deltaTime;
			if (timer>LoopDuration)
			{
				timer -= LoopDuration;
			}
		}
	}
}
