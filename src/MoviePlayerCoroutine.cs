/*
 * Stops a movie player after a delay from a temporary GameObject, so the stop still happens after
 * the object that played the movie has been disabled. The static current holds the one pending
 * stop: StopWithDelay kills any existing one before registering the new one, and after the delay
 * the instance stops the player, clears current and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class MoviePlayerCoroutine : MonoBehaviour
{
	public float delay;

	public IMoviePlayer moviePlayer;

	private static MoviePlayerCoroutine current;

	private IEnumerator Start()
	{
		// Start runs after StopWithDelay has assigned delay and moviePlayer, because both
		// assignments are made in the same call as AddComponent.
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delay));
		moviePlayer.Stop();
		current = null;
		Kill();
	}

	public void Kill()
	{
		StopAllCoroutines();
		Object.Destroy(base.gameObject);
	}

	public static MoviePlayerCoroutine StopWithDelay(IMoviePlayer moviePlayer, float delay)
	{
		GameObject gameObject = new GameObject("MoviePlayerCoroutine");
		if (current != null)
		{
			current.Kill();
		}
		MoviePlayerCoroutine moviePlayerCoroutine = gameObject.AddComponent<MoviePlayerCoroutine>();
		moviePlayerCoroutine.delay = delay;
		moviePlayerCoroutine.moviePlayer = moviePlayer;
		current = moviePlayerCoroutine;
		return moviePlayerCoroutine;
	}
}
