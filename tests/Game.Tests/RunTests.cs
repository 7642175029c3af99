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
            ggm._levels = Resources.Load<LevelsData>("Levels/LevelsData");
            go.SetActive(true);
            Engine.Run(3);
            return ggm;
        }

        // A level scene: its game manager and the handlers of its path and arena states.
        static void LevelScene()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            foreach (var state in new[] { GameState.Path, GameState.Arena })
            {
                var handler = new GameObject(state.ToString());
                handler.AddComponent<GameStateHandler>().activeGameState = state;
                new GameObject(state + "Content").transform.SetParent(handler.transform);
            }
        }

        [Fact]
        public void PracticeRunLoadsThroughTheLoadingSceneToTheLevelInItsArenaState()
        {
            Engine.SceneContents["Law"] = LevelScene;
            var ggm = MenuScene();

            ggm.StartPractice("LAW", GameDifficulty.Medium);

            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 60));
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 300));
            Assert.True(Engine.RunUntil(() => UnitySingleton<GameManager>.Instance.gameState == GameState.Arena, 300));
            Assert.Equal(GameMode.Practice, ggm.CurrentGameMode);
            Assert.True(GameObject.Find("Arena").transform.GetChild(0).gameObject.activeSelf);
            Assert.False(GameObject.Find("Path").transform.GetChild(0).gameObject.activeSelf);
        }
    
        [Fact]
        public void StoryRunStartsTheLevelAtItsInitialStateAndAdvancesOnRequest()
        {
            Engine.SceneContents["Law"] = () =>
            {
                LevelScene();
                Object.FindObjectOfType<GameManager>().initialGameState = GameState.Path;
            };
            var ggm = MenuScene();

            ggm.NewGame(GameMode.Story, GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 400));
            var gm = UnitySingleton<GameManager>.Instance;
            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Path, 300));

            GameEventManager.RequestChangeGameState(GameState.Arena);

            Assert.True(Engine.RunUntil(() => gm.gameState == GameState.Arena, 600));
            Assert.True(GameObject.Find("Arena").transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(GameState.Arena, ggm.CurrentGameData._currentGameState);
        }

        [Fact]
        public void BackInTheMainMenuAfterALevelTheLoadingEndsSoContinueLoadsTheLevelAgain()
        {
            Scenes.Register();
            Engine.SceneContents["Law"] = LevelScene;
            SceneManager.LoadScene("ScenesMenu");
            Engine.Run(3);
            var ggm = UnitySingleton<GlobalGameManager>.Instance;
            ggm.NewGame(GameMode.Story, GameDifficulty.Medium);
            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "Law", 400));

            ggm.GoToMainMenu();

            Assert.True(Engine.RunUntil(() => ggm.LoadingState == LoadingState.LevelReady && SceneManager.GetActiveScene().name == "ScenesMenu", 400));
            ggm.Continue();
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Law", 400));
        }
    }
}
