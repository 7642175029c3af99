// Stand-in for the Unity host: the world of live objects and the player loop (one call of Step runs a frame).
// Not a Unity API: the start and the tests drive the game through Reset, Step and Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time that one frame lasts at timeScale 1.</summary>
        public static float FrameTime = 1f / 60f;

        /// <summary>Builds the objects of a scene when it loads (the host's part: scenes are not assets here).</summary>
        public static readonly Dictionary<string, Action> SceneContents = new Dictionary<string, Action>();

        /// <summary>The scene list of the build settings: a scene's build index is its place here.</summary>
        public static readonly List<string> BuildScenes = new List<string>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static List<Behaviour> pendingAwake;
        internal static int CreatingAssets;
        static bool inEndOfFrame;
        internal static event Action FrameHooks;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }

        /// <summary>Starts a fresh world: no objects, time at zero, no scene loaded.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            foreach (var g in objects.ToArray())
            {
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            objects = new List<GameObject>();
            behaviours = new List<Behaviour>();
            coroutines = new List<Coroutine>();
            invokes = new List<InvokeEntry>();
            pendingDestroy = new List<KeyValuePair<Object, float>>();
            pendingAwake = null;
            CreatingAssets = 0;
            QuitRequested = false;
            SceneContents.Clear();
            BuildScenes.Clear();
            Time.ResetClock();
            SceneManager.ResetScenes();
            Resources.ClearCache();
            ResetHooks?.Invoke();
            if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Reload();
        }

        /// <summary>Called by Reset, for the other stand-ins that keep static state.</summary>
        public static event Action ResetHooks;

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            // Each frame advances by the fixed FrameTime here, not by measured real time as in
            // Unity. So the same number of steps always gives the same game time.
            Time.BeginFrame(FrameTime);
            SceneManager.ProcessPendingLoads();
            RunStarts();
            while (Time.NextFixedStep())
            {
                foreach (var b in ActiveBehaviours()) CallMessage(b, "FixedUpdate", null);
                ResumeCoroutines(c => c.waitingOn is WaitForFixedUpdate);
            }
            Time.inFixedStep = false;
            foreach (var b in ActiveBehaviours()) CallMessage(b, "Update", null);
            RunInvokes();
            ResumeCoroutines(c => !(c.waitingOn is WaitForEndOfFrame) && !(c.waitingOn is WaitForFixedUpdate));
            FrameHooks?.Invoke();
            foreach (var b in ActiveBehaviours()) CallMessage(b, "LateUpdate", null);
            // OnGUI is called once per frame here, while Unity calls it once for each GUI event,
            // often several times per frame.
            foreach (var b in ActiveBehaviours()) CallMessage(b, "OnGUI", null);
            SceneManager.ProgressAsyncLoads();
            inEndOfFrame = true;
            ResumeCoroutines(c => c.waitingOn is WaitForEndOfFrame && c.resumeFrame <= Time.frameCount);
            inEndOfFrame = false;
            ProcessDestroys();
        }

        /// <summary>Runs frames until the condition holds or maxFrames ran; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>Runs frames for the given game seconds.</summary>
        public static void RunFor(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-5f) Step();
        }

        // ---------- registry ----------

        internal static void Register(GameObject g)
        {
            g.sceneHandle = SceneManager.HandleForNewObject();
            objects.Add(g);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var g in objects.ToList())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (var c in g.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // The scripts that get the frame's messages: enabled MonoBehaviours of active objects.
        static List<MonoBehaviour> ActiveBehaviours()
        {
            behaviours.RemoveAll(b => b.destroyed);
            // Scripts receive each message in the order they were added, with no script execution
            // order applied, unlike Unity's Script Execution Order settings.
            return behaviours.OfType<MonoBehaviour>().Where(b => b.enabledFlag && b.awoken && b.go.activeInHierarchy).ToList();
        }

        // ---------- components and activation ----------

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && !req.IsAbstract && !req.IsAssignableFrom(type) && g.GetComponent(req) == null) AddComponent(g, req);
            if (type == typeof(Transform)) return g.transform;
            if (type == typeof(RectTransform) && g.transform is RectTransform) return g.transform;
            var c = (Component)SerializedCopy.NewInstance(type);
            c.gameObject = g;
            if (c is RectTransform rt) { rt.TakePlaceOf(g.transform); return rt; }
            g.components.Add(c);
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                if (!g.isAsset && g.activeInHierarchy) Awaken(b);
            }
            return c;
        }

        static void Awaken(Behaviour b)
        {
            if (pendingAwake != null) { pendingAwake.Add(b); return; }
            if (b.destroyed || b.awoken || !b.go.activeInHierarchy) return;
            b.awoken = true;
            CallMessage(b, "Awake", null);
            if (!b.destroyed && b.enabledFlag && b.go.activeInHierarchy) OnEnabled(b);
        }

        // As in Unity, OnEnable comes once until OnDisable, even when an earlier OnEnable already enabled the component.
        internal static void OnEnabled(Behaviour b)
        {
            if (b.onEnableCalled) return;
            b.onEnableCalled = true;
            CallMessage(b, "OnEnable", null);
            (b as IEngineHooks)?.OnEngineEnable();
        }

        internal static void OnDisabled(Behaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            CallMessage(b, "OnDisable", null);
            (b as IEngineHooks)?.OnEngineDisable();
        }

        /// <summary>Awake and OnEnable of the objects created inside the action wait until it ends, as for a scene's objects.</summary>
        internal static void BuildDeferred(Action build)
        {
            var outer = pendingAwake;
            pendingAwake = new List<Behaviour>();
            List<Behaviour> list;
            try { build(); }
            finally { list = pendingAwake; pendingAwake = outer; }
            foreach (var b in list) Awaken(b);
        }

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject root)
        {
            var d = new Dictionary<GameObject, bool>();
            foreach (var g in root.SelfAndDescendants(true)) d[g] = g.activeInHierarchy;
            return d;
        }

        internal static void ApplyActivation(Dictionary<GameObject, bool> before)
        {
            foreach (var kv in before)
            {
                GameObject g = kv.Key;
                if (g.isAsset || g.destroyed) continue;
                bool now = g.activeInHierarchy;
                if (now == kv.Value) continue;
                foreach (var c in g.components.ToList())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    if (now)
                    {
                        if (!b.awoken) Awaken(b);
                        else if (b.enabledFlag) OnEnabled(b);
                    }
                    else
                    {
                        if (b.awoken && b.enabledFlag) OnDisabled(b);
                        if (b is MonoBehaviour mb) StopCoroutine(mb, x => true);
                    }
                }
            }
        }

        // ---------- messages ----------

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            Dictionary<string, MethodInfo> map;
            lock (messageCache)
            {
                if (!messageCache.TryGetValue(t, out map)) messageCache[t] = map = new Dictionary<string, MethodInfo>();
                if (map.TryGetValue(name, out var cached)) return cached;
            }
            MethodInfo found = null;
            for (Type c = t; c != null && found == null; c = c.BaseType)
                found = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            lock (messageCache) map[name] = found;
            return found;
        }

        /// <summary>Calls a message by name if the object has it; an exception is logged, as Unity does.</summary>
        internal static bool CallMessage(Object target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb && mb.go != null && mb.go.activeInHierarchy)
                    StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException, target); }
            catch (ArgumentException ex) { Debug.LogException(ex, target); }
            return true;
        }

        /// <summary>Sends a message with no argument to every active behaviour (OnApplicationQuit, OnApplicationFocus...).</summary>
        internal static void Broadcast(string name, object arg)
        {
            foreach (var b in ActiveBehaviours()) CallMessage(b, name, arg);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                var todo = ActiveBehaviours().Where(b => !b.started).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo)
                {
                    if (b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    CallMessage(b, "Start", null);
                }
            }
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, Root = routine, MethodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines.ToList())
                if (c.owner == (object)owner && !c.done && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            c.waitingOn = null;
            while (!c.done)
            {
                if (c.owner.destroyed || c.owner.go == null || !c.owner.go.activeInHierarchy) { Finish(c); return; }
                IEnumerator e = c.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex, c.owner); Finish(c); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.waitingOn = y;
                // As in Unity, the coroutines of a phase resume in the order they yielded.
                coroutines.Remove(c);
                coroutines.Add(c);
                c.resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
                if (y is WaitForEndOfFrame) c.resumeFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                return;
            }
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static bool Ready(Coroutine c)
        {
            object w = c.waitingOn;
            if (w is WaitForSeconds) return Time.time >= c.resumeTime;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is WaitForFixedUpdate) return true;
            return Time.frameCount >= c.resumeFrame;
        }

        static void ResumeCoroutines(Func<Coroutine, bool> phase)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !phase(c)) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
                if (Ready(c)) Advance(c);
            }
        }

        // ---------- Invoke ----------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
            => invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => invokes.Any(i => i.owner == (object)owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.time) continue;
                if (i.rate > 0f) i.time += i.rate; else invokes.Remove(i);
                if (i.owner.go.activeInHierarchy) CallMessage(i.owner, i.method, null);
            }
        }

        // ---------- destroy ----------

        internal static void ScheduleDestroy(Object obj, float delay) => pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

        static void ProcessDestroys()
        {
            var due = pendingDestroy.Where(kv => kv.Value <= Time.time).ToList();
            pendingDestroy.RemoveAll(kv => kv.Value <= Time.time);
            foreach (var kv in due) if (!kv.Key.destroyed) kv.Key.DestroyNow();
        }

        internal static void DestroyGameObject(GameObject g)
        {
            // As in Unity, the object and its children are disabled (every OnDisable) before any OnDestroy.
            foreach (var b in g.SelfAndDescendants(false).SelectMany(d => d.components).OfType<Behaviour>().ToList())
                if (!b.destroyed && b.awoken && b.enabledFlag) OnDisabled(b);
            foreach (var child in g.transform.children.ToList()) DestroyGameObject(child.gameObject);
            foreach (var c in g.components.ToList())
            {
                if (c is Behaviour b && !b.destroyed)
                {
                    if (b.awoken) CallMessage(b, "OnDestroy", null);
                    if (b is MonoBehaviour mb) { StopCoroutine(mb, x => true); CancelInvoke(mb, null); }
                }
                c.destroyed = true;
            }
            g.transform.DetachFromParent();
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.awoken && b.enabledFlag && b.go.activeInHierarchy) OnDisabled(b);
                if (b.awoken) CallMessage(b, "OnDestroy", null);
                if (b is MonoBehaviour mb) { StopCoroutine(mb, x => true); CancelInvoke(mb, null); }
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        /// <summary>Ends every object that is not kept by DontDestroyOnLoad (a Single scene load).</summary>
        internal static void DestroySceneObjects(Func<GameObject, bool> which)
        {
            foreach (var g in objects.ToList())
                if (!g.destroyed && g.transform.parent == null && which(g)) DestroyGameObject(g);
        }

        // ---------- Instantiate ----------

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)SerializedCopy.NewInstance(so.GetType());
                SerializedCopy.CopyFields(so, copy, null);
                copy.name = so.name + "(Clone)";
                CallMessage(copy, "Awake", null);
                CallMessage(copy, "OnEnable", null);
                return copy;
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (original is Material mat) return new Material(mat) { name = mat.name + "(Clone)" };
            if (src == null)
            {
                var o = (Object)SerializedCopy.NewInstance(original.GetType());
                SerializedCopy.CopyFields(original, o, null);
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            BuildDeferred(() =>
            {
                clone = CloneTree(src, map);
                clone.name = src.name + "(Clone)";
                Func<Object, Object> remap = o => o != null && map.TryGetValue(o, out var r) ? r : o;
                foreach (var kv in map)
                    if (kv.Key is Component c && !(c is Transform))
                        SerializedCopy.CopyFields(c, kv.Value, remap);
                if (parent != null) clone.transform.SetParent(parent, false);
                if (position.HasValue) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
                else if (parent != null && worldSpace) { clone.transform.position = src.transform.position; clone.transform.rotation = src.transform.rotation; }
            });
            return original is GameObject ? (Object)clone : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false);
            if (src.transform is RectTransform srt) ((RectTransform)AddComponent(g, typeof(RectTransform))).CopyLayout(srt);
            map[src] = g;
            map[src.transform] = g.transform;
            g.activeSelfFlag = src.activeSelfFlag;
            g.tag = src.tag;
            g.layer = src.layer;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)SerializedCopy.NewInstance(c.GetType());
                nc.gameObject = g;
                g.components.Add(nc);
                if (nc is Behaviour nb)
                {
                    nb.enabledFlag = ((Behaviour)c).enabledFlag;
                    behaviours.Add(nb);
                }
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                var cg = CloneTree(child.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            // Awake once the whole tree and its fields are in place.
            foreach (var c in g.components) if (c is Behaviour b) Awaken(b);
            return g;
        }
    }

    /// <summary>Lets the stand-in's own components follow their enabling (Animator and the like).</summary>
    internal interface IEngineHooks
    {
        void OnEngineEnable();
        void OnEngineDisable();
    }
}
