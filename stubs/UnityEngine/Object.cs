// Stand-in for UnityEngine: Object (identity, Destroy at the end of the frame, Instantiate, Find), HideFlags.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public class Object
    {
        static int nextInstanceId;
        readonly int instanceId = ++nextInstanceId;
        internal bool destroyed;
        string objName;

        public virtual string name { get { return objName ?? ""; } set { objName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => instanceId;
        public override int GetHashCode() => instanceId;
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && destroyed);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // Called by Destroy when the object really goes away.
        internal virtual void DestroyNow() { destroyed = true; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored, so any object is destroyed at once; Unity refuses to
        /// destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // A child's whole root is kept here; Unity only logs a warning and keeps nothing when
            // the target is not a root GameObject or a component on one.
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Engine.FindAll(type)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        // As in Unity, the array is of the asked type, so `as T[]` on it works.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.FindAll(type).ToArray();
            var typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();

        public static Object Instantiate(Object original) => Engine.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
    }

    // Copies what Unity serializes (public and [SerializeField] fields), the way Instantiate does.
    internal static class SerializedCopy
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type t)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(t, out var fs)) return fs;
                var list = new List<FieldInfo>();
                for (Type c = t; c != null && c != typeof(object) && c != typeof(Object); c = c.BaseType)
                {
                    // Unity's own components keep all their settings (here: every field of the stand-in's class).
                    bool builtIn = c.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(c)
                        && c != typeof(Component) && c != typeof(Behaviour) && c != typeof(MonoBehaviour);
                    foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Backing fields of auto-properties are always skipped here, even with
                        // [field: SerializeField], which Unity does serialize.
                        if (f.IsInitOnly || f.IsNotSerialized || (!builtIn && f.Name.Contains("<"))) continue;
                        if (!builtIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        list.Add(f);
                    }
                }
                fs = list.ToArray();
                fieldCache[t] = fs;
                return fs;
            }
        }

        internal static void CopyFields(object from, object to, Func<Object, Object> remap)
        {
            foreach (var f in Fields(from.GetType()))
            {
                if (!Serializable(f.FieldType)) continue;
                f.SetValue(to, Copy(f.GetValue(from), f.FieldType, remap, 0));
            }
        }

        /// <summary>As Unity's serializer leaves a loaded asset: no serialized string, array, list or plain serializable class is null.</summary>
        internal static void FillDefaults(object o, int depth = 0)
        {
            if (o == null || depth > 7 || o.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in Fields(o.GetType()))
            {
                Type t = f.FieldType;
                if (!Serializable(t) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else v = NewInstance(t);
                    f.SetValue(o, v);
                }
                if (v is IList items) { foreach (var e in items) if (e != null && !(e is Object) && !e.GetType().IsValueType) FillDefaults(e, depth + 1); }
                else if (!(v is string)) FillDefaults(v, depth + 1);
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            // Any struct counts as serializable here, even without [Serializable]; Unity only
            // serializes its own built-in structs and structs marked [Serializable].
            return t.IsValueType || t.IsSerializable;
        }

        internal static object Copy(object v, Type t, Func<Object, Object> remap, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return remap != null ? remap(o) : o;
            Type vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string) return v;
            // Nesting deeper than 7 copies as null here; Unity's serializer stops at a depth limit
            // of 10 instead.
            if (depth > 7) return null;
            if (vt.IsArray)
            {
                var src = (Array)v;
                var dst = Array.CreateInstance(vt.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(Copy(src.GetValue(i), vt.GetElementType(), remap, depth + 1), i);
                return dst;
            }
            if (v is IList list && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var dst = (IList)Activator.CreateInstance(vt);
                Type et = vt.GetGenericArguments()[0];
                foreach (var e in list) dst.Add(Copy(e, et, remap, depth + 1));
                return dst;
            }
            if (!Serializable(vt)) return v;
            object copy = vt.IsValueType ? v : NewInstance(vt);
            if (vt.IsValueType)
            {
                object boxed = v;
                foreach (var f in Fields(vt)) if (Serializable(f.FieldType)) f.SetValue(boxed, Copy(f.GetValue(v), f.FieldType, remap, depth + 1));
                return boxed;
            }
            foreach (var f in Fields(vt)) if (Serializable(f.FieldType)) f.SetValue(copy, Copy(f.GetValue(v), f.FieldType, remap, depth + 1));
            return copy;
        }

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t); }
        }
    }
}
