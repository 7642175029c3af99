/*
 * Cutscene event that calls a named method on a chosen component through reflection. Awake turns
 * the serialized parameter list into boxed argument values and a matching array of types. It then
 * looks up the overload with exactly those parameter types. Trigger invokes that method only in
 * play mode and only if the lookup succeeded.
 */
using UnityEngine;

using CinemaDirector;
using System;
using System.Reflection;

[CutsceneItem("Duels", "Method Invoker", CinemaGlobalSettings.NotPlayable)]
public class CineDirInvoker : CinemaActorEvent
{

    public Component component;//The component you want to call your method on
    public string method;//Your method's name
    /// <summary>
    /// Each entry's member string names the parameter's type; it picks both the value field to pass
    /// and the type used for the overload lookup.
    /// </summary>
    public InvokerParameter[] parameters;
    private MethodInfo info;
    object[] objParameters;

    void Awake()
    {
        if(component != null && !string.IsNullOrEmpty(method))
        {
            // parameters must be non-null once a component and a method name are set.
            objParameters = new object[parameters.Length];
            Type[] types = new Type[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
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
                    // Any other type name passes componentValue, the UnityEngine.Object reference.
                    default:
                        objParameters[i] = parameters[i].componentValue;
                        break;
                }
                // If no loaded type has this simple name, the entry is null, and GetMethod then
                // throws.
                types[i] = GetTypeByName(parameters[i].member);

            }
            // info stays null when no public overload matches these types, and Trigger then does
            // nothing.
            info = component.GetType().GetMethod(method, types);
        }
    }

    public override void Trigger(GameObject Actor)
    {
        if(Application.isPlaying && info != null)
        {
            info.Invoke(component, objParameters);
        }
    }

    [Serializable]
    public class InvokerParameter
    {
        public string member;
        public Int32 Int32Value;
        public Single SingleValue;
        public Boolean BooleanValue;
        public String StringValue;
        public Vector3 Vector3Value;
        public UnityEngine.Object componentValue;
    }

    /// <summary>
    /// Scans every loaded assembly and returns the first type whose simple name matches, ignoring
    /// namespace. For a name shared by several types, the result depends on assembly and type
    /// order. Returns null when nothing matches.
    /// </summary>
    public static Type GetTypeByName(string name)
    {
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();

        foreach(Assembly assembly in assemblies)
        {
            foreach(Type tmp in assembly.GetTypes())
            {
                if(tmp.Name == name)
                {
                    return tmp;
                }
            }
        }
        return null;
    }

}
