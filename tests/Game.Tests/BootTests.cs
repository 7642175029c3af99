using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BootTests : World
    {
        [Fact]
        public void SplashHoldsScenesMenuLoadedUntilClosedThenActivatesIt()
        {
            Scenes.Register();
            SceneManager.LoadScene("SplashScreens");
            Engine.Step();
            var splash = Object.FindObjectOfType<SplashScreen>();

            Assert.True(Engine.RunUntil(() => splash.CanSkip, 60));
            Engine.Run(30);
            Assert.Equal("SplashScreens", SceneManager.GetActiveScene().name);

            splash.Close();
            Engine.Run(2);
            Assert.Equal("ScenesMenu", SceneManager.GetActiveScene().name);
        }
    }
}
