/*
 * Plays idle ripple particles while a tracked character stands still and stops them when it moves,
 * by comparing the distance moved since the last frame with SpeedThreshold.
 */
using UnityEngine;

namespace Altatia.VFX
{
	public class VFXCharacterRipplesController : MonoBehaviour
	{
		public Transform Character;
		public ParticleSystem IdleParticles, DistanceParticles;
		public float SpeedThreshold = 0.01f;

		Vector3 mLastFramePosition;
		protected bool mIdleParticlesEnabled;
		
		protected virtual void LateUpdate()
		{
			if (Character == null)
				return;
			
			Vector3 pos = Character.position;
			// This is distance per frame, not per second; a value exactly at the threshold changes
			// nothing.
			float speed = (pos - mLastFramePosition).magnitude;
			
			if (speed < SpeedThreshold && !mIdleParticlesEnabled)
			{
				EnableIdleParticles();
			}
			else if (speed > SpeedThreshold && mIdleParticlesEnabled)
			{
				DisableIdleParticles();
			}
			
			mLastFramePosition = pos;
		}
		
		protected void EnableIdleParticles()
		{
			mIdleParticlesEnabled = true;
			IdleParticles.Play();
		}
		
		protected void DisableIdleParticles()
		{
			mIdleParticlesEnabled = false;
			IdleParticles.Stop();
		}
	}
}
