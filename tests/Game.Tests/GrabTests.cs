using CinemaDirector;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Game.Tests
{
    public class GrabTests : World
    {
        static GameObject Child(GameObject parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform, false);
            return g;
        }

        /// <summary>A pawn as the arena scene holds it: the pawn, its controllers and a model child with the animator.</summary>
        static GameObject Pawn<TPawn, TController, TStates>(GameObject arena, string name, string tag)
            where TPawn : Pawn where TController : PawnController where TStates : PawnStateController
        {
            var go = Child(arena, name);
            go.tag = tag;
            go.AddComponent<CharacterController>();
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<TStates>();
            var pawn = go.AddComponent<TPawn>();
            pawn.pawnName = name;
            go.AddComponent<TController>();
            if (go.GetComponent<Damageable>() == null) go.AddComponent<PawnDamageable>();
            pawn.model = Child(go, "Model");
            pawn.model.AddComponent<Animator>();
            pawn.model.AddComponent<PawnAnimEventHandler>();
            pawn.model.AddComponent<PawnRootMotionController>();
            return go;
        }

        static void Mash()
        {
            InControl.InputManager.SetKey(InControl.Key.Return, true);
            Engine.Step();
            InControl.InputManager.SetKey(InControl.Key.Return, false);
            Engine.Run(5);
        }

        [Fact]
        public void GrabPlaysItsCutsceneWhoseQteSucceedsOnMashingAndEndsWithTheLastAnim()
        {
            new GameObject("HashManager").AddComponent<HashManager>();
            var arena = new GameObject("Arena");
            arena.SetActive(false);
            Pawn<PlayerPawn, PlayerPawnController, PlayerPawnStateController>(arena, "MC", NORRELIAStrings.tagPlayer);
            var boss = Pawn<AIPawn, NPCLawPawnController, NPCLawPawnStateController>(arena, "Law", NORRELIAStrings.tagBoss);
            Child(boss, "LeftHandLookController").AddComponent<HeadLookController>();
            foreach (var name in new[] { "VFX_Law_WeaponCharge_Gun", "VFX_Law_WeaponCharge_Stick" })
            {
                var charge = Child(boss, name).AddComponent<VFXWeaponCharge>();
                charge.innerGlowParticles = Child(charge.gameObject, "Inner").AddComponent<ParticleSystem>();
                charge.outerGlowParticles = Child(charge.gameObject, "Outer").AddComponent<ParticleSystem>();
                charge.collapsingParticles = Child(charge.gameObject, "Collapsing").AddComponent<ParticleSystem>();
            }
            Child(boss, "VFX_Law_Stick").AddComponent<VFXLawStick>();
            Child(boss, "Renderer").AddComponent<GuardianRenderer>();

            var grab = Child(arena, "GrabManager");
            Child(grab, "GrabCamera").AddComponent<Animator>();
            var manager = grab.AddComponent<GrabManager>();
            manager.freeSpaceCylinder = Child(arena, "FreeSpace");
            manager.igsRuntimeSettings = ScriptableObject.CreateInstance<IGSRuntimeSettings>();

            var igs = Child(arena, "Grab IGS");
            var handler = igs.AddComponent<IGSCutsceneHandler>();
            handler.sequenceType = GameSequenceType.Grab;
            handler.grabSequenceId = GrabSequenceId.AlainHit;
            var cutscene = Child(igs, "Cutscene").AddComponent<Cutscene>();
            var group = Child(cutscene.gameObject, "MC");
            var igsMC = Child(arena, "IGS MC");
            igsMC.AddComponent<Animator>().AddState("Grabbed");
            group.AddComponent<ActorTrackGroup>().Actor = igsMC.transform;
            var track = Child(group, "QTE");
            track.AddComponent<TimelineTrack>();
            var qte = Child(track, "Grab QTE").AddComponent<GrabQTE>();
            qte.Firetime = 0.2f;
            qte.Duration = 1.5f;
            qte.grabQTEProperties = ScriptableObject.CreateInstance<GrabQTEProperties>();
            arena.SetActive(true);
            Engine.Run(5);
            manager.useNewIGSSystem = true;
            Mash();
            int successes = 0, fails = 0;
            GameEventManager.OnGrabQTESuccess += () => successes++;
            GameEventManager.OnGrabQTEFail += () => fails++;

            GameEventManager.TriggerGrab(GrabSequenceId.AlainHit);
            Assert.True(manager.sequenceInProcess);
            Engine.RunFor(0.4f);
            Assert.Equal(CutsceneState.Playing, cutscene.State);
            Mash(); Mash(); Mash();
            Assert.Equal(1, successes);
            Engine.RunFor(1.5f);
            Assert.Equal(0, fails);

            GameEventManager.IGSLastAnimEnd();
            Assert.False(manager.sequenceInProcess);
            Assert.Equal(CutsceneState.Inactive, cutscene.State);
        }
    }
}
