/*
 * Test component that takes part in the level load wait count. On post-load step 0 it raises
 * LevelLoadManager.nbStuffWaiting, then lowers it again after a random wait of 1 to 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class MultiSceneTest : MonoBehaviour {

	void Awake ()
	{
		FindGameObjects("Awake");
		// The handler is subscribed in Awake and removed in OnDestroy, so a destroyed instance
		// receives no later load events.
		GameEventManager.OnPostLoad += OnPostLoad;
	}

    void OnDestroy()
    {
        GameEventManager.OnPostLoad -= OnPostLoad;
    }

    void Start ()
	{
		FindGameObjects("Start");
	}

	void OnPostLoad(int step)
	{
		if(step == 0)
		{
			// The decrement comes from the coroutine. If this object is destroyed or its
			// GameObject is deactivated before the wait ends, the coroutine stops and the count
			// stays raised.
			LevelLoadManager.nbStuffWaiting++;

			StartCoroutine(DoneAfterWaitTime(Random.Range(1f, 3f)));
		}
		if (step == 1)
		{
		}
	}

	private IEnumerator DoneAfterWaitTime(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		LevelLoadManager.nbStuffWaiting--;
	}

	void Update ()
	{
	}

	void LogCameras ()
	{
	}

	void FindGameObjects (string prefix)
	{
		
	}
}
