/*
 * Tests the boss fight AI by building the arena in code: a player and the boss Law, each with its
 * controllers and a model child, a fight phase asset and a behavior tree given by the test. Shared
 * variables link the tree's tasks, so a pattern chosen by one task is the one another runs. One
 * test checks that a hit aborts the running attack pattern and triggers the hit animation. Another
 * checks that the weighted priority selector runs its heaviest positive child and never a
 * negatively weighted one.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Game.Tests
{
    public class BossAITests : World
    {
        /// <summary>
        /// Wraps a task in a weighted decorator that a parent selector can rank by its weight.
        /// </summary>
        static DPatternWeight Weighted(int weight, Task child)
        {
            var d = new DPatternWeight();
            d.SetWeight(weight);
            d.children.Add(child);
            return d;
        }

        /// <summary>A pawn as the arena scene holds it: the pawn, its controllers and a model child with the animator.</summary>
        static GameObject Pawn<TPawn, TController, TStates>(string name, string tag)
            where TPawn : Pawn where TController : PawnController where TStates : PawnStateController
        {
            var go = new GameObject(name) { tag = tag };
            // The object stays inactive while components are added, so their Awake and OnEnable do
            // not run until every reference is set.
            go.SetActive(false);
            go.AddComponent<CharacterController>();
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<TStates>();
            go.AddComponent<PawnDamageable>();
            var pawn = go.AddComponent<TPawn>();
            pawn.pawnName = name;
            go.AddComponent<TController>();
            // The animator lives on a "Model" child, and the pawn's `model` and the animation
            // event and root motion handlers refer to that child.
            var model = Child<Animator>(go, "Model").gameObject;
            pawn.model = model;
            model.AddComponent<PawnAnimEventHandler>();
            model.AddComponent<PawnRootMotionController>();
            return go;
        }

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            // Passing `false` keeps the child's local position at the origin of its parent.
            child.transform.SetParent(parent.transform, false);
            return child.AddComponent<T>();
        }

        /// <summary>The arena as its scene holds it: the player, Law with its phase and the tree given by the test, then activated.</summary>
        NPCLawPawnController Arena(LawPhase phase, Task root)
        {
            var player = Pawn<PlayerPawn, PlayerPawnController, PlayerPawnStateController>("MC", NORRELIAStrings.tagPlayer);
            player.transform.position = new Vector3(0, 0, 3);
            var boss = Pawn<AIPawn, NPCLawPawnController, NPCLawPawnStateController>("Law", NORRELIAStrings.tagBoss);
            Child<HeadLookController>(boss, "LeftHandLookController");
            Child<VFXWeaponCharge>(boss, "VFX_Law_WeaponCharge_Gun");
            Child<VFXWeaponCharge>(boss, "VFX_Law_WeaponCharge_Stick");
            Child<VFXLawStick>(boss, "VFX_Law_Stick");
            Child<GuardianRenderer>(boss, "Renderer");
            // `true` includes inactive children, which matters because the boss is still inactive
            // at this point.
            foreach (var charge in boss.GetComponentsInChildren<VFXWeaponCharge>(true))
            {
                charge.innerGlowParticles = Child<ParticleSystem>(charge.gameObject, "Inner");
                charge.outerGlowParticles = Child<ParticleSystem>(charge.gameObject, "Outer");
                charge.collapsingParticles = Child<ParticleSystem>(charge.gameObject, "Collapsing");
            }

            // The same phase fills both the normal and the close-mode slot, so whichever one the
            // boss reads, it gets the test's patterns.
            var container = ScriptableObject.CreateInstance<BossPhaseLawContainer>();
            container._normalBossPhase = phase;
            container._closeModeBossPhase = phase;
            var phases = ScriptableObject.CreateInstance<BossFightPhases>();
            phases.phases = new List<BossFightPhase> { new BossFightPhase(container) };
            new GameObject("Fight").AddComponent<SetBossFightPhases>().bossFightPhases = phases;

            // Law's animator: idle, and the gun shot that the special-pattern trigger plays.
            var animator = boss.GetComponentInChildren<Animator>(true);
            // Each state's hash is set from its name, so lookups by `Animator.StringToHash` find
            // it.
            foreach (var state in new[] { "NormalIdle", GunShot }) animator.AddState(state).fullPathHash = Animator.StringToHash(state);
            // The `TSpecialPattern` trigger moves Law from idle to the gun shot, which the shot
            // pattern relies on.
            animator.AddTransition("NormalIdle", GunShot, "TSpecialPattern");

            var tree = boss.AddComponent<BehaviorTree>();
            // Restarting keeps the tree running after each pass, so branches are checked again
            // every tick.
            tree.RestartWhenComplete = true;
            tree.RootTask = root;
            // The player is activated before the boss, so it already exists when the boss starts
            // up and looks it up.
            player.SetActive(true);
            boss.SetActive(true);
            return boss.GetComponent<NPCLawPawnController>();
        }

        const string GunShot = "SLawStance1GunShotBasicstance1_gunShot1Start";

        /// <summary>
        /// A phase with a single pattern, the easy shot at weight 10, so pattern selection always
        /// picks it.
        /// </summary>
        static LawPhase ShotPhase() => new LawPhase { attackPatternsWeight = new List<PatternWeight> { new PatternWeight((int)LawPhase.ELawAttackPattern.ShootPatternEasy1, 10) } };

        /// <summary>The fight branch: the phase check, then the phase choosing an attack pattern behind its can-attack condition.</summary>
        static Sequence Fight()
        {
            // All three tasks share this one variable by name, so the pattern chosen by
            // `OPhaseChooseAttackPattern` is the one selected and run below it.
            var pattern = new SharedString { Name = "attackPattern" };
            return new Sequence { children = {
                new ACheckBossFightPhase(),
                new OPhaseChooseAttackPattern { currentAttackPattern = pattern, children = {
                    new CPhaseCanAttack(),
                    new OAttackPatternSelectTask { attackPatternName = pattern, children = { new AExecuteAttackPattern { attackPatternName = pattern } } } } } } };
        }

        [Fact]
        public void HitOnTheBossInterruptsItsAttackPatternAndPlaysTheHit()
        {
            var hit = new SharedObject { Name = "hit" };
            var root = new Selector { children = {
                new Sequence { abortType = AbortType.LowerPriority, children = { new CIsHit { hitInfoRef = hit }, new APlayHit { hitInfo = hit } } },
                Fight() } };
            var controller = Arena(ShotPhase(), root);
            // The test waits until the boss is actually playing a pattern, so the hit has
            // something to interrupt.
            Assert.True(Engine.RunUntil(() => controller.currentPlayedPattern != null, 120));

            GameEventManager.Hit(new HitResolution { targetGo = controller.gameObject });
            Engine.Step();

            // The abort clears the current pattern in the same step the hit is handled, and
            // `APlayHit` sets the ReceiveHit trigger; the log is printed if that check fails.
            Assert.Null(controller.currentPlayedPattern);
            Assert.True(controller.pawn.animator.IsTriggerSet("ReceiveHit"), string.Join("\n", Log));
        }

        [Fact]
        public void PrioritySelectorRunsHeaviestPatternFirstAndNeverANegativeOne()
        {
            var roll = new CRandomNumber { result = new SharedFloat { Name = "roll" }, min = 50f, max = 60f };
            var set = new ASetGapCloserMinAndMaxWishedDistance { minVariable = new SharedFloat { Name = "min" }, maxVariable = new SharedFloat { Name = "max" }, minNewValue = 9f, maxNewValue = 9f };
            var heavy = Weighted(5, roll);
            var tree = new GameObject("Boss").AddComponent<BehaviorTree>();
            tree.RestartWhenComplete = true;
            // Weights are -1 for the setter, 1 for a delay that does not start on its own, and 5
            // for the random roll, so the roll ranks first and the setter must never run.
            tree.RootTask = new OPrioritySelectorPositiveWeightOnly { children = { Weighted(-1, set), Weighted(1, new CDelayBeforeRestart { autoStart = false, delay = 100f }), heavy } };

            Engine.Step();
            Assert.InRange(roll.result.Value, 50f, 60f);
            // The setter would write 9, so 0 here means the child with weight -1 was skipped.
            Assert.Equal(0f, set.minVariable.Value);

            // With the roll's weight now -2 and its result reset to 0, a later 0 shows that it was
            // skipped too.
            heavy.SetWeight(-2);
            roll.result.Value = 0f;
            Engine.Step();
            Assert.Equal(0f, roll.result.Value);
            Assert.Equal(0f, set.minVariable.Value);
        }
    }
}
