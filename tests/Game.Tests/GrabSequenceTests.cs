/*
 * Runs grab sequences through GrabManager. A grab triggered by GameEventManager plays either the
 * in-game sequence built by GrabScene (cutscene, QTE track and animated actor) or, when no
 * sequence exists, the player's own grab animation and its events. Pressing Return during the QTE
 * window decides success or failure, and each test waits for the sequence to end and
 * sequenceInProcess to clear. Losing a credit in close combat also runs through the manager, as a
 * game over sequence. GrabManager is internal so other tests can add the manager to their arenas.
 */
using CinemaDirector;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GrabSequenceTests : World
    {
        static GameObject Child(GameObject parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform);
            return g;
        }

        /// <summary>
        /// Builds the manager with a GrabCamera child that carries an Animator, a free-space object
        /// and fresh runtime settings.
        /// </summary>
        internal static void GrabManager()
        {
            var manager = new GameObject("GrabManager");
            var grab = manager.AddComponent<GrabManager>();
            Child(manager, "GrabCamera").AddComponent<Animator>();
            grab.freeSpaceCylinder = new GameObject("FreeSpace");
            grab.igsRuntimeSettings = ScriptableObject.CreateInstance<IGSRuntimeSettings>();
        }

        // The level's grab machinery: the grab manager with its camera, and the grab's in-game sequence:
        // its cutscene (a QTE window from 0.2 s to 1.2 s) and its actor, whose grab animation lasts 2 s
        // or breaks into a short escape on success, then plays its last state.
        static void GrabScene()
        {
            GrabManager();

            var igs = new GameObject("IGS Grab AlainHit");
            var handler = igs.AddComponent<IGSCutsceneHandler>();
            handler.sequenceType = GameSequenceType.Grab;
            handler.grabSequenceId = GrabSequenceId.AlainHit;
            igs.AddComponent<IGSActorHandler>();
            var actor = Child(igs, "LawIGS");
            actor.AddComponent<IGSActorController>();
            var animator = Child(actor, "Model").AddComponent<Animator>();
            // Grab falls into Last unless TGrabSuccess moves it to Escape. Last carries the
            // IGSLastAnimStateSMB behaviour and leads on to Done.
            animator.AddState("Grab").length = 2f;
            animator.AddState("Escape").length = 0.5f;
            animator.AddState("Last", ScriptableObject.CreateInstance<IGSLastAnimStateSMB>()).length = 0.2f;
            animator.AddState("Done");
            animator.AddTransition("Grab", "Escape", "TGrabSuccess");
            animator.AddTransition("Grab", "Last");
            animator.AddTransition("Escape", "Last");
            animator.AddTransition("Last", "Done");

            var cutscene = Child(igs, "Cutscene").AddComponent<Cutscene>();
            // The cutscene runs 3 s, longer than the 2 s grab animation; its Law group binds the
            // track, and so the QTE, to the LawIGS actor.
            cutscene.Duration = 3f;
            var group = Child(cutscene.gameObject, "Law");
            group.AddComponent<ActorTrackGroup>().Actor = actor.transform;
            var track = Child(group, "Track");
            track.AddComponent<TimelineTrack>();
            var qte = Child(track, "QTE").AddComponent<GrabQTE>();
            qte.Firetime = 0.2f;
            qte.Duration = 1f;
            qte.grabQTEProperties = ScriptableObject.CreateInstance<GrabQTEProperties>();
        }

        /// <summary>
        /// Holds Return for one step, releases it, then runs five steps so that each press
        /// registers apart from the next.
        /// </summary>
        static void Press()
        {
            Input.SetKey(KeyCode.Return, true);
            Engine.Step();
            Input.SetKey(KeyCode.Return, false);
            Engine.Run(5);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GrabPlaysItsSequenceAndEndsWithThePlayerUpOnlyIfTheQteWasMashed(bool mash)
        {
            Arena.Load(GrabScene, EDamage.Medium, 10);
            Arena.Fight(true);
            var grab = UnitySingleton<GrabManager>.Instance;
            var player = Arena.Player.animator;
            int success = 0, fail = 0, ended = 0;
            GameEventManager.OnGrabQTESuccess += () => success++;
            GameEventManager.OnGrabQTEFail += () => fail++;
            GameEventManager.OnInGameSequenceEnd += type => ended++;

            Press(); // the player plays on the keyboard
            // The sequence starts at once: sequenceInProcess is already set before any step runs.
            GameEventManager.TriggerGrab(GrabSequenceId.AlainHit);
            Assert.True(grab.sequenceInProcess);
            Engine.RunFor(0.5f);
            // At 0.5 s the QTE window is open; only in the mash case are three presses of Return
            // made inside it.
            for (int i = 0; mash && i < 3; i++) Press();

            Assert.True(Engine.RunUntil(() => ended > 0, 600));
            Assert.False(grab.sequenceInProcess);
            Assert.Equal(mash ? 1 : 0, success);
            Assert.Equal(mash ? 0 : 1, fail);
            Engine.Step();
            // One step after the end, the player is in SGroundIdle only if the grab failed.
            Assert.Equal(!mash, player.GetCurrentAnimatorStateInfo(0).IsName("SGroundIdle"));
        }

        [Fact]
        public void ASecondGrabPlaysItsSequenceActorsFromTheStartAgain()
        {
            Arena.Load(GrabScene, EDamage.Medium, 10);
            Arena.Fight(true);
            var grab = UnitySingleton<GrabManager>.Instance;
            int ended = 0;
            GameEventManager.OnInGameSequenceEnd += type => ended++;

            // Each round waits for its own end event, so the second grab must play through to its
            // end again.
            for (int round = 1; round <= 2; round++)
            {
                GameEventManager.TriggerGrab(GrabSequenceId.AlainHit);
                Assert.True(Engine.RunUntil(() => ended == round, 600));
                Assert.False(grab.sequenceInProcess);
                Engine.Run(5);
            }
        }

        [Fact]
        public void GrabWithoutSequenceActorsRunsOnThePlayersAnimationAndItsEventsUpToTheEscape()
        {
            // Only the grab manager is added, with no sequence actors, so the grab runs on the
            // player's own animator.
            Arena.Load(GrabManager, EDamage.Medium, 10);
            // The player's grab: the QTE window from 0.2 s to 1.2 s of a 3 s grab, or a short escape once won.
            var animator = Arena.Player.animator;
            var grab = new AnimationClip { name = "Grab1", length = 3f };
            // OnGrabQTEStart at 0.2 s passes the QTE properties. Once the QTE is won, the escape
            // clip's OnGrabEnd at 0.4 s ends the grab before the main clip's own end at 2.9 s.
            grab.events = new[]
            {
                new AnimationEvent { functionName = "OnGrabQTEStart", time = 0.2f, objectReferenceParameter = ScriptableObject.CreateInstance<GrabQTEProperties>() },
                new AnimationEvent { functionName = "OnGrabQTEEnd", time = 1.2f },
                new AnimationEvent { functionName = "OnGrabEnd", time = 2.9f },
            };
            var grabbed = animator.AddState("SGrab1");
            grabbed.fullPathHash = Animator.StringToHash("SGrab1");
            grabbed.clip = grab;
            grabbed.length = 3f;
            var escape = animator.AddState("SGrab1Success");
            escape.clip = new AnimationClip { name = "Escape", length = 0.5f, events = new[] { new AnimationEvent { functionName = "OnGrabEnd", time = 0.4f } } };
            escape.length = 0.5f;
            foreach (var state in new[] { "NormalIdle", "GunUnsheathe", "GunIdle", "SwordAttackPrepare" })
                animator.AddTransition(state, "SGrab1", "TGrabStart");
            animator.AddTransition("SGrab1", "SGrab1Success", "TGrabSuccess");
            Arena.Fight(true);
            var manager = UnitySingleton<GrabManager>.Instance;
            int fail = 0;
            GameEventManager.OnGrabQTEFail += () => fail++;

            Press();
            GameEventManager.TriggerGrab(GrabSequenceId.AlainHit);
            Engine.RunFor(0.5f);
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("SGrab1"));
            // The grab id reaches the animator through its PGrabId integer.
            Assert.Equal((int)GrabSequenceId.AlainHit, animator.GetInteger("PGrabId"));
            for (int i = 0; i < 3; i++) Press();

            // Three presses inside the window win the QTE and move the animator to SGrab1Success.
            // Its OnGrabEnd must then end the sequence within 60 steps with no fail event.
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("SGrab1Success"));
            Assert.True(Engine.RunUntil(() => !manager.sequenceInProcess, 60));
            Assert.Equal(0, fail);
        }

        [Fact]
        public void LosingACreditInCloseCombatPlaysTheGameOverSequenceWhichEndsCloseCombat()
        {
            Arena.Load(GrabManager, EDamage.Medium, 10);
            var animator = Arena.Player.animator;
            var gameOver = animator.AddState("SGameOver");
            gameOver.fullPathHash = Animator.StringToHash("SGameOver");
            gameOver.length = 1f;
            foreach (var state in new[] { "NormalIdle", "GunUnsheathe", "GunIdle", "SwordAttackPrepare" })
                animator.AddTransition(state, "SGameOver", "TGameOverStart");
            animator.AddTransition("SGameOver", "NormalIdle");
            Arena.Fight(true);
            var player = Arena.Player;
            // Credits start at the maximum; lowering CurrentCredits by one is enough to set
            // sequenceInProcess before any step runs.
            player.CurrentCredits = player.maxCredits;
            var manager = UnitySingleton<GrabManager>.Instance;

            player.CurrentCredits--;
            Assert.True(manager.sequenceInProcess);
            Engine.RunFor(0.5f);
            Assert.IsType<GameOverPawnState>(player.pawnStateController.currentState);
            // Close combat stays on while the game over sequence plays, and is off once the
            // sequence has ended.
            Assert.True(GameManager.Instance.closeCombatModeOn);

            Assert.True(Engine.RunUntil(() => !manager.sequenceInProcess, 60));
            Assert.False(GameManager.Instance.closeCombatModeOn);
        }
    }
}
