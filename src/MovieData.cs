/*
 * Asset for one movie: a standalone MovieTexture, a PS4 movie string, and subtitle entries timed
 * in seconds that MovieSubtitles reads in array order.
 */
using System;
using UnityEngine;

public class MovieData : ScriptableObject
{
	[Serializable]
	public class VideoSubtitle
	{
		public string _subtitleID;

		[Tooltip("start time in second")]
		public float _startTime;

		[Tooltip("end time in second")]
		public float _endTime;
	}

	public MovieTexture _standaloneMovie;

	public string _ps4Movie;

	public VideoSubtitle[] _subtitles;
}
