// Stand-in for UnityEngine: AudioSource, AudioClip, AudioListener and UnityEngine.Audio (no sound: a source plays its clip over game time).
using System;

namespace UnityEngine.Audio
{
    // The game only imports this namespace.
    internal static class NamespaceMarker { }
}

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] float startTime, pausedAt = -1f;
        [NonSerialized] bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool spatialize { get; set; }
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && Time.time - startTime >= clip.length / Mathf.Max(Mathf.Abs(pitch), 1e-4f)) playing = false;
                return playing;
            }
        }

        void Awake() { if (playOnAwake && clip != null) Play(); }
        public void Play() { startTime = Time.time; pausedAt = -1f; playing = clip != null; }
        public void Pause() { if (!isPlaying) return; pausedAt = Time.time - startTime; playing = false; }
        public void Stop() { playing = false; pausedAt = -1f; }
        /// <summary>
        /// This stub ignores PlayOneShot's clip, while Unity plays it once on top of whatever the
        /// source is playing.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class AudioListener : Behaviour { }
}
