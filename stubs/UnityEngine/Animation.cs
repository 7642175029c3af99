// Stand-in for UnityEngine: legacy Animation and AnimationState (states play over game time), AnimationEvent,
// Gradient (real Evaluate), Cloth, and UnityEngine.Playables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
    // The game only imports this namespace.
    internal static class NamespaceMarker { }
}

namespace UnityEngine
{
    public class AnimationState
    {
        internal float startTime;
        internal bool playing;
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
        public float time
        {
            get { return playing ? (Time.time - startTime) * speed : pausedTime; }
            set { pausedTime = value; startTime = Time.time - value / (speed != 0f ? speed : 1f); }
        }
        float pausedTime;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationClip defaultClip;

        public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; if (value != null) State(value); } }

        AnimationState State(AnimationClip c)
        {
            var s = states.FirstOrDefault(x => x.name == c.name);
            if (s == null) states.Add(s = new AnimationState { name = c.name, clip = c });
            return s;
        }

        public AnimationState this[string name] { get { if (defaultClip != null) State(defaultClip); return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();

        public bool isPlaying => states.Any(IsRunning);
        bool IsRunning(AnimationState s)
        {
            if (s.playing && !s.clip.isLooping && s.time >= s.length) { s.playing = false; s.weight = 0f; }
            return s.playing;
        }

        public bool Play() => defaultClip != null && Play(State(defaultClip).name);
        public bool Play(string animation)
        {
            var s = this[animation];
            if (s == null) return false;
            foreach (var o in states) { o.playing = false; o.weight = 0f; }
            s.playing = true; s.weight = 1f; s.time = 0f;
            return true;
        }

        public void Stop() { foreach (var s in states) { s.playing = false; s.weight = 0f; s.time = 0f; } }

        /// <summary>
        /// This stub always plays the default clip on awake, whereas Unity does so only while
        /// playAutomatically is on.
        /// </summary>
        void Awake() => Play();
    }

    public class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; } = "";
        public Object objectReferenceParameter { get; set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
        public AnimatorStateInfo animatorStateInfo { get; internal set; }
    }

    [Serializable] public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color col, float time) { color = col; this.time = time; } }
    [Serializable] public struct GradientAlphaKey { public float alpha; public float time; public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; } }

    /// <summary>Colour keys and alpha keys, blended linearly between the keys (as the inspector set them).</summary>
    [Serializable]
    public class Gradient
    {
        [SerializeField] GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        [SerializeField] GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys { get { return (GradientColorKey[])m_ColorKeys.Clone(); } set { m_ColorKeys = value.OrderBy(k => k.time).ToArray(); } }
        public GradientAlphaKey[] alphaKeys { get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); } set { m_AlphaKeys = value.OrderBy(k => k.time).ToArray(); } }
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

        public Color Evaluate(float time)
        {
            Color c = Blend(m_ColorKeys.Select(k => (k.time, k.color)).ToArray(), time, Color.Lerp, Color.white);
            c.a = Blend(m_AlphaKeys.Select(k => (k.time, k.alpha)).ToArray(), time, Mathf.Lerp, 1f);
            return c;
        }

        static T Blend<T>((float t, T v)[] keys, float time, Func<T, T, float, T> lerp, T none)
        {
            if (keys.Length == 0) return none;
            if (time <= keys[0].t) return keys[0].v;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].t) return lerp(keys[i - 1].v, keys[i].v, (time - keys[i - 1].t) / Mathf.Max(keys[i].t - keys[i - 1].t, 1e-6f));
            return keys[keys.Length - 1].v;
        }
    }

    public class Cloth : Component
    {
        public bool enabled { get; set; } = true;
        public float worldVelocityScale { get; set; } = 0.5f;
        public float worldAccelerationScale { get; set; } = 1f;
        /// <summary>
        /// Does nothing here, as no cloth is simulated; in Unity this drops the transform motion
        /// the simulation would otherwise react to.
        /// </summary>
        public void ClearTransformMotion() { }
    }
}
