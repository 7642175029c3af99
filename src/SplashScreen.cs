/*
 * Starts loading the next scene in the background as soon as the splash starts, but holds back its
 * activation until Close is called. CanSkip turns true once progress reaches 0.9, which is where
 * Unity stops a load whose activation isn't allowed, so callers can check it before calling Close.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : UnitySingleton<SplashScreen>
{
    bool _close;
    bool _canSkip;

    public string _nextScene = "ScenesMenu";
    public string _nextSceneXboxOne = "EngagementScreen";

    public bool CanSkip
    {
        get
        {
            return _canSkip;
        }
    }

    public override void Init()
    {
        base.Init();
    }

    void Start()
    {
        StartCoroutine(LoadNextScene());
    }

    string GetNextScene()
    {
        return _nextScene;
    }

    IEnumerator LoadNextScene()
    {
        AsyncOperation loadingLevel = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GetNextScene(), UnityEngine.SceneManagement.LoadSceneMode.Single);
        loadingLevel.allowSceneActivation = false;
        while (loadingLevel.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        _canSkip = true;

        while (!_close)
        {
            yield return new WaitForEndOfFrame();
        }

        // Only now can the load finish. Loading in Single mode replaces the splash scene.
        loadingLevel.allowSceneActivation = true;
        yield return loadingLevel;
    }

    public void Close()
    {
        _close = true;
    }
}
