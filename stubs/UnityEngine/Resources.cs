// Stand-in for UnityEngine: Resources (reads src/Resources copied beside the build), TextAsset, and the
// JSON form of a ScriptableObject asset (its serialized fields). A missing art asset is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };

        /// <summary>The folder that holds the Resources files (beside the build).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out var hit) && hit != null) return hit;
            // When no file is found, this stub hands back a blank placeholder for most types,
            // unlike Unity, where Resources.Load returns null for a missing asset.
            Object o = LoadFile(path, type) ?? Placeholder(path, type);
            if (o != null) cache[key] = o;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path ?? "");
            if (!Directory.Exists(dir)) return new Object[0];
            var list = new List<Object>();
            foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string rel = Path.ChangeExtension(f.Substring(Root.Length + 1), null).Replace('\\', '/');
                var o = LoadFile(rel, type);
                if (o != null && type.IsInstanceOfType(o)) list.Add(o);
            }
            return list.ToArray();
        }

        /// <summary>
        /// This does nothing here, whereas Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }

        /// <summary>Every live object of the type, active or not (an array of that type).</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (var g in Engine.LiveObjects())
            {
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            // Only live scene objects and their components are gathered here, unlike Unity, whose
            // FindObjectsOfTypeAll also returns loaded assets, prefabs and hidden objects.
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }

        static string FindFile(string path)
        {
            string baseName = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(baseName);
            if (!Directory.Exists(dir)) return null;
            string file = Path.GetFileName(baseName);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == file).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        static Object LoadFile(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Only text files load here; any other file kind yields null and so falls to the
            // placeholder, unlike Unity, which loads any imported asset type.
            if (!textExtensions.Contains(ext)) return null;
            byte[] bytes = File.ReadAllBytes(file);
            Object result;
            if (ext == ".json" && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                result = JsonAsset.ToScriptableObject(Encoding.UTF8.GetString(bytes), type);
            else if (ext == ".json" && type == typeof(Object) && JsonAsset.DeclaredType(Encoding.UTF8.GetString(bytes)) is Type declared)
                result = JsonAsset.ToScriptableObject(Encoding.UTF8.GetString(bytes), declared);
            else
                result = new TextAsset(bytes);
            result.name = Path.GetFileName(path);
            return type.IsInstanceOfType(result) ? result : null;
        }

        // A blank asset of the asked type, for the art that is not shipped.
        static Object Placeholder(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset) || type.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            string n = Path.GetFileName(path);
            if (type == typeof(GameObject)) return new GameObject(n, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var g = new GameObject(n, true);
                return g.AddComponent(type);
            }
            var o = (Object)SerializedCopy.NewInstance(type);
            o.name = n;
            return o;
        }
    }

    // Reads the JSON form of an asset into an object's serialized fields. An Object-typed field holds the
    // Resources path of the asset it refers to. A top-level "$type" names the asset's class when no type is asked.
    public static class JsonAsset
    {
        public static Type DeclaredType(string json)
        {
            var d = Parse(json) as Dictionary<string, object>;
            if (d == null || !d.TryGetValue("$type", out var t) || !(t is string s)) return null;
            return FindType(s);
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try { t = asm.GetType(name); } catch { continue; }
                if (t != null) return t;
            }
            return null;
        }

        // The same JSON reading as the MiniJSON stand-in.
        static object Parse(string json) => MiniJSON.Json.Deserialize(json.TrimStart('\uFEFF'));

        public static ScriptableObject ToScriptableObject(string json, Type type)
        {
            var so = (ScriptableObject)SerializedCopy.NewInstance(type);
            Fill(so, Parse(json) as Dictionary<string, object>);
            SerializedCopy.FillDefaults(so);
            Engine.CallMessage(so, "Awake", null);
            Engine.CallMessage(so, "OnEnable", null);
            return so;
        }


        public static void Fill(object target, Dictionary<string, object> data)
        {
            if (data == null) return;
            foreach (var f in SerializedCopy.Fields(target.GetType()))
                if (data.TryGetValue(f.Name, out var v)) f.SetValue(target, Convert(v, f.FieldType));
        }

        static object Convert(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(object)) return v;
            if (typeof(Object).IsAssignableFrom(t)) return v is string p ? Resources.Load(p, t) : null;
            if (t.IsEnum)
                return v is string s ? Enum.Parse(t, s.Replace("|", ","), true) : Enum.ToObject(t, System.Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if (t == typeof(string)) return System.Convert.ToString(v, CultureInfo.InvariantCulture);
            if (t.IsPrimitive) return System.Convert.ChangeType(v is bool b && t != typeof(bool) ? (b ? 1 : 0) : v, t, CultureInfo.InvariantCulture);
            if (t.IsArray)
            {
                var items = (List<object>)v;
                var a = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], t.GetElementType()), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (List<object>)v) l.Add(Convert(e, t.GetGenericArguments()[0]));
                return l;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && v is Dictionary<string, object> dv)
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                var args = t.GetGenericArguments();
                foreach (var kv in dv) d[Convert(kv.Key, args[0])] = Convert(kv.Value, args[1]);
                return d;
            }
            if (v is Dictionary<string, object> obj)
            {
                object inst = SerializedCopy.NewInstance(t);
                Fill(inst, obj);
                return inst;
            }
            return null;
        }
    }
}
