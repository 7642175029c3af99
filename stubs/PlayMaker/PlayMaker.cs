// Stand-in for PlayMaker (HutongGames.PlayMaker): a PlayMakerFSM runs the actions of its active state
// (OnEnter, then OnUpdate each frame until they Finish) and takes the transition of an event sent by Fsm.Event, or of the
// system event TRIGGER ENTER when a collider enters its object's trigger.
// The states stand in for the FSM asset: Fsm.AddState and FsmState.On are the host's part.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory { Animation, Camera, Convert, Editor, StateMachine }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public readonly string Category;
        public ActionCategoryAttribute(string category) { Category = category; }
        public ActionCategoryAttribute(ActionCategory category) { Category = category.ToString(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class RequiredFieldAttribute : Attribute { }

    public sealed class TooltipAttribute : Attribute
    {
        public readonly string Text;
        public TooltipAttribute(string text) { Text = text; }
    }

    /// <summary>An event is known by its name: a transition on "X" is taken by any FsmEvent named "X".</summary>
    public class FsmEvent
    {
        public static readonly FsmEvent Finished = new FsmEvent("FINISHED");
        public string Name { get; }
        public FsmEvent(string name) { Name = name; }
    }

    [Serializable]
    public class FsmAnimationCurve
    {
        public AnimationCurve curve = new AnimationCurve();
    }

    public abstract class FsmStateAction
    {
        internal bool entered;
        public Fsm Fsm { get; internal set; }
        public GameObject Owner => Fsm?.GameObject;
        public bool Finished { get; private set; }

        public virtual void Awake() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnFixedUpdate() { }
        public virtual void OnExit() { }
        public virtual void DoTriggerEnter(Collider other) { }
        public virtual void DoTriggerExit(Collider other) { }

        /// <summary>No more OnUpdate in this state; once every action of the state is finished the FSM sends FINISHED.</summary>
        public void Finish() => Finished = true;

        internal void Enter() { Finished = false; entered = true; OnEnter(); }
        internal void Exit() { if (entered) { entered = false; OnExit(); } }
    }

    public class FsmState
    {
        public readonly string Name;
        public readonly FsmStateAction[] Actions;
        internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

        public FsmState(string name, FsmStateAction[] actions) { Name = name; Actions = actions; }

        /// <summary>Host's part: the event of this name leads to the state named target.</summary>
        public FsmState On(string eventName, string target) { transitions[eventName] = target; return this; }
    }

    public class Fsm
    {
        readonly List<FsmState> states = new List<FsmState>();
        string pending;
        bool running;

        public Fsm(PlayMakerFSM owner) { Owner = owner; }

        public PlayMakerFSM Owner { get; }
        public GameObject GameObject => Owner != null ? Owner.gameObject : null;
        FsmState ActiveState { get; set; }
        public string ActiveStateName => ActiveState?.Name;
        public bool HandleFixedUpdate { get; set; }
        public bool HandleTriggerEnter { get; set; }
        public bool HandleTriggerExit { get; set; }

        /// <summary>Host's part: adds a state (the first one is the start state); its actions wake at once.</summary>
        public FsmState AddState(string name, params FsmStateAction[] actions)
        {
            var s = new FsmState(name, actions);
            states.Add(s);
            foreach (var a in actions) { a.Fsm = this; a.Awake(); }
            return s;
        }

        public void Event(FsmEvent fsmEvent) { if (fsmEvent != null) Event(fsmEvent.Name); }

        /// <summary>Takes the active state's transition for the event; an event without one, or sent to a frozen FSM, is dropped.</summary>
        public void Event(string eventName)
        {
            if (ActiveState == null || Owner == null || !Owner.isActiveAndEnabled) return;
            if (!ActiveState.transitions.TryGetValue(eventName, out var target)) return;
            pending = target;
            Run(null);
        }

        internal void Start()
        {
            if (ActiveState == null && states.Count > 0) { pending = states[0].Name; Run(null); }
        }

        internal void Update() => Run(a => a.OnUpdate());

        internal void FixedUpdate() => Run(a => a.OnFixedUpdate());

        internal void TriggerEnter(Collider other) => Run(a => a.DoTriggerEnter(other));

        internal void TriggerExit(Collider other) => Run(a => a.DoTriggerExit(other));

        // Calls the active actions, then switches states while an event asks to; an event sent from inside a call
        // stops the remaining actions of the state being left.
        void Run(Action<FsmStateAction> call)
        {
            if (running) return;
            running = true;
            try
            {
                if (call != null && ActiveState != null)
                {
                    foreach (var a in ActiveState.Actions)
                    {
                        if (a.entered && !a.Finished) call(a);
                        if (pending != null) break;
                    }
                    CheckFinished();
                }
                while (pending != null)
                {
                    var next = states.Find(s => s.Name == pending);
                    pending = null;
                    if (next == null) break;
                    if (ActiveState != null) foreach (var a in ActiveState.Actions) a.Exit();
                    pending = null;
                    ActiveState = next;
                    foreach (var a in next.Actions)
                    {
                        a.Enter();
                        if (pending != null) break;
                    }
                    CheckFinished();
                }
            }
            finally { running = false; }
        }

        void CheckFinished()
        {
            if (pending != null || ActiveState == null) return;
            foreach (var a in ActiveState.Actions) if (!a.Finished) return;
            ActiveState.transitions.TryGetValue(FsmEvent.Finished.Name, out pending);
        }
    }
}

// PlayMakerFSM and PlayMakerGUI live in the global namespace.
public class PlayMakerFSM : MonoBehaviour
{
    static readonly List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();
    static PlayMakerFSM() { Engine.ResetHooks += () => fsmList.Clear(); }

    public static List<PlayMakerFSM> FsmList => fsmList;

    public Fsm Fsm { get; }

    public PlayMakerFSM() { Fsm = new Fsm(this); }

    void Awake() { fsmList.Add(this); }
    void Start() { Fsm.Start(); }
    void Update() { Fsm.Update(); }
    void FixedUpdate() { if (Fsm.HandleFixedUpdate) Fsm.FixedUpdate(); }
    void OnTriggerEnter(Collider other)
    {
        if (Fsm.HandleTriggerEnter) Fsm.TriggerEnter(other);
        Fsm.Event("TRIGGER ENTER");
    }
    void OnTriggerExit(Collider other) { if (Fsm.HandleTriggerExit) Fsm.TriggerExit(other); }
    void OnDestroy() { fsmList.Remove(this); }
}

public class PlayMakerGUI : MonoBehaviour
{
    public static bool HideCursor { get; set; }
}
