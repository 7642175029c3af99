// Stand-in for BehaviorDesigner (behaviour trees): the tree component that runs its tasks, and the manager that ticks every enabled tree once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Runs its RootTask while enabled. The root task and RestartWhenComplete are the tree's data (the editor asset's part),
    /// set by whoever builds the pawn. Disabling ends the running tasks; enabling again starts over from OnAwake.
    /// </summary>
    public class BehaviorTree : MonoBehaviour
    {
        public Task RootTask;
        public bool RestartWhenComplete;

        const int MaxStartsPerTick = 10000;
        readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
        readonly List<Task> tasks = new List<Task>();
        bool awake, complete;
        int starts;

        void OnEnable() { BehaviorManager.instance.Add(this); }

        void OnDisable()
        {
            if (awake) Stop();
            if (BehaviorManager.current != null) BehaviorManager.current.Remove(this);
        }

        void Stop()
        {
            if (RootTask.running) EndBranch(RootTask);
            if (!complete) foreach (var t in tasks) t.OnBehaviorComplete();
            awake = complete = false;
        }

        /// <summary>Runs one step of the tree: aborts asked by changed conditionals, then the running branch.</summary>
        internal void Tick()
        {
            if (RootTask == null || complete) return;
            if (!awake) Init();
            starts = 0;
            if (RootTask is ParentTask p && p.running) CheckAborts(p);
            TaskStatus s = Run(RootTask);
            if (s != TaskStatus.Running && !RestartWhenComplete)
            {
                complete = true;
                foreach (var t in tasks) t.OnBehaviorComplete();
            }
        }

        void Init()
        {
            awake = true;
            tasks.Clear();
            Collect(RootTask);
            foreach (var t in tasks)
            {
                t.Owner = this;
                t.gameObject = gameObject;
                t.transform = transform;
                t.running = false;
                BindVariables(t);
            }
            foreach (var t in tasks) t.OnAwake();
        }

        void Collect(Task t)
        {
            tasks.Add(t);
            if (t is ParentTask p) foreach (var c in p.children) Collect(c);
        }

        /// <summary>Gives every shared-variable field a value holder; named ones become the tree's variable of that name.</summary>
        void BindVariables(Task t)
        {
            for (Type type = t.GetType(); type != typeof(Task); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(SharedVariable).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract) continue;
                    var v = (SharedVariable)f.GetValue(t);
                    if (v == null) f.SetValue(t, v = (SharedVariable)Activator.CreateInstance(f.FieldType));
                    if (!v.IsShared) continue;
                    if (variables.TryGetValue(v.Name, out var bound) && f.FieldType.IsInstanceOfType(bound)) f.SetValue(t, bound);
                    else variables[v.Name] = v;
                }
        }

        TaskStatus Run(Task t)
        {
            if (!t.running)
            {
                t.running = true;
                if (t is ParentTask p0)
                {
                    p0.runningChild = -1;
                    p0.lastChildStatus = TaskStatus.Inactive;
                    foreach (var c in p0.children) c.lastStatus = TaskStatus.Inactive;
                }
                t.OnStart();
            }
            TaskStatus s = t is ParentTask p ? RunChildren(p) : t.OnUpdate();
            if (s != TaskStatus.Running)
            {
                t.running = false;
                t.lastStatus = s;
                t.OnEnd();
            }
            return s;
        }

        TaskStatus RunChildren(ParentTask p)
        {
            while (true)
            {
                if (p.runningChild < 0)
                {
                    if (!p.CanExecute()) break;
                    if (++starts > MaxStartsPerTick) return TaskStatus.Running; // a loop that never waits: go on next frame
                    p.runningChild = p.CurrentChildIndex();
                }
                TaskStatus s = Run(p.children[p.runningChild]);
                if (s == TaskStatus.Running) return s;
                p.runningChild = -1;
                p.lastChildStatus = s;
                p.OnChildExecuted(s);
            }
            TaskStatus status = p.OverrideStatus(p.lastChildStatus);
            if (p is Decorator d) status = d.Decorate(status);
            return status == TaskStatus.Inactive ? TaskStatus.Failure : status;
        }

        /// <summary>Ends a running task after its running children, deepest first.</summary>
        void EndBranch(Task t)
        {
            if (t is ParentTask p && p.runningChild >= 0) EndBranch(p.children[p.runningChild]);
            if (t is ParentTask q) q.runningChild = -1;
            t.running = false;
            t.OnEnd();
        }

        /// <summary>
        /// Along the running branch, a conditional whose result changed since it ran interrupts what runs after it:
        /// a child of a Self composite interrupts its later siblings, one of a LowerPriority composite the siblings after that composite.
        /// </summary>
        bool CheckAborts(ParentTask p)
        {
            int k = p.runningChild;
            if (k < 0) return false;
            for (int j = 0; j < k; j++)
            {
                Task c = p.children[j];
                bool abort = c is Conditional && p is Composite self && (self.abortType & AbortType.Self) != 0 && Changed(c);
                if (!abort && c is Composite lower && (lower.abortType & AbortType.LowerPriority) != 0)
                    foreach (var cc in lower.children) if (cc is Conditional && Changed(cc)) { abort = true; break; }
                if (abort)
                {
                    EndBranch(p.children[k]);
                    p.runningChild = j;
                    p.OnConditionalAbort(j);
                    return true;
                }
            }
            return p.children[k] is ParentTask rp && CheckAborts(rp);
        }

        static bool Changed(Task c) => c.lastStatus != TaskStatus.Inactive && c.OnUpdate() != c.lastStatus;
    }

    /// <summary>The component that ticks every enabled tree once a frame, on its own object made when first needed.</summary>
    public class BehaviorManager : MonoBehaviour
    {
        internal static BehaviorManager current;
        readonly List<BehaviorTree> trees = new List<BehaviorTree>();

        public static BehaviorManager instance
        {
            get
            {
                if (current == null)
                {
                    var go = new GameObject("Behavior Manager");
                    DontDestroyOnLoad(go);
                    current = go.AddComponent<BehaviorManager>();
                }
                return current;
            }
        }

        internal void Add(BehaviorTree tree) { if (!trees.Contains(tree)) trees.Add(tree); }
        internal void Remove(BehaviorTree tree) => trees.Remove(tree);

        void Update() => Tick();

        /// <summary>Ticks every enabled tree once.</summary>
        public void Tick()
        {
            foreach (var tree in trees.ToArray())
                if (tree != null && tree.isActiveAndEnabled) tree.Tick();
        }

        public void Tick(BehaviorTree tree)
        {
            if (tree != null) tree.Tick();
        }
    }
}
