/*
 * Loads a level made of several scenes and then runs a post-load phase. The first scene in the
 * setup list replaces whatever is loaded, and the rest load additively in parallel coroutines
 * tracked by a counter. Once all of them finish, PostSetup raises numbered PostLoad events, one
 * per frame. It then waits for the static pending-work counter to reach zero before clearing the
 * in-progress flag. With testLoading on, a key, a gamepad button or an on-screen button starts the
 * load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoadManager : UnitySingleton<LevelLoadManager> {

    /// <summary>
    /// Static and public, so other code can raise it to hold the post-load phase open; PostSetup
    /// clears loadingInProgress only once this is zero or below.
    /// </summary>
    public static int nbStuffWaiting = 0;

    public bool testLoading;

    public SceneSetupData sceneSetupDataToLoad;

    /// <summary>
    /// Each LoadSceneAsync coroutine increments this before starting and decrements it when its
    /// load completes, so zero means every additive scene is in.
    /// </summary>
    private int nbLoadingScene = 0;

    /// <summary>
    /// True from the start of LoadLevelSetup until PostSetup ends; while true, OnLevelSetupStart
    /// does nothing, so the post-load phase is not started a second time during a load.
    /// </summary>
    private bool loadingInProgress = false;

    /// <summary>
    /// With 2, PostLoad receives step 0 and then step 1, each on a separate frame.
    /// </summary>
    private static int nbPostLoadStep = 2;

    public override bool IsDontDestroyOnLoad() {
        return true;
    }

    void Update() {
        if(sceneSetupDataToLoad == null || !testLoading){
            return;
        }

        var inputDevice = InControl.InputManager.ActiveDevice;
        if (inputDevice.Action1.WasPressed) {
            StartCoroutine(LoadLevelSetup());
        }

        if(Input.GetKeyDown(KeyCode.L)){
            StartCoroutine(LoadLevelSetup());
        }
    }

    void OnGUI() {
        if(sceneSetupDataToLoad == null || !testLoading){
            return;
        }
        GUI.Label(new Rect(50, 20, 1000, 30), "Press L on keyboard or X on ps4 gamepad to load next level", GUI.skin.GetStyle("Label"));
        if(GUILayout.Button("Begin Load")){
            StartCoroutine(LoadLevelSetup());
        }
    }

    public void OnLevelSetupStart() {
        if(!loadingInProgress){
            StartCoroutine(PostSetup());
        }
    }

    private IEnumerator PostSetup() {
        yield return new WaitForEndOfFrame();
        int step = 0;
        while (step < nbPostLoadStep) {
            GameEventManager.PostLoad(step);
            yield return null;
            step++;
        }

        while (nbStuffWaiting > 0) {
            yield return null;
        }
        loadingInProgress = false;
    }

    private IEnumerator LoadLevelSetup() {
        // An unassigned asset or an empty list skips loading entirely, and loadingInProgress stays
        // unchanged.
        if (sceneSetupDataToLoad && sceneSetupDataToLoad.sceneDataList.Count > 0) {
            loadingInProgress = true;
            /// Load above infra+option scene first
            var sd = sceneSetupDataToLoad.sceneDataList[0];
            // The single-mode load of the first scene is started before the additive ones, so it
            // does not unload them.
            AsyncOperation loadingOp = SceneManager.LoadSceneAsync(sd.GetLoaderPath());
            for (int i = 1; i < sceneSetupDataToLoad.sceneDataList.Count; ++i) {
                sd = sceneSetupDataToLoad.sceneDataList[i];
                StartCoroutine(LoadSceneAsync(sd.GetLoaderPath(), LoadSceneMode.Additive));
            }
            // Waits first for the main scene and then polls the counter, because the additive
            // loads run in their own coroutines.
            yield return loadingOp;
            while (nbLoadingScene > 0) {
                yield return null;
            }
            StartCoroutine(PostSetup());
        }
        yield return null;
    }

    private IEnumerator LoadSceneAsync(string sceneName, LoadSceneMode loadSceneMode) {
        nbLoadingScene++;
        AsyncOperation loadingLevel = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
        yield return loadingLevel;
        nbLoadingScene--;
    }
}
