// Stand-in for BehaviorDesigner (behaviour trees): the task classes the game's tasks derive from, and their lifecycle.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    /// <summary>Which running tasks a composite's conditionals may interrupt when their result changes.</summary>
    [Flags]
    public enum AbortType { None = 0, Self = 1, LowerPriority = 2, Both = 3 }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TaskCategoryAttribute : Attribute
    {
        public readonly string Category;
        public TaskCategoryAttribute(string category) { Category = category; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute
    {
        public readonly string Tooltip;
        public TooltipAttribute(string tooltip) { Tooltip = tooltip; }
    }

    /// <summary>A node of a tree. The tree sets Owner, gameObject and transform before OnAwake.</summary>
    public abstract class Task
    {
        public BehaviorTree Owner { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform { get; internal set; }

        // Run state kept by the tree.
        internal bool running;
        internal TaskStatus lastStatus;

        /// <summary>How the task last ended (Inactive before it ever ends).</summary>
        public TaskStatus status => lastStatus;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnEnd() { }
        public virtual void OnBehaviorComplete() { }
        public virtual float GetPriority() => 0f;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public abstract class Action : Task { }

    public abstract class Conditional : Task { }

    /// <summary>A task with children: the tree asks it which child runs next and tells it how each one ended.</summary>
    public abstract class ParentTask : Task
    {
        public List<Task> children = new List<Task>();

        internal int runningChild = -1;
        internal TaskStatus lastChildStatus;

        public virtual bool CanExecute() => true;
        public virtual int CurrentChildIndex() => 0;
        public virtual void OnChildExecuted(TaskStatus childStatus) { }
        /// <summary>The status the task ends with, given the last child's.</summary>
        public virtual TaskStatus OverrideStatus(TaskStatus status) => status;
        public virtual void OnConditionalAbort(int childIndex) { }
    }

    public abstract class Composite : ParentTask
    {
        public AbortType abortType;
    }

    /// <summary>Runs its single child once per start, and may change the result through Decorate.</summary>
    public abstract class Decorator : ParentTask
    {
        TaskStatus childStatus;

        public override bool CanExecute() => childStatus == TaskStatus.Inactive || childStatus == TaskStatus.Running;
        public override void OnChildExecuted(TaskStatus status) { childStatus = status; }
        public virtual TaskStatus Decorate(TaskStatus status) => status;
        public override void OnStart() { childStatus = TaskStatus.Inactive; }
        public override void OnEnd() { childStatus = TaskStatus.Inactive; }
    }

    /// <summary>The package's own composites that tree assets are made of: runs children in order until one fails.</summary>
    public class Sequence : Composite
    {
        int index;
        TaskStatus last;
        public override int CurrentChildIndex() => index;
        public override bool CanExecute() => index < children.Count && last != TaskStatus.Failure;
        public override void OnChildExecuted(TaskStatus s) { index++; last = s; }
        public override void OnConditionalAbort(int i) { index = i; last = TaskStatus.Inactive; }
        public override void OnStart() { index = 0; last = TaskStatus.Inactive; }
    }

    /// <summary>Runs children in order until one succeeds.</summary>
    public class Selector : Composite
    {
        int index;
        TaskStatus last;
        public override int CurrentChildIndex() => index;
        public override bool CanExecute() => index < children.Count && last != TaskStatus.Success;
        public override void OnChildExecuted(TaskStatus s) { index++; last = s; }
        public override void OnConditionalAbort(int i) { index = i; last = TaskStatus.Inactive; }
        public override void OnStart() { index = 0; last = TaskStatus.Inactive; }
    }
}
