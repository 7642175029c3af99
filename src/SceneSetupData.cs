/*
 * Serializable scene entries, grouped as a list in an asset.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SceneData
{
	public string path;					// Scene path, including extension,
	public bool isActive;
	public bool isLoaded;
	public string guid;					// UID of the scene

	public string GetLoaderPath()
	{
		// Strips the Assets/ prefix and the .unity extension for loading; for example,
		// Assets/Levels/A.unity becomes Levels/A.
		return path.Replace("Assets/", string.Empty).Replace(".unity", string.Empty);
	}
}

public class SceneSetupData : ScriptableObject {
	
	public List<SceneData> sceneDataList;

}
