/*
 * Serializable description of a call to a method on a singleton, resolved by reflection on the
 * first Invoke. Init finds the singleton type by simple name and reads its static Instance getter.
 * It then boxes one argument per parameter and looks up the method by name and those argument
 * types. Later Invoke calls reuse the cached method and arguments, and when the singleton or
 * method cannot be resolved, Invoke does nothing.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class SingletonInvoker
{
    [Serializable]
    public class InvokerParameter
    {
        /// <summary>
        /// Simple type name such as "Int32" or "Vector3". It chooses which value field is passed
        /// and which parameter type is used for the overload lookup.
        /// </summary>
        public string member;
        public int Int32Value;
        public float SingleValue;
        public bool BooleanValue;
        public string StringValue;
        public Vector3 Vector3Value;
        public UnityEngine.Object componentValue;
        public UnityEvent UnityEventValue;
    }

    public string singleton;
    public string methodName;
    public InvokerParameter[] parameters;
    private MethodInfo info;
    private object[] objParameters;
    private bool _init = false;
    private ISingleton _singleton = null;

    public SingletonInvoker()
    {
    }

    public void Init()
    {
        Type t = GetTypeByName(singleton);
        // FlattenHierarchy also finds an Instance property declared on a base type. A result that
        // is not an ISingleton leaves _singleton null.
        _singleton = t.GetMethod("get_Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy).Invoke(null, null) as ISingleton; 
        if (_singleton != null && !String.IsNullOrEmpty(methodName))
        {
            objParameters = new object[parameters.Length];
            Type[] types = new Type[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // Any member name not listed passes componentValue. Example: "Single" boxes
                // SingleValue and looks up System.Single as the parameter type.
                switch (parameters[i].member)
                {
                    case "Int32":
                        objParameters[i] = parameters[i].Int32Value;
                        break;
                    case "Single":
                        objParameters[i] = parameters[i].SingleValue;
                        break;
                    case "Boolean":
                        objParameters[i] = parameters[i].BooleanValue;
                        break;
                    case "String":
                        objParameters[i] = parameters[i].StringValue;
                        break;
                    case "Vector3":
                        objParameters[i] = parameters[i].Vector3Value;
                        break;
                    case "UnityEvent":
                        objParameters[i] = parameters[i].UnityEventValue;
                        break;
                    default:
                        objParameters[i] = parameters[i].componentValue;
                        break;
                }
                types[i] = GetTypeByName(parameters[i].member);
            }
            // Needs an exact match of name and parameter types; otherwise info stays null.
            info = t.GetMethod(methodName, types);
        }
        // Set even when resolution failed, so Init is not retried.
        _init = true;
    }

    public void Invoke()
    {
        if (!_init)
        {
            Init();
        }

        if (_singleton != null && info != null)
        {
            info.Invoke(_singleton, objParameters);
        }
    }

    public static Type GetTypeByName(string name)
    {
        // Returns the first type, in any loaded assembly, with this simple name, or null if there
        // is none. Every assembly is scanned on each call.
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (Type t in a.GetTypes())
            {
                if (t.Name == name)
                    return t;
            }
        }

        return null;
    }
}
