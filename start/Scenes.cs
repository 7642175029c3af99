// The objects of the scenes the start loads, as the scene assets held them.
using UnityEngine;

public static class Scenes
{
    /// <summary>The build's scene list, and the builders of the scenes the host creates.</summary>
    public static void Register()
    {
        Engine.BuildScenes.AddRange(new[] { "SplashScreens", "ScenesMenu", "EngagementScreen", "LoadingScene", "InGameUI", "EndSpeedrunMenu" });
        Engine.SceneContents["SplashScreens"] = SplashScreens;
    }

    /// <summary>SplashScreens: the splash object and its animator, whose splash states carry SplashScreenState.</summary>
    public static void SplashScreens()
    {
        var go = new GameObject("SplashScreen");
        go.AddComponent<SplashScreen>();
        var animator = go.AddComponent<Animator>();
        var last = ScriptableObject.CreateInstance<SplashScreenState>();
        last.lastScreen = true;
        var exit = ScriptableObject.CreateInstance<SplashScreenState>();
        exit.isExitState = true;
        exit.skipable = false;
        animator.AddState("Logo", ScriptableObject.CreateInstance<SplashScreenState>()).length = 3f;
        animator.AddState("Studio", last).length = 3f;
        animator.AddState("Exit", exit);
        animator.AddTransition("Logo", "Studio", "Skip");
        animator.AddTransition("Logo", "Studio");
        animator.AddTransition("Studio", "Exit", "Skip");
        animator.AddTransition("Studio", "Exit");
    }
}
