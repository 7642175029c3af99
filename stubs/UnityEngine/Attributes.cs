// Stand-in for UnityEngine: the inspector and script attributes, and UnityEngine.Events (listeners and persistent calls really called).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
    public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class SharedBetweenAnimatorsAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name and order are ignored here. In Unity they place the script in the Add
        /// Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { }
    }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public void RemoveAllListeners() => Clear();
        internal abstract void Clear();
    }

    // A call the asset held in its On Click list: the target and the method's name, serialized, so that a copy calls its own copy.
    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => (listeners ?? (listeners = new List<UnityAction>())).Add(call);
        public void RemoveListener(UnityAction call) => listeners?.Remove(call);
        internal override void Clear() => listeners?.Clear();

        /// <summary>The host's part: sets a call of the event as the asset held it (a public method of a scene object, no argument).</summary>
        public void AddPersistentListener(UnityAction call) =>
            m_PersistentCalls.Add(new PersistentCall { m_Target = (Object)call.Target, m_MethodName = call.Method.Name });

        /// <summary>As Unity: the persistent calls (of live targets), then the listeners added at runtime.</summary>
        public void Invoke()
        {
            foreach (var c in m_PersistentCalls.ToArray())
                if (c.m_Target) ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c.m_Target, c.m_MethodName))();
            if (listeners != null) foreach (var l in listeners.ToArray()) l();
        }
    }

    /// <summary>
    /// The one-argument event keeps only listeners added at runtime and has no persistent calls.
    /// Unity's generic event can also hold calls set in the inspector.
    /// </summary>
    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => (listeners ?? (listeners = new List<UnityAction<T0>>())).Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners?.Remove(call);
        internal override void Clear() => listeners?.Clear();
        public void Invoke(T0 arg0) { if (listeners != null) foreach (var l in listeners.ToArray()) l(arg0); }
    }
}
