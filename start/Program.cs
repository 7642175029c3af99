// The host's part: Unity would load the first scene of the build and run the player loop. Scenes are not
// assets here, so the scene builders below create the objects the game's code reads, then frames run.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main(string[] args)
    {
        int frames = 600;
        for (int i = 0; i < args.Length; i++)
            if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);

        Engine.Reset();
        Scenes.Register();
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[host] scene " + scene.name + " loaded (" + mode + ")");

        SceneManager.LoadScene("SplashScreens");
        for (int f = 0; f < frames && !Engine.QuitRequested; f++) Engine.Step();
        Console.WriteLine("[host] stopped after " + Time.frameCount + " frames" + (Engine.QuitRequested ? " (quit)" : ""));
        return 0;
    }
}
