// Stand-in for Cinema Director (CinemaDirector): a Cutscene plays the items under its track groups and tracks at
// their fire times, one frame at a time: events Trigger once, actions Trigger, UpdateTime each frame, then End.
// The hierarchy Cutscene > track group (ActorTrackGroup, DirectorGroup) > TimelineTrack > item stands in for the
// cutscene asset: the host builds it and sets Duration, Firetime and an action's Duration.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CinemaDirector
{
    public enum CutsceneItemGenre { GlobalItem, ActorItem, AnimationItem, CameraItem }

    public enum RevertMode { Revert, Finalize }

    public enum CutsceneState { Inactive, Playing }

    [AttributeUsage(AttributeTargets.Class)]
    public class CutsceneItemAttribute : Attribute
    {
        public readonly string Category, Label;
        public readonly CutsceneItemGenre[] Genres;
        public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
        {
            Category = category; Label = label; Genres = genres;
        }
    }

    public class TrackGroup : MonoBehaviour { }

    public class ActorTrackGroup : TrackGroup
    {
        public Transform Actor;
    }

    public class DirectorGroup : TrackGroup { }

    public class TimelineTrack : MonoBehaviour { }

    public abstract class TimelineItem : MonoBehaviour
    {
        /// <summary>Seconds from the cutscene's start at which the item fires.</summary>
        public float Firetime;

        public TimelineTrack TimelineTrack => Up<TimelineTrack>();
        public ActorTrackGroup ActorTrackGroup => Up<ActorTrackGroup>();

        public virtual void Optimize() { }

        T Up<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        internal GameObject Actor
        {
            get { var g = ActorTrackGroup; return g != null && g.Actor != null ? g.Actor.gameObject : null; }
        }

        internal virtual float Length => 0f;
        internal virtual void Init(GameObject actor) { }
        internal virtual void Begin(GameObject actor) { }
        internal virtual void Step(GameObject actor, float time, float deltaTime) { }
        internal virtual void Finish(GameObject actor) { }
        internal virtual void Halt(GameObject actor) { }
    }

    public abstract class CinemaActorEvent : TimelineItem
    {
        public virtual void Initialize(GameObject Actor) { }
        public virtual void Trigger(GameObject Actor) { }
        /// <summary>
        /// Reverse is never called in this stub, which only plays forward; the library calls it
        /// when the running time moves back past the event.
        /// </summary>
        public virtual void Reverse(GameObject Actor) { }
        public virtual void Stop() { }

        internal override void Init(GameObject actor) => Initialize(actor);
        internal override void Begin(GameObject actor) => Trigger(actor);
        internal override void Halt(GameObject actor) => Stop();
    }

    public abstract class CinemaGlobalEvent : TimelineItem
    {
        public virtual void Trigger() { }

        internal override void Begin(GameObject actor) => Trigger();
    }

    public abstract class CinemaActorAction : TimelineItem
    {
        public float Duration;

        public virtual void Trigger(GameObject Actor) { }
        public virtual void UpdateTime(GameObject Actor, float runningTime, float deltaTime) { }
        public virtual void End(GameObject Actor) { }
        public virtual void Stop(GameObject Actor) { }

        internal override float Length => Duration;
        internal override void Begin(GameObject actor) => Trigger(actor);
        internal override void Step(GameObject actor, float time, float deltaTime) => UpdateTime(actor, time, deltaTime);
        internal override void Finish(GameObject actor) => End(actor);
        internal override void Halt(GameObject actor) => Stop(actor);
    }

    public abstract class CinemaGlobalAction : TimelineItem
    {
        public float Duration;

        public virtual void Trigger() { }
        public virtual void ReverseTrigger() { }
        public virtual void UpdateTime(float time, float deltaTime) { }
        /// <summary>
        /// ReverseTrigger, SetTime and ReverseEnd are never called in this stub; the library calls
        /// them when the cutscene's time is set directly or runs backwards.
        /// </summary>
        public virtual void SetTime(float time, float deltaTime) { }
        public virtual void End() { }
        public virtual void ReverseEnd() { }
        public virtual void Stop() { }

        internal override float Length => Duration;
        internal override void Begin(GameObject actor) => Trigger();
        internal override void Step(GameObject actor, float time, float deltaTime) => UpdateTime(time, deltaTime);
        internal override void Finish(GameObject actor) => End();
        internal override void Halt(GameObject actor) => Stop();
    }

    public class Cutscene : MonoBehaviour
    {
        public float Duration = 30f;

        List<TimelineItem> items;
        readonly Dictionary<TimelineItem, int> stage = new Dictionary<TimelineItem, int>();

        public float RunningTime { get; private set; }
        public CutsceneState State { get; private set; }

        /// <summary>Gathers the items once (inactive ones too), in fire-time order, and lets each prepare.</summary>
        public void Optimize()
        {
            items = GetComponentsInChildren<TimelineItem>(true).OrderBy(i => i.Firetime).ToList();
            foreach (var i in items) i.Optimize();
        }

        /// <summary>Plays from the start; the frames then move the running time on. Items whose object is inactive are passed over.</summary>
        public void Play()
        {
            if (State == CutsceneState.Playing) return;
            if (items == null) Optimize();
            RunningTime = 0f;
            stage.Clear();
            foreach (var i in items) if (i != null) i.Init(i.Actor);
            State = CutsceneState.Playing;
        }

        /// <summary>Ends the play at once: every item is told to stop and the running time goes back to zero.</summary>
        public void Stop()
        {
            if (items != null) foreach (var i in items) if (i != null) i.Halt(i.Actor);
            stage.Clear();
            RunningTime = 0f;
            State = CutsceneState.Inactive;
        }

        void Update()
        {
            if (State != CutsceneState.Playing) return;
            float dt = Time.deltaTime;
            RunningTime = Mathf.Min(RunningTime + dt, Duration);
            foreach (var i in items)
            {
                if (State != CutsceneState.Playing) return;
                if (i == null || !i.gameObject.activeInHierarchy || i.Firetime > RunningTime) continue;
                stage.TryGetValue(i, out int s);
                if (s == 2) continue;
                GameObject actor = i.Actor;
                if (s == 0) i.Begin(actor);
                else if (RunningTime < i.Firetime + i.Length) i.Step(actor, RunningTime - i.Firetime, dt);
                if (State != CutsceneState.Playing) return;
                if (RunningTime >= i.Firetime + i.Length)
                {
                    i.Finish(actor);
                    s = 2;
                }
                else s = 1;
                stage[i] = s;
            }
            if (RunningTime >= Duration) State = CutsceneState.Inactive;
        }
    }

    /// <summary>
    /// This trigger only holds a cutscene and never starts it, unlike the library's, which can play
    /// the cutscene on start or on a trigger.
    /// </summary>
    public class CutsceneTrigger : MonoBehaviour
    {
        public Cutscene Cutscene;
    }
}
