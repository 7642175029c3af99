/*
 * Follows whole runs through scene loading. Practice and story runs go from the menu through the
 * loading scene into Law, the story path reaches the intro and the arena, and Law's death leads on
 * to the next level with its progress saved. It also covers the main menu round trip and a reload
 * on a difficulty change. Each test waits on GlobalGameManager.LoadingState, the active scene and
 * GameManager.gameState with bounded RunUntil frame counts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class RunTests : World
    {
        // The menu scene's global manager, with the levels of the build.
        static GlobalGameManager MenuScene()
        {
            var go = new GameObject("GlobalGameManager");
            go.SetActive(false);
            var ggm = go.AddComponent<GlobalGameManager>();
            // The levels come from the build's LevelsData resource and not from an in-memory list,
            // so real level ids such as LAW and MOTHERSHIP resolve.
            ggm._levels = Resources.Load<LevelsData>("Levels/LevelsData");
            go.SetActive(true);
            Engine.Run(3);
            return ggm;
        }

        [Fact]
        public void PracticeRunLoadsThroughTheLoadingSceneToTheLevelInItsArenaState()
        {
            Arena.Scene(EDamage.Medium, 10);
            var ggm = MenuScene();

            ggm.StartPractice("LAW", GameDifficulty.Medium);

            // A practice start first passes through LoadingScene, then waits until the level is
            // ready and Law is active.
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 60));
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 300));
            Assert.True(Engine.RunUntil(() => UnitySingleton<GameManager>.Instance.gameState == GameState.Arena, 300));
            Assert.Equal(GameMode.Practice, ggm.CurrentGameMode);
            // Practice opens straight on the arena: the first child under Arena is active and the
            // one under Path is not.
            Assert.True(GameObject.Find("Arena").transform.GetChild(0).gameObject.activeSelf);
            Assert.False(GameObject.Find("Path").transform.GetChild(0).gameObject.activeSelf);
        }
    
        [Fact]
        public void StoryRunStartsLawOnItsPathWhoseEndLeadsThroughTheIntroToTheArenaFight()
        {
            Arena.Scene(EDamage.Medium, 10);
            var ggm = MenuScene();

            ggm.NewGame(GameMode.Story, GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 400));
            var gm = UnitySingleton<GameManager>.Instance;
            // A story run starts Law in its Path state with the boss object inactive.
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Path, 300));
            Assert.False(Arena.Boss.gameObject.activeInHierarchy);

            // Sending OnTriggerEnter with the player's collider acts as the player reaching the
            // end of the path.
            GameObject.Find("PathEnd").SendMessage("OnTriggerEnter", Arena.Player.GetComponent<Collider>());

            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Intro, 300));
            // The intro may take up to 1200 frames before the arena state is reached, which is
            // also recorded in the current game data.
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Arena, 1200));
            Assert.Equal(GameState.Arena, ggm.CurrentGameData._currentGameState);
            Assert.True(Engine.RunUntil(() => Arena.Boss.aiPawnController.currentPlayedPattern != null, 60));
        }

        [Fact]
        public void LawsDeathInAStoryRunLeadsThroughTheOutroAndThePathAfterToTheNextLevelSaved()
        {
            Arena.Scene(EDamage.Medium, 10);
            var build = Engine.SceneContents["Law"];
            // Wraps the registered Law scene builder so that the loaded GameManager starts
            // directly in Arena, skipping path and intro.
            Engine.SceneContents["Law"] = () => { build(); Object.FindObjectOfType<GameManager>().initialGameState = GameState.Arena; };
            var ggm = MenuScene();
            ggm.NewGame(GameMode.Story, GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => GameManager.IsAvailable() && GameManager.Instance.gameState == GameState.Arena && GameManager.Instance.gameSubState == GameSubState.Normal, 600));
            var gm = GameManager.Instance;

            // Skipping the phase must end the fight, so the boss dies and the level moves on to
            // Outro and then PostCombatPath.
            GameEventManager.SkipPhase();

            Assert.True(Engine.RunUntil(() => !Arena.Boss.isAlive, 200));
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Outro, 300));
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.PostCombatPath, 900));
            GameObject.Find("PostCombatPathEnd").SendMessage("OnTriggerEnter", Arena.Player.GetComponent<Collider>());
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Mothership", 300));
            // After the post-combat path the save points at MOTHERSHIP in its Path state.
            Assert.Equal("MOTHERSHIP", ggm.CurrentGameData._currentLevel);
            Assert.Equal(GameState.Path, ggm.CurrentGameData._currentGameState);
        }

        [Fact]
        public void BackInTheMainMenuAfterALevelTheLoadingEndsSoContinueLoadsTheLevelAgain()
        {
            Scenes.Register();
            SceneManager.LoadScene("ScenesMenu");
            Engine.Run(3);
            var ggm = UnitySingleton<GlobalGameManager>.Instance;
            ggm.NewGame(GameMode.Story, GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 400));

            ggm.GoToMainMenu();

            // Going to the main menu also runs a load that ends with LevelReady. After that,
            // Continue can load Law again.
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "ScenesMenu", 400));
            ggm.Continue();
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Law", 400));
        }

        [Fact]
        public void DifficultyChangeInALevelStartedWithoutAGameReloadsTheLevel()
        {
            Arena.Load(EDamage.Medium, 10);
            var ggm = UnitySingleton<GlobalGameManager>.Instance;
            Assert.True(Engine.RunUntil(() => GameManager.IsAvailable() && GameManager.Instance.gameState == GameState.Arena, 600));
            var gm = GameManager.Instance;
            // The level was loaded without starting a game, so there is no current game data.
            Assert.Null(ggm.CurrentGameData);

            // Setting the difficulty on a running level triggers a reload through LoadingScene
            // back into Law.
            gm.CurrentDifficulty = GameDifficulty.Hard;

            Assert.Equal(GameDifficulty.Hard, gm.CurrentDifficulty);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 60));
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 300));
        }
    }
}
