/*
 * Waits delay seconds after Start, then plays every listed Animation in the same frame.
 */
using System.Collections;
using UnityEngine;

public class AnimationDelay : MonoBehaviour
{
	public float delay;
	public Animation[] animations;

	void Start()
	{
		StartCoroutine(DelayAnimation());
	}

	IEnumerator DelayAnimation()
	{
		yield return Yielders.WaitForSeconds(delay);

		for (int i = 0; i < animations.Length; i++)
		{
			animations[i].Play();
		}
	}
}
