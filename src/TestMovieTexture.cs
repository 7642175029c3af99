/*
 * Toggles the renderer's main movie texture between playing and paused on any key press.
 */
using UnityEngine;

public class TestMovieTexture : MonoBehaviour {

	private MovieTexture movie;

	void Start ()
	{
		// The as cast gives null when the main texture is not a MovieTexture, and Update then
		// throws on the first key press.
		movie = GetComponent<Renderer>().material.mainTexture as MovieTexture;
	}
	
	void Update ()
	{
		if(Input.anyKeyDown)
		{
			if(movie.isPlaying)
			{
				movie.Pause();
			}
			else
			{
				movie.Play();
			}
		}
	}
}
