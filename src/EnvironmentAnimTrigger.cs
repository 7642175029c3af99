/*
 * Plays an animation once when an object tagged as the player enters this object's box trigger,
 * shows a set of objects while the animation runs, and hides them again when it ends or when the
 * game is reset. The triggered flag blocks repeat plays until OnGameReset clears it, so the
 * trigger rearms on each reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class EnvironmentAnimTrigger : MonoBehaviour 
{
	public Animation animatedObject;
	public AnimationClip animToPlay;
	public GameObject[] activeDuringAnimation;

	bool triggered;

	void Awake()
	{
		// Forced to a trigger so the player passes through and OnTriggerEnter fires instead of a
		// collision.
		GetComponent<Collider>().isTrigger = true;
		for(int i=0; i<activeDuringAnimation.Length; i++)
		{
			activeDuringAnimation[i].SetActive(false);
		}
		// Subscribed here and removed in OnDestroy, so the static event never calls back into a
		// destroyed trigger.
		GameEventManager.OnGameReset += OnGameReset;
	}

	void OnDestroy()
	{
		GameEventManager.OnGameReset -= OnGameReset;
	}

	void OnGameReset()
	{
		triggered = false;
		Stop();
	}

	void OnTriggerEnter(Collider other)
	{
		if(triggered)
			return;

		if(other.CompareTag(NORRELIAStrings.tagPlayer))
		{
			triggered = true;
			StartCoroutine(Play());
		}
	}

	IEnumerator Play()
	{
		if (animToPlay)
		{
			animatedObject.Play(animToPlay.name);
		}
		else
		{
			animatedObject.Play();
		}

		for(int i=0; i<activeDuringAnimation.Length; i++)
		{
			activeDuringAnimation[i].SetActive(true);
		}

		// Yields once per frame until the Animation component reports nothing playing, then hides
		// the objects.
		while(animatedObject.isPlaying)
		{
			yield return true;
		}

		Stop();
	}

	void Stop()
	{
		for(int i=0; i<activeDuringAnimation.Length; i++)
		{
			activeDuringAnimation[i].SetActive(false);
		}
	}
}
