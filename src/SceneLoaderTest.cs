/*
 * On a GUI button, the L key or the active input device's Action1 press, loads a scene setup. The
 * first listed scene replaces the loaded scenes, and each other scene loads additively in its own
 * coroutine. It then waits for every load, posts post-load steps 0 and 1 one frame apart, and
 * waits until nbStuffWaiting reaches 0. The object survives the scene change, so its coroutines
 * keep running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using InControl;

public class SceneLoaderTest : MonoBehaviour
{
	/// <summary>
	/// This public static count is not changed here; after the post-load steps, the load coroutine
	/// waits for it to reach 0.
	/// </summary>
	public static int nbStuffWaiting = 0;

	public SceneSetupData sceneSetupDataToLoad;
	int nbLoadingScene = 0;

	private static int nbPostLoadStep = 2;

	void Update () {

		InputDevice inputDevice = InputManager.ActiveDevice;

		if (inputDevice.Action1.WasPressed)
		{
			StartCoroutine(LoadLevelSetup());
		}

		if (Input.GetKeyDown (KeyCode.L))
		{
			StartCoroutine(LoadLevelSetup());
		}
	}

	void OnGUI()
	{
		GUI.Label (new Rect (50, 20, 1000, 30), "Press L on keyboard or X on ps4 gamepad to load next level", GUI.skin.GetStyle ("Label"));
		
		if( GUILayout.Button("Begin Load") ) 
		{
			StartCoroutine(LoadLevelSetup());
		}
	}

	IEnumerator LoadLevelSetup()
	{
		DontDestroyOnLoad(this.gameObject);

		if( sceneSetupDataToLoad && sceneSetupDataToLoad.sceneDataList.Count > 0 )
		{
			SceneData sd = sceneSetupDataToLoad.sceneDataList[0];
			AsyncOperation loadingOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sd.GetLoaderPath());
			
			for(int i=1; i<sceneSetupDataToLoad.sceneDataList.Count; i++)
			{
				sd = sceneSetupDataToLoad.sceneDataList[i];

				StartCoroutine(LoadNextScene(sd.GetLoaderPath(), UnityEngine.SceneManagement.LoadSceneMode.Additive));
			}

			yield return loadingOp;

			while(nbLoadingScene > 0 )
			{
				yield return null;
            }

            int step = 0;
			while (step < nbPostLoadStep )
			{
				GameEventManager.PostLoad(step);
                yield return null;
                step++;
			}
			while (nbStuffWaiting > 0)
			{
				yield return null;
			}
		}

		yield return null;
	}

	IEnumerator LoadNextScene( string sceneName, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode )
	{
		nbLoadingScene ++;
		AsyncOperation loadingLevel = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
		
		yield return loadingLevel;
		nbLoadingScene --;
	}
}
