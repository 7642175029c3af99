/*
 * After a random delay between minWait and maxWait, plays one randomly chosen VFXTimeline from
 * vfxs that is not already playing, skipping that round if all are playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class VFXTimelinesPlayRandom : MonoBehaviour
{
	// -----------------------------------------------------------------------------------------------------
	// Member Variables
	public VFXTimeline[] vfxs;
	public float minWait = 0.2F;
	public float maxWait = 2.0F;
	List<int> freeVfxsIndex = new List<int>();

	// loop random wait time
	void OnEnable()
	{
		Invoke("Trigger", Random.Range(minWait, maxWait));
	}

	void Trigger()
	{
		freeVfxsIndex.Clear();
		for (int i = 0; i < vfxs.Length; i++)
		{
			if (!vfxs[i].isPlaying)
				freeVfxsIndex.Add(i);
		}
		if (freeVfxsIndex.Count > 0)
			vfxs[freeVfxsIndex[Random.Range(0, freeVfxsIndex.Count)]].Play(false);
		// Rescheduling itself keeps the loop running until OnDisable cancels it.
		Invoke("Trigger", Random.Range(minWait, maxWait));
	}

	// called when disable or restarting level 
	void OnDisable()
	{
		CancelInvoke();
	}
}
