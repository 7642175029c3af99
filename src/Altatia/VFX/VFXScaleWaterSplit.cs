/*
 * Builds a row of water-split particle instances along local Z in Awake. When enabled, it plays
 * them one after another at a fixed interval, then optionally deactivates itself once the last
 * effect has had time to finish. mPlaying blocks overlapping runs and is reset in OnDisable, which
 * also stops the running coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Altatia.VFX {
    /* 
     * Instantiates multiple water split VFX over a distance
     */
	public class VFXScaleWaterSplit : MonoBehaviour {

		public GameObject VFXWaterSplitPrefab;
		public float Length = 10;
		[Tooltip("Time to wait between the spawn of two effects.")]
		public float Speed = 0.025f;
		public bool AutoDisable = true;
		public AnimationCurve ScaleCurve = AnimationCurve.Linear(0,1,1,0);
		public float ScaleMin = 0.25f;
		private const float DIST_STEP = 0.5f;
		private const float TIME_STEP = 0.05f;
		private const float VFX_DURATION = 0.65f;
		private ParticleSystem[] mEffects;

		private bool mPlaying = false;

		void Awake() {
			// One instance per half unit of Length, rounded down: Length 10 gives 20 instances at
			// z = 0 through 9.5.
			int mCount = Mathf.FloorToInt(Length / DIST_STEP);
			mEffects = new ParticleSystem[mCount];
			for(int i = 0; i < mCount; i++) {
				GameObject instance = (GameObject)Instantiate(VFXWaterSplitPrefab);
				instance.name = String.Format("{0} ({1})",VFXWaterSplitPrefab.name,i);
				instance.transform.parent = transform;
				instance.transform.localPosition = new Vector3(0, 0, i * DIST_STEP);
				instance.SetActive(true);
				mEffects[i] = instance.GetComponent<ParticleSystem>();
				VFXScaler vfxScaler = mEffects[i].GetComponent<VFXScaler>();
				// Each scale follows ScaleCurve between ScaleMin and 1. With the default linear
				// 1-to-0 curve and 20 instances, instance 0 gets 1 and instance 10 gets 0.625.
				vfxScaler.Scale = Mathf.Lerp(ScaleMin,1,ScaleCurve.Evaluate((float)i/(float)mCount));
			}
		}

		void OnEnable() {
			PlayEffect();
		}

		void OnDisable() {
			StopAllCoroutines();
			mPlaying = false;
		}

		public void PlayEffect() {
			if(!mPlaying) {
				StartCoroutine(CR_Play());
			} else {
				Debug.LogWarning("VFXScaleWaterSplit: can't PlayEffect() : effect is already playing.");
			}
		}
		private IEnumerator CR_Play() {
			mPlaying = true;
			for(int i = 0; i < mEffects.Length; i++) {
				mEffects[i].Play();
				yield return Yielders.WaitForSeconds(Speed);
			}
			yield return Yielders.WaitForSeconds(VFX_DURATION);
			mPlaying = false;
			if(AutoDisable) {
				gameObject.SetActive(false);
			}
		}
	}
}
