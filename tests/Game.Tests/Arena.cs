using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>A boss level's arena as its scene holds it (the start's builder of Law's scene): the game manager, the player and the boss, Law.</summary>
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
            // Loaded by itself, the level starts at its arena.
            Engine.SceneContents["Law"] = () => { build(); Object.FindObjectOfType<GameManager>().initialGameState = GameState.Arena; more?.Invoke(); };
            SceneManager.LoadScene("Law");
            Engine.Step();
        }

        /// <summary>Gives the level scene (the start's builder, with these values) and the scenes it loads their objects, for whoever loads it.</summary>
        internal static void Scene(EDamage swordDamage, params int[] phaseHps)
        {
            Engine.SceneContents["LoadingScene"] = Scenes.LoadingScene;
            Engine.SceneContents["Law"] = () => Scenes.Law(swordDamage, phaseHps);
            Engine.SceneContents["InGameUI"] = Scenes.InGameUI;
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
            Engine.RunUntil(() => GameManager.IsAvailable() && GameManager.Instance.gameState == GameState.Arena && GameManager.Instance.gameSubState == GameSubState.Normal, 600);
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
    }
}
