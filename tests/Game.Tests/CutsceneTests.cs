/*
 * Tests cutscene playback built from Cinema Director parts made in code: a `Cutscene` with a
 * group, either actor or director, holding `TimelineTrack`s of timed items. Items fire by their
 * `Firetime`, in seconds from `Play`; external-object events reach a receiver through a shared
 * string reference. The tests cover the intro cutscene handing the game on to the next state, the
 * skip prompt, in-game sequences that play only the track chosen by an ID, a spaced-press QTE, and
 * actions that hold a hash switch on or move an actor for their duration.
 */
using System.Collections.Generic;
using CinemaDirector;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CutsceneTests : World
    {
        /// <summary>
        /// Builds a cutscene of the given duration with one group and one empty track; with an
        /// actor the group is an `ActorTrackGroup` for it, otherwise a `DirectorGroup`.
        /// </summary>
        static Cutscene NewCutscene(float duration, out GameObject track, Transform actor = null)
        {
            var cutscene = new GameObject("Cutscene").AddComponent<Cutscene>();
            cutscene.Duration = duration;
            var group = new GameObject("Group");
            group.transform.SetParent(cutscene.transform);
            if (actor != null) group.AddComponent<ActorTrackGroup>().Actor = actor;
            else group.AddComponent<DirectorGroup>();
            track = new GameObject("Track");
            track.transform.SetParent(group.transform);
            track.AddComponent<TimelineTrack>();
            return cutscene;
        }

        /// <summary>
        /// The item is placed on its own child object of the track, and the track schedules it at
        /// `firetime` seconds.
        /// </summary>
        static T AddItem<T>(GameObject track, float firetime) where T : TimelineItem
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.SetParent(track.transform);
            var item = go.AddComponent<T>();
            item.Firetime = firetime;
            return item;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform);
            return g;
        }

        [Fact]
        public void IntroCutscenePlaysItsEventsInOrderAndItsEndLeadsTheGameToTheNextState()
        {
            // Every test here that drives the game manager or hash events first needs a
            // `HashManager` in the scene.
            new GameObject("HashManager").AddComponent<HashManager>();
            var gm = UnitySingleton<GameManager>.Instance;
            var door = new GameObject("Door");
            // The receiver answers to the reference "intro-door", which the events below name in
            // their `stringRef`.
            door.AddComponent<SetActiveExternalObjectReceiver>().stringReference = "intro-door";
            var intro = new GameObject("GameIntro");
            // The intro is kept inactive while it is assembled, so its handlers start up only once
            // it is complete.
            intro.SetActive(false);
            intro.AddComponent<GameStateHandler>().activeGameState = GameState.GameIntro;
            var director = Child(intro, "Director");
            var cutscene = director.AddComponent<Cutscene>();
            cutscene.Duration = 4f;
            var group = Child(director, "Global");
            group.AddComponent<DirectorGroup>();
            var track = Child(group, "Track");
            track.AddComponent<TimelineTrack>();
            // The events are added with the later one first; they play in firetime order, so the
            // door is hidden at 1 s and shown again at 2 s.
            foreach (var (time, on) in new[] { (2f, true), (1f, false) })
            {
                var e = Child(track, "Door").AddComponent<SetActiveExternalObjectEvent>();
                e.Firetime = time; e.stringRef = "intro-door"; e.activate = on;
            }
            Child(intro, "Handler").AddComponent<CutsceneHandler>().Cutscene = cutscene;
            var camera = Child(intro, "CutsceneCamera").AddComponent<Animator>();
            // The camera plays Shot for 3 s and then Last for 5 s; the behaviour on Last is what
            // ends the intro and lets the game leave GameIntro.
            camera.AddState("Shot").length = 3f;
            camera.AddState("Last", ScriptableObject.CreateInstance<CutsceneLastAnimStateSMB>()).length = 5f;
            camera.AddTransition("Shot", "Last");
            new GameObject("Path").AddComponent<GameStateHandler>().activeGameState = GameState.Path;
            intro.SetActive(true);
            float start = -1f;
            // Set when the cutscene starts, so door times are measured from the cutscene and not
            // from the state request.
            GameEventManager.OnCutsceneStart += () => start = Time.time;
            Engine.Run(2);

            GameEventManager.RequestChangeGameState(GameState.GameIntro);
            Assert.True(Engine.RunUntil(() => start >= 0f, 300));
            Assert.True(Engine.RunUntil(() => !door.activeSelf, 300));
            // A small margin allows for the step size: the door must go off about 1 s and come
            // back about 2 s after the start.
            Assert.InRange(Time.time - start, 0.99f, 1.05f);
            Assert.True(Engine.RunUntil(() => door.activeSelf, 300));
            Assert.InRange(Time.time - start, 1.99f, 2.05f);
            Assert.Equal(GameState.GameIntro, gm.gameState);

            // The state moves on to Path only after the last camera state ends, long after the
            // door events, so up to 1000 steps are allowed.
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Path, 1000));
        }

        /// <summary>
        /// Holds Return for two steps and releases it for one, so each call counts as a single
        /// press.
        /// </summary>
        static void PressReturn()
        {
            InControl.InputManager.SetKey(InControl.Key.Return, true);
            Engine.Run(2);
            InControl.InputManager.SetKey(InControl.Key.Return, false);
            Engine.Run(1);
        }

        [Fact]
        public void CutsceneSkipPromptShowsOnAKeyAndASecondPressSkipsToTheNextState()
        {
            new GameObject("HashManager").AddComponent<HashManager>();
            var gm = UnitySingleton<GameManager>.Instance;
            new GameObject("GameIntro").AddComponent<GameStateHandler>().activeGameState = GameState.GameIntro;
            new GameObject("Path").AddComponent<GameStateHandler>().activeGameState = GameState.Path;
            var gui = new GameObject("CutsceneGUI");
            var view = new GameObject("Skip prompt");
            gui.SetActive(false);
            gui.AddComponent<CutsceneGUI>()._view = view;
            gui.SetActive(true);
            Engine.Run(2);
            GameEventManager.RequestChangeGameState(GameState.GameIntro);
            // Input is only taken once the intro state has settled into its Normal sub-state.
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.GameIntro && gm.gameSubState == GameSubState.Normal, 600));
            Assert.False(view.activeSelf);

            // The first press only shows the skip prompt; the state stays GameIntro.
            PressReturn();
            Assert.True(view.activeSelf);
            Assert.Equal(GameState.GameIntro, gm.gameState);
            Engine.RunFor(0.2f);

            // After a short pause, a second press hides the prompt and skips to Path.
            PressReturn();
            Assert.False(view.activeSelf);
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Path, 600));
        }

        [Fact]
        public void PhaseChangeSequencePlaysOnlyTheVfxTrackOfItsIdUntilItsLastAnimEnds()
        {
            new GameObject("HashManager").AddComponent<HashManager>();
            var vfx = new Dictionary<string, GameObject>();
            var igs = new GameObject("PhaseChange IGS");
            igs.SetActive(false);
            // The handler answers only phase-change sequences; its cutscene child stays inactive
            // until one is triggered.
            igs.AddComponent<IGSCutsceneHandler>().sequenceType = GameSequenceType.PhaseChange;
            var cutscene = Child(igs, "Cutscene").AddComponent<Cutscene>();
            var group = Child(cutscene.gameObject, "VFX Specific IGS Tracks");
            group.AddComponent<DirectorGroup>();
            foreach (var id in new[] { "Wing1To1", "Wing1To2" })
            {
                // Each track is named after its sequence ID plus " VFX", and its event hides the
                // matching object at 0.5 s.
                var track = Child(group, id + " VFX");
                track.AddComponent<TimelineTrack>();
                var e = Child(track, "Hide").AddComponent<SetActiveExternalObjectEvent>();
                e.Firetime = 0.5f; e.stringRef = "igs-" + id; e.activate = false;
                vfx[id] = new GameObject(id);
                vfx[id].AddComponent<SetActiveExternalObjectReceiver>().stringReference = "igs-" + id;
            }
            igs.SetActive(true);
            Engine.Run(5);
            Assert.False(cutscene.gameObject.activeSelf);

            // Only the Wing1To2 track plays, so one second in, only its object is hidden and
            // Wing1To1's stays visible.
            GameEventManager.TriggerIGS(GameSequenceType.PhaseChange, (int)PhaseChangeSequenceId.Wing1To2, null);
            Engine.RunFor(1f);
            Assert.Equal(CutsceneState.Playing, cutscene.State);
            Assert.True(vfx["Wing1To1"].activeSelf);
            Assert.False(vfx["Wing1To2"].activeSelf);

            // The last-anim-end event stops the cutscene and deactivates it at once, with no step
            // needed.
            GameEventManager.IGSLastAnimEnd();
            Assert.Equal(CutsceneState.Inactive, cutscene.State);
            Assert.False(cutscene.gameObject.activeSelf);
        }

        [Fact]
        public void MeleeSequenceFiresOnlyTheEventsOfTheTrackNamedAfterTheActorsMeleeId()
        {
            new GameObject("HashManager").AddComponent<HashManager>();
            var actor = new GameObject("Boss");
            var animator = actor.AddComponent<Animator>();
            // `PMeleeId` on the actor's animator picks the track; `checkParamValue` makes each
            // event check it before firing.
            animator.SetFloat("PMeleeId", (float)MeleeSequenceId.NemesisStance2);
            var igs = new GameObject("Melee IGS");
            igs.SetActive(false);
            igs.AddComponent<IGSCutsceneHandler>().sequenceType = GameSequenceType.MeleeAttack;
            var cutscene = Child(igs, "Cutscene").AddComponent<Cutscene>();
            var group = Child(cutscene.gameObject, "Boss");
            group.AddComponent<ActorTrackGroup>().Actor = actor.transform;
            // Each track is named after a melee ID and places the actor at a different x, so the
            // final position shows which one fired.
            foreach (var (id, x) in new[] { ("NemesisStance2", 2f), ("NemesisStance1", 1f) })
            {
                var track = Child(group, id);
                track.AddComponent<TimelineTrack>();
                var e = Child(track, "Place").AddComponent<SetLocalTransformAnimStateEvent>();
                e.Firetime = 0.1f; e.checkParamValue = true; e.Position = new Vector3(x, 0f, 0f);
            }
            igs.SetActive(true);
            Engine.Run(5);

            GameEventManager.TriggerIGS(GameSequenceType.MeleeAttack, (int)MeleeSequenceId.NemesisStance2, null);
            Engine.RunFor(0.5f);

            // x = 2 means only the NemesisStance2 track fired.
            Assert.Equal(new Vector3(2f, 0f, 0f), actor.transform.position);
        }

        [Fact]
        public void GrabQteCountsKeyPressesOnlyWhenSpacedAndSucceedsAtItsInputCount()
        {
            var qte = new GrabQTEInfo();
            // Ten steps after activation let the QTE start before any press is checked.
            qte.SetActive(ScriptableObject.CreateInstance<GrabQTEProperties>());
            Engine.Run(10);
            // Presses Return for one step, checks the QTE in that step, then releases and waits
            // `framesApart` steps before the next press.
            bool Mash(int framesApart)
            {
                InControl.InputManager.SetKey(InControl.Key.Return, true);
                Engine.Step();
                bool success = qte.CheckQTESuccess();
                InControl.InputManager.SetKey(InControl.Key.Return, false);
                Engine.Run(framesApart);
                return success;
            }

            // The presses come 1, 1 and 5 steps after the previous release; only the fourth, the
            // second one spaced 5 steps, reports success.
            Assert.False(Mash(1));
            Assert.False(Mash(1));
            Assert.False(Mash(5));
            Assert.True(Mash(5));
        }

        [Fact]
        public void HashEventActionHoldsItsSwitchOnFromItsTriggerToItsEnd()
        {
            var owner = new GameObject("Gate").AddComponent<GameplayObjectOwner>();
            var latch = new GameObject("Latch");
            latch.SetActive(false);
            var hashSwitch = latch.AddComponent<HashEventInterruptor>();
            hashSwitch.owner = owner;
            // The interruptor listens for event ID 7 from this owner, the same ID and owner the
            // cutscene's hash event uses.
            hashSwitch.startEventID = 7;
            latch.SetActive(true);
            var cutscene = NewCutscene(3f, out var track, new GameObject("Actor").transform);
            var hash = AddItem<CineDirHashEvent>(track, 1f);
            // The event is active from 1 s to 2 s of the cutscene.
            hash.Duration = 1f;
            hash.eventID = 7;
            hash.owner = owner;

            cutscene.Play();
            // At 0.9 s the switch is still off, at 1.1 s it is on, and at 2.1 s it is off again.
            Engine.RunFor(0.9f);
            Assert.False(hashSwitch.State);
            Engine.RunFor(0.2f);
            Assert.True(hashSwitch.State);
            Engine.RunFor(1f);
            Assert.False(hashSwitch.State);
        }

        [Fact]
        public void FollowTransformActionMovesItsActorUntilItEnds()
        {
            var actor = new GameObject("Actor");
            var carrier = new GameObject("Carrier");
            carrier.transform.position = new Vector3(2f, 0f, 0f);
            var target = new GameObject("Target");
            target.transform.SetParent(carrier.transform);
            target.transform.localPosition = new Vector3(1f, 0f, 0f);
            var cutscene = NewCutscene(3f, out var track, actor.transform);
            var follow = AddItem<FollowTransform>(track, 0.5f);
            // The action runs from 0.5 s to 1.5 s of the cutscene.
            follow.Duration = 1f;
            follow.TransformToFollow = target.transform;

            cutscene.Play();
            Engine.RunFor(0.4f);
            // At 0.4 s the action has not started, so the actor is still at the origin.
            Assert.Equal(Vector3.zero, actor.transform.position);
            Engine.RunFor(0.35f);
            Assert.Equal(new Vector3(2f, 0f, 0f), actor.transform.position);
            carrier.transform.position = new Vector3(0f, 0f, 5f);
            // One step is enough for the actor to follow a target that moves while the action
            // runs.
            Engine.Step();
            Assert.Equal(new Vector3(0f, 0f, 5f), actor.transform.position);

            Engine.RunFor(1f);
            Assert.Equal(new Vector3(3f, 0f, 0f), actor.transform.position);
        }
    }
}
