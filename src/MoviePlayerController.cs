using UnityEngine;

public class MoviePlayerController : MonoBehaviour 
{
	MoviePlayer _moviePlayer;
	
	// The other component on the scene could have to access this movie, so we can share it
	public MovieData _movieData;
	
	void Awake ()
	{
		// Fetched in Awake so Start can play right away; a MoviePlayer must sit on the same
		// object.
		_moviePlayer = GetComponent<MoviePlayer>();
	}

	// Use this for initialization
	void Start ()
	{
		_moviePlayer.Play(_movieData);
	}

}
