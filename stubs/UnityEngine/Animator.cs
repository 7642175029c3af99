// Stand-in for UnityEngine: Animator (parameters kept, states entered by Play or by their transitions,
// StateMachineBehaviour calls, the events of a state's clip), AnimatorStateInfo, StateMachineBehaviour, RuntimeAnimatorController.
// No animation is sampled. The states stand in for the animator controller asset: AddState/AddTransition are the host's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int m_Name, m_Path;
        internal float m_Time, m_Length;
        public int fullPathHash => m_Path;
        public float normalizedTime => m_Time;
        public float length => m_Length;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_Name || h == m_Path; }
    }

    public struct AnimatorTransitionInfo
    {
        /// <summary>
        /// This struct never describes a transition: the name hash is always 0 and anyState is
        /// always false, because this stub switches states at once. Unity reports the transition
        /// that is in progress.
        /// </summary>
        public int userNameHash => 0;
        public bool anyState => false;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Length and looping can be set on this stub's clip, with a length of 1 second if none is
        /// given. In Unity both are read-only and come from the imported clip.
        /// </summary>
        public float length { get; set; } = 1f;
        public bool isLooping { get; set; }
        public AnimationEvent[] events { get { return (AnimationEvent[])clipEvents.Clone(); } set { clipEvents = value != null ? value.OrderBy(e => e.time).ToArray() : new AnimationEvent[0]; } }
        AnimationEvent[] clipEvents = new AnimationEvent[0];
        readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

        /// <summary>Keeps a curve for a property of a Transform under the animated object (localPosition/localScale .x .y .z).</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            string key = relativePath + "|" + propertyName;
            if (curve == null) curves.Remove(key); else curves[key] = curve;
        }

        /// <summary>Puts the object in the pose of the clip's curves at the given time.</summary>
        public void SampleAnimation(GameObject go, float time)
        {
            foreach (var kv in curves)
            {
                string[] k = kv.Key.Split('|');
                Transform t = k[0].Length == 0 ? go.transform : go.transform.Find(k[0]);
                string[] prop = k[1].Split('.');
                if (t == null || prop.Length != 2) continue;
                int axis = prop[1] == "x" ? 0 : prop[1] == "y" ? 1 : 2;
                float v = kv.Value.Evaluate(time);
                // Only localPosition and localScale curves move the object here. Curves for any
                // other property are stored but skipped, while Unity samples every property that a
                // clip animates.
                if (prop[0] == "localPosition") { var p = t.localPosition; p[axis] = v; t.localPosition = p; }
                else if (prop[0] == "localScale") { var p = t.localScale; p[axis] = v; t.localScale = p; }
            }
        }
    }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    public class Animator : Behaviour, IEngineHooks
    {
        public class State
        {
            public string name;
            public int hash, fullPathHash, layer;
            public float length = 1f;
            public bool loop;
            /// <summary>The clip the state plays: its events are sent to the animator's object as the state's time passes them.</summary>
            public AnimationClip clip;
            public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            internal readonly List<Transition> transitions = new List<Transition>();
        }

        internal class Transition { public State to; public int trigger, parameter, value; public float exitTime = -1f; }

        class Layer
        {
            public State current, pending, defaultState;
            public float time, pendingTime, weight = 1f;
            public bool entered;
        }

        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly HashSet<int> triggers = new HashSet<int>();
        readonly List<State> states = new List<State>();
        readonly List<Layer> layers = new List<Layer> { new Layer() };
        static readonly List<Animator> live = new List<Animator>();

        static Animator()
        {
            Engine.FrameHooks += () =>
            {
                live.RemoveAll(a => a.destroyed);
                foreach (var a in live.ToArray()) if (a.isActiveAndEnabled) a.Update(a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
            };
            Engine.ResetHooks += () => live.Clear();
        }

        public Animator() { live.Add(this); }
        void IEngineHooks.OnEngineEnable() { }
        // As in Unity, an animator switched off forgets its states, triggers and parameters: switched on, it starts from its default states.
        void IEngineHooks.OnEngineDisable()
        {
            floats.Clear(); ints.Clear(); bools.Clear(); triggers.Clear();
            foreach (var ly in layers) { ly.current = ly.pending = null; ly.time = 0f; ly.entered = false; }
        }

        public float speed { get; set; } = 1f;
        public bool fireEvents { get; set; } = true;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// The culling mode is stored but never read, so the animator updates even when nothing
        /// renders it. Unity skips or reduces that work depending on the mode.
        /// </summary>
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        /// <summary>
        /// This stub always reports itself as initialized and never gives root motion: the deltas
        /// stay at zero and identity. In Unity these depend on the controller, the object being
        /// active and the clip's root motion.
        /// </summary>
        public bool isInitialized => true;
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;

        // ---------- the host's part: the controller's states ----------

        /// <summary>Adds a state (the first one of a layer is its default state) with its behaviours.</summary>
        public State AddState(string name, params StateMachineBehaviour[] behaviours) => AddState(name, 0, behaviours);

        public State AddState(string name, int layer, params StateMachineBehaviour[] behaviours)
        {
            while (layers.Count <= layer) layers.Add(new Layer());
            var s = new State { name = name, hash = StringToHash(name), fullPathHash = StringToHash(LayerName(layer) + "." + name), layer = layer };
            foreach (var b in behaviours) s.behaviours.Add(b);
            states.Add(s);
            if (layers[layer].defaultState == null) layers[layer].defaultState = s;
            return s;
        }

        /// <summary>A transition taken when the trigger is set, or (no trigger) once the state's normalized time reaches exitTime.</summary>
        public void AddTransition(string from, string to, string trigger = null, float exitTime = 1f)
        {
            State f = FindState(StringToHash(from), -1), t = FindState(StringToHash(to), -1);
            if (f == null || t == null) throw new ArgumentException("Unknown state " + (f == null ? from : to));
            f.transitions.Add(new Transition { to = t, trigger = trigger != null ? StringToHash(trigger) : 0, exitTime = trigger != null ? -1f : exitTime });
        }

        /// <summary>A transition taken when the trigger is set while the integer parameter equals value.</summary>
        public void AddTransition(string from, string to, string trigger, string parameter, int value)
        {
            AddTransition(from, to, trigger);
            var t = FindState(StringToHash(from), -1).transitions.Last();
            t.parameter = StringToHash(parameter);
            t.value = value;
        }

        static string LayerName(int layer) => layer == 0 ? "Base Layer" : "Layer " + layer;

        State FindState(int hash, int layer) => states.FirstOrDefault(s => (s.hash == hash || s.fullPathHash == hash) && (layer < 0 || s.layer == layer));

        // ---------- parameters ----------

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint crc = 0xFFFFFFFF;
                foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
                return (int)~crc;
            }
        }

        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetInteger(int id, int value) => ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => ints.TryGetValue(id, out var v) ? v : 0;
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public void SetTrigger(string name) => triggers.Add(StringToHash(name));
        public void SetTrigger(int id) => triggers.Add(id);
        public void ResetTrigger(string name) => triggers.Remove(StringToHash(name));
        public void ResetTrigger(int id) => triggers.Remove(id);
        /// <summary>Tells whether a trigger is set and not yet consumed (the stand-in's own reading).</summary>
        public bool IsTriggerSet(string name) => triggers.Contains(StringToHash(name));

        /// <summary>
        /// The layer weight is stored but never used by the update, so every layer runs at full
        /// strength. Unity blends layers by their weight.
        /// </summary>
        public void SetLayerWeight(int layer, float w) { if (layer < layers.Count) layers[layer].weight = w; }
        /// <summary>
        /// Layer names here are built from the index, "Base Layer" or "Layer n", not read from a
        /// controller asset. A name in any other form gives -1.
        /// </summary>
        public int GetLayerIndex(string name) { for (int i = 0; i < layers.Count; i++) if (LayerName(i) == name) return i; return -1; }

        // ---------- states ----------

        public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            State s = FindState(stateNameHash, layer);
            // Playing an unknown hash creates a new state for it on the given layer, or layer 0
            // when none is given. In Unity, playing a state the controller lacks only logs a
            // warning.
            if (s == null)
            {
                // A state the controller asset had: the stand-in takes it on when it is first played.
                int l = Math.Max(0, layer);
                while (layers.Count <= l) layers.Add(new Layer());
                s = new State { name = null, hash = stateNameHash, fullPathHash = stateNameHash, layer = l };
                states.Add(s);
            }
            var ly = layers[s.layer];
            ly.pending = s;
            ly.pendingTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        AnimatorStateInfo Info(State s, float time) => s == null ? new AnimatorStateInfo() : new AnimatorStateInfo
        {
            m_Name = s.hash, m_Path = s.fullPathHash, m_Time = time, m_Length = s.length
        };

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => layer < layers.Count ? Info(layers[layer].current, layers[layer].time) : new AnimatorStateInfo();
        /// <summary>
        /// States change in one step here, with no cross-fade. So there is never a next state, no
        /// transition is ever in progress, and the next clip list is always empty, unlike Unity's
        /// blended transitions.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo();
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) => new AnimatorTransitionInfo();
        public bool IsInTransition(int layer) => false;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer)
            => layer < layers.Count && layers[layer].current?.clip != null ? new[] { new AnimatorClipInfo { m_Clip = layers[layer].current.clip, m_Weight = 1f } } : new AnimatorClipInfo[0];
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layer) => new AnimatorClipInfo[0];

        public void Update(float deltaTime)
        {
            for (int i = 0; i < layers.Count; i++) UpdateLayer(i, deltaTime);
        }

        void UpdateLayer(int index, float deltaTime)
        {
            var ly = layers[index];
            if (ly.pending != null)
            {
                State next = ly.pending;
                ly.pending = null;
                Enter(index, next, ly.pendingTime);
            }
            else if (ly.current == null && ly.defaultState != null && !ly.entered)
                Enter(index, ly.defaultState, 0f);
            if (ly.current == null) return;
            float before = ly.time;
            ly.time += deltaTime * speed / Math.Max(0.0001f, ly.current.length);
            FireClipEvents(index, ly.current, before, ly.time);
            foreach (var t in ly.current.transitions)
            {
                bool go = t.trigger != 0 ? (t.parameter == 0 || GetInteger(t.parameter) == t.value) && triggers.Remove(t.trigger) : (t.exitTime >= 0f && ly.time >= t.exitTime);
                if (go) { Enter(index, t.to, 0f); break; }
            }
            if (ly.current == null) return;
            var info = Info(ly.current, ly.time);
            foreach (var b in ly.current.behaviours.ToArray()) Safe(() => b.OnStateUpdate(this, info, index));
        }

        // The events of the state's clip whose (normalized) time lies in (from, to], each loop of a looping state;
        // an event at time 0 also fires when the state starts.
        void FireClipEvents(int layer, State s, float from, float to)
        {
            if (s.clip == null || !fireEvents || to <= from) return;
            float len = Math.Max(0.0001f, s.clip.length);
            var clipInfo = new AnimatorClipInfo { m_Clip = s.clip, m_Weight = 1f };
            for (int cycle = (int)Math.Floor(from); cycle <= (s.loop ? (int)Math.Floor(to) : 0); cycle++)
                foreach (var e in s.clip.events)
                {
                    float at = cycle + e.time / len;
                    if ((at > from || (from == 0f && at == 0f)) && at <= to)
                    {
                        e.animatorStateInfo = Info(s, at);
                        e.animatorClipInfo = clipInfo;
                        SendEvent(e);
                    }
                }
        }

        // Calls the event's function on every script of the object, with the argument its signature asks for.
        void SendEvent(AnimationEvent e)
        {
            foreach (var mb in GetComponents<MonoBehaviour>())
            {
                var m = Engine.FindMethod(mb.GetType(), e.functionName);
                if (m == null) continue;
                var ps = m.GetParameters();
                Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
                object arg = pt == null ? null : pt == typeof(AnimationEvent) ? e : pt == typeof(float) ? e.floatParameter
                    : pt == typeof(int) ? e.intParameter : pt == typeof(string) ? (object)e.stringParameter : e.objectReferenceParameter;
                Engine.CallMessage(mb, e.functionName, arg);
            }
        }

        // As in Unity, an exception in a behaviour's callback is logged and the animator goes on.
        void Safe(System.Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e, this); }
        }

        void Enter(int index, State next, float time)
        {
            var ly = layers[index];
            State old = ly.current;
            if (old != null)
            {
                var oldInfo = Info(old, ly.time);
                foreach (var b in old.behaviours.ToArray()) Safe(() => b.OnStateExit(this, oldInfo, index));
                if (ly.current != old) return; // switched off by a behaviour
            }
            ly.current = next;
            ly.time = time;
            ly.entered = true;
            var info = Info(next, time);
            foreach (var b in next.behaviours.ToArray()) Safe(() => b.OnStateEnter(this, info, index));
        }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        internal float m_Weight;
        public AnimationClip clip => m_Clip;
        public float weight => m_Weight;
    }
}
