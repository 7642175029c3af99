using UnityEngine;
using UnityEngine.SceneManagement;

// This script is used in the PRELOAD scene. Editor round trip work best with it.

public class LevelSetup : MonoBehaviour {
	
	public SceneSetupData sceneSetupData;

	void Awake()
	{
		LogScenes();
	}

	/// <summary>
	/// Start signals LevelLoadManager after every Awake in the scene has run.
	/// </summary>
	void Start () {

		LogScenes();
		LevelLoadManager.Instance.OnLevelSetupStart();
	}

	void LogScenes()
	{
		for( int i=0; i<SceneManager.sceneCount; i++ )
		{
		}
	}
}
