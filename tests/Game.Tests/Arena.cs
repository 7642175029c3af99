using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>A boss level's arena as its scene holds it: the game manager, the player and the boss, Law.</summary>
    static class Arena
    {
        internal static PlayerPawn Player => PawnManager.Instance.GetPlayerPawn(GameState.Arena);
        internal static AIPawn Boss => PawnManager.Instance.GetBossPawn(GameState.Arena);

        /// <summary>Loads the level scene with the player's sword dealing swordDamage and the boss going through phases of these HP.</summary>
        internal static void Load(EDamage swordDamage, params int[] phaseHps) => Load(null, swordDamage, phaseHps);

        internal static void Load(System.Action more, EDamage swordDamage, params int[] phaseHps)
        {
            Scene(swordDamage, phaseHps);
            var build = Engine.SceneContents["Law"];
            if (more != null) Engine.SceneContents["Law"] = () => { build(); more(); };
            SceneManager.LoadScene("Law");
            Engine.Step();
        }

        /// <summary>Gives the level scene its objects, for whoever loads it.</summary>
        internal static void Scene(EDamage swordDamage, params int[] phaseHps)
        {
            Engine.SceneContents["Law"] = () =>
            {
                new GameObject("GameManager").AddComponent<GameManager>();
                new GameObject("PoolSceneProfile").AddComponent<PoolSceneProfile>().data = new PoolSceneProfileData[3];
                new GameObject("Arena").AddComponent<GameStateHandler>().activeGameState = GameState.Arena;
                BuildPlayer(swordDamage);
                BuildBoss(phaseHps);
            };
        }

        /// <summary>Starts a practice run of Law from the menu scene's global manager, up to the arena's fight.</summary>
        internal static GlobalGameManager Practice(System.Action more, EDamage swordDamage, params int[] phaseHps) => Practice(GameDifficulty.Medium, more, swordDamage, phaseHps);

        internal static GlobalGameManager Practice(GameDifficulty difficulty, System.Action more, EDamage swordDamage, params int[] phaseHps)
        {
            Scene(swordDamage, phaseHps);
            var build = Engine.SceneContents["Law"];
            if (more != null) Engine.SceneContents["Law"] = () => { build(); more(); };
            var menu = new GameObject("GlobalGameManager");
            menu.SetActive(false);
            var ggm = menu.AddComponent<GlobalGameManager>();
            ggm._levels = Resources.Load<LevelsData>("Levels/LevelsData");
            menu.SetActive(true);
            Engine.Run(3);
            ggm.StartPractice("LAW", difficulty);
            Engine.RunUntil(() => GameManager.IsAvailable() && GameManager.Instance.gameState == GameState.Arena && Time.timeScale > 0, 600);
            return ggm;
        }

        /// <summary>Starts the fight as the level does once ready, in close combat when asked.</summary>
        internal static void Fight(bool closeCombat)
        {
            GameManager.Instance.gameState = GameState.Arena;
            GameManager.Instance.closeCombatModeOn = closeCombat;
            Engine.Run(5);
        }

        /// <summary>The player's sword, in a swing, touches the boss.</summary>
        internal static void SwordHit()
        {
            var sword = Player.transform.Find("SwordColliderTest").gameObject;
            sword.SendMessage("OnTriggerEnter", Boss.GetComponent<Collider>());
            GameEventManager.SwordHitActive(Player.gameObject);
            Engine.Step();
            sword.SendMessage("OnTriggerExit", Boss.GetComponent<Collider>());
        }

        static GameObject Part(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        // A pawn's animator holds these states of its controller, each known by the hash HashManager holds for it.
        static Animator Model(GameObject pawn, params string[] states)
        {
            var model = Part(pawn, "Model");
            var animator = model.AddComponent<Animator>();
            foreach (var state in states) animator.AddState(state).fullPathHash = Animator.StringToHash(state);
            model.AddComponent<PawnAnimEventHandler>();
            model.AddComponent<PawnRootMotionController>();
            pawn.AddComponent<CharacterController>();
            pawn.AddComponent<NavMeshAgent>();
            pawn.AddComponent<ImpulseReceiver>();
            return animator;
        }

        static void BuildPlayer(EDamage swordDamage)
        {
            var go = new GameObject("Player") { tag = "Player" };
            // Idle, the gun drawn, the sword prepared.
            var animator = Model(go, "NormalIdle", "GunUnsheathe", "GunIdle", "SwordAttackPrepare");
            animator.AddTransition("NormalIdle", "GunUnsheathe", "UnsheatheGun");
            animator.AddTransition("GunUnsheathe", "GunIdle");
            animator.AddTransition("GunIdle", "SwordAttackPrepare", "TSwordAttackPrepare");
            // Before the pawn: its RequireComponent would add a plain Damageable, which destroys the player at 0 HP.
            go.AddComponent<PawnDamageable>();
            go.AddComponent<PlayerPawn>().model = animator.gameObject;
            var controller = go.AddComponent<PlayerPawnController>();
            controller.dodgeIndicatorPrefab = DodgeIndicatorPrefab();
            controller.closeCombatTriggerIndicatorGo = new GameObject("CloseCombatTrigger");
            go.AddComponent<PlayerPawnStateController>();
            var sword = Part(go, "SwordColliderTest");
            sword.AddComponent<HitResolver>().hitProperties = new HitProperties { type = HitProperties.EHitType.Sword, hitDamage = swordDamage, isKnockdown = true };
            sword.AddComponent<SwordCollisionsHandler>();
        }

        // The dodge indicator prefab: its quads and projectors, as DodgeIndicator finds them.
        static GameObject DodgeIndicatorPrefab()
        {
            var root = new GameObject("DodgeIndicator");
            foreach (var path in new[] { "Quads/QuadCircles/CircleGrey", "Quads/QuadCircles/CircleRed", "Quads/QuadCircles/CircleBlue", "Quads/QuadDodge",
                "Projectors/CircleGrey", "Projectors/CircleRed", "Projectors/CircleBlue", "Projectors/ProjDodge" })
            {
                GameObject parent = root;
                foreach (var name in path.Split('/'))
                    parent = parent.transform.Find(name)?.gameObject ?? Part(parent, name);
                if (path.StartsWith("Quads")) parent.AddComponent<MeshRenderer>();
                else parent.AddComponent<Projector>().material = new Material(Shader.Find("Projector"));
            }
            root.AddComponent<DodgeIndicator>();
            return root;
        }

        static void BuildBoss(int[] phaseHps)
        {
            var phases = ScriptableObject.CreateInstance<BossFightPhases>();
            phases.phases = new List<BossFightPhase>();
            foreach (int phaseHp in phaseHps)
            {
                var container = ScriptableObject.CreateInstance<BossPhaseLawContainer>();
                container._normalBossPhase = new LawPhase();
                container._closeModeBossPhase = new LawPhase();
                phases.phases.Add(new BossFightPhase(container) { phaseHp = phaseHp });
            }
            new GameObject("BossFightPhases").AddComponent<SetBossFightPhases>().bossFightPhases = phases;

            var go = new GameObject("Law") { tag = "Boss" };
            // Idle, and a knock-down: falling, lying on the ground.
            var animator = Model(go, "NormalIdle", "SGroundHit", "SGroundIdle");
            animator.AddTransition("NormalIdle", "SGroundHit", "THitGround");
            animator.AddTransition("SGroundHit", "SGroundIdle");
            var model = animator.gameObject;
            Part(model, "LeftHandLookController").AddComponent<HeadLookController>();
            foreach (var name in new[] { "VFX_Law_WeaponCharge_Gun", "VFX_Law_WeaponCharge_Stick" })
            {
                var charge = Part(model, name).AddComponent<VFXWeaponCharge>();
                charge.center = charge.gameObject;
                charge.innerGlowParticles = charge.outerGlowParticles = charge.collapsingParticles = charge.gameObject.AddComponent<ParticleSystem>();
            }
            Part(model, "VFX_Law_Stick").AddComponent<VFXLawStick>();
            Part(model, "Body").AddComponent<GuardianRenderer>();
            var pawn = go.AddComponent<AIPawn>();
            pawn.model = model;
            pawn.pawnName = "Law";
            go.AddComponent<NPCLawPawnController>();
            go.AddComponent<NPCLawPawnStateController>();
            go.AddComponent<PawnDamageable>();
            // Law's trees, in part: the phase check, and the hit reaction.
            go.AddComponent<BehaviorTree>().RootTask = new ACheckBossFightPhase();
            var hit = new SharedObject { Name = "hitInfo" };
            go.AddComponent<BehaviorTree>().RootTask = new Sequence { children = { new CIsHit { hitInfoRef = hit }, new APlayHit { hitInfo = hit } } };
            foreach (var tree in go.GetComponents<BehaviorTree>()) tree.RestartWhenComplete = true;
        }

        // The trees' sequence: runs its children in turn while they succeed.
        class Sequence : Composite
        {
            int index;
            TaskStatus last;
            public override void OnStart() { index = 0; last = TaskStatus.Success; }
            public override int CurrentChildIndex() => index;
            public override bool CanExecute() => index < children.Count && last == TaskStatus.Success;
            public override void OnChildExecuted(TaskStatus status) { last = status; index++; }
        }
    }
}
