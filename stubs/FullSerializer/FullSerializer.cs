// Stand-in for FullSerializer: objects to JSON and back through their serialized fields, with "$type" for the
// runtime type when it differs from the stored type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace FullSerializer
{
    /// <summary>A JSON value: null, bool, double, long, string, list or dictionary (as MiniJSON reads them).</summary>
    public sealed class fsData
    {
        internal readonly object Value;
        internal fsData(object value) { Value = value; }
    }

    public struct fsResult
    {
        string error;
        public static readonly fsResult Success = new fsResult();
        public static fsResult Fail(string message) => new fsResult { error = message };
        /// <summary>
        /// A result here carries at most one error and never warnings, so this throws only on
        /// failure; the library's version also throws when warnings were collected.
        /// </summary>
        public fsResult AssertSuccessWithoutWarnings()
        {
            if (error != null) throw new Exception(error);
            return this;
        }
    }

    public static class fsJsonParser
    {
        public static fsData Parse(string input) => new fsData(MiniJSON.Json.Deserialize(input));
    }

    public static class fsJsonPrinter
    {
        public static string CompressedJson(fsData data) => MiniJSON.Json.Serialize(data.Value);
    }

    public class fsSerializer
    {
        public fsResult TrySerialize(object instance, out fsData data)
        {
            data = null;
            try { data = new fsData(Write(instance, typeof(object))); return fsResult.Success; }
            catch (Exception e) { return fsResult.Fail(e.Message); }
        }

        public fsResult TryDeserialize(fsData data, ref object result)
        {
            try { result = Read(data.Value, typeof(object)); return fsResult.Success; }
            catch (Exception e) { return fsResult.Fail(e.Message); }
        }

        /// <summary>
        /// Only fields are gathered here; the library also serializes auto-properties by default.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(UnityEngine.SerializeField), true)))
                        yield return f;
        }

        /// <summary>
        /// Every reference is written out in full, with no $id and $ref entries such as the library
        /// writes for shared or cyclic references.
        /// </summary>
        static object Write(object v, Type storage)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (v is string || v is bool) return v;
            if (t.IsEnum) return v.ToString();
            if (v is float || v is double || v is decimal) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (t.IsPrimitive) return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            if (v is IDictionary d)
            {
                var o = new Dictionary<string, object>();
                var vt = t.IsGenericType ? t.GetGenericArguments()[1] : typeof(object);
                foreach (DictionaryEntry e in d) o[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = Write(e.Value, vt);
                return o;
            }
            if (v is IList l)
            {
                var et = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
                return l.Cast<object>().Select(e => Write(e, et)).ToList();
            }
            var obj = new Dictionary<string, object>();
            if (t != storage) obj["$type"] = t.FullName;
            foreach (var f in Fields(t)) obj[f.Name] = Write(f.GetValue(v), f.FieldType);
            return obj;
        }

        static object Read(object v, Type t)
        {
            if (v is Dictionary<string, object> typed && typed.TryGetValue("$type", out var tn))
                t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType((string)tn)).FirstOrDefault(x => x != null) ?? throw new Exception("Unknown type " + tn);
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(object) && !(v is Dictionary<string, object>)) return v;
            if (t.IsEnum) return Enum.Parse(t, (string)v);
            if (t == typeof(string) || t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            if (typeof(IDictionary).IsAssignableFrom(t))
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                var a = t.GetGenericArguments();
                foreach (var e in (Dictionary<string, object>)v) d[Convert.ChangeType(e.Key, a[0], CultureInfo.InvariantCulture)] = Read(e.Value, a[1]);
                return d;
            }
            if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                var items = (List<object>)v;
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var e in items) list.Add(Read(e, et));
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            var o = (Dictionary<string, object>)v;
            var inst = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            foreach (var f in Fields(t))
                if (o.TryGetValue(f.Name, out var fv)) f.SetValue(inst, Read(fv, f.FieldType));
            return inst;
        }
    }
}
