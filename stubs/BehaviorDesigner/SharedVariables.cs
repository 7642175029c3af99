// Stand-in for BehaviorDesigner (behaviour trees): shared variables, values that tasks of one tree read and write by name.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>A value a task holds; with a Name it is the tree's variable of that name, shared by every task that names it.</summary>
    public abstract class SharedVariable
    {
        public string Name;
        public bool IsShared => !string.IsNullOrEmpty(Name);
        public abstract object GetValue();
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        public T Value;
        public override object GetValue() => Value;
        public override string ToString() => Value == null ? "(null)" : Value.ToString();
    }

    public class SharedFloat : SharedVariable<float> { public static implicit operator SharedFloat(float v) => new SharedFloat { Value = v }; }
    public class SharedInt : SharedVariable<int> { public static implicit operator SharedInt(int v) => new SharedInt { Value = v }; }
    public class SharedBool : SharedVariable<bool> { }
    public class SharedString : SharedVariable<string> { }
    public class SharedVector3 : SharedVariable<Vector3> { }
    public class SharedGameObject : SharedVariable<GameObject> { }
    public class SharedObject : SharedVariable<Object> { }
}
