/*
 * Asset listing video tutorials, each pairing a name ID with its movie.
 */
using UnityEngine;

public class VideoTutorials : ScriptableObject
{
    [System.Serializable]
    public class VideoTutorial
    {
        public string _nameID;
        public MovieData _movie;
    }

    public VideoTutorial[] _tutorials;
}
