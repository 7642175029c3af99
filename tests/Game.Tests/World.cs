using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh stand-in world for each test, with its own save folder and a log the test can read.</summary>
    public abstract class World : IDisposable
    {
        protected readonly List<string> Log = new List<string>();
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected World()
        {
            Engine.Reset(DataPath);
            ResetGameStatics();
            Debug.Sink = (type, text) => Log.Add(type + ": " + text);
        }

        // A fresh world is also a fresh start of the game's own static state (singletons, static events, flags):
        // the values the statics had before the first test ran are put back before each test.
        static List<KeyValuePair<FieldInfo, object>> initial;

        static void ResetGameStatics()
        {
            if (initial == null)
            {
                initial = new List<KeyValuePair<FieldInfo, object>>();
                var asm = typeof(GlobalGameManager).Assembly;
                var types = new HashSet<Type>();
                foreach (var t in asm.GetTypes().Where(t => !t.IsGenericTypeDefinition))
                {
                    types.Add(t);
                    for (Type b = t.BaseType; b != null; b = b.BaseType)
                        if (b.IsConstructedGenericType && b.Assembly == asm) types.Add(b);
                }
                foreach (var t in types)
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
            foreach (var kv in initial)
            {
                if (!kv.Key.IsInitOnly) kv.Key.SetValue(null, Copy(kv.Value));
                else if (kv.Key.GetValue(null) is IList list && !(list is Array)) { list.Clear(); foreach (var e in (IList)kv.Value) list.Add(e); }
                else if (kv.Key.GetValue(null) is IDictionary dict) { dict.Clear(); foreach (DictionaryEntry e in (IDictionary)kv.Value) dict[e.Key] = e.Value; }
            }
        }

        static object Copy(object v)
        {
            if (v is Array a) return a.Clone();
            if (v is ICollection && v.GetType().IsGenericType)
                try { return Activator.CreateInstance(v.GetType(), v); } catch (MissingMethodException) { }
            return v;
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
