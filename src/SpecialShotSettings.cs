/*
 * Serializable container for tuning four special shots. Each shot has its own nested serializable
 * class, so the inspector shows them as separate groups.
 */
using System;
using UnityEngine;

[Serializable]
public class SpecialShotSettings
{
	[Serializable]
	public class SwipeSlash
	{
        [Tooltip("Tolerance degree for Swipe Slash")]
        public float toleranceDegree = 5.0f;
	}

	[Serializable]
	public class Burst
	{
		[Tooltip("Tolerance degree for Burst")]
		public float toleranceDegree = 5.0f;
	}

	[Serializable]
	public class Rainfall
    {
        public float signDuration = 1.0f;
        public float timeToReachTarget = 0.5f;
        public float speed = 120.0f;
	}

	[Serializable]
	public class SoundWave
	{
		/// <summary>
		/// The inspector slider keeps this between 0 and 1. At 0.75, a wave moving at 10 units per
		/// second repulses at 7.5.
		/// </summary>
		[Tooltip("Repulse force depending on current sound wave speed. 1 = sound wave speed, less than 1 = less than sound wave speed")]
		[Range(0f, 1f)]
		public float SoundWaveEffectSpeedRatio = 0.75f;
	}

	public SwipeSlash swipeSlash;
	public Burst burst;
	public Rainfall rainfall;
    public SoundWave soundWave;
}
