using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Version of this build and the scenes it holds, kept in Resources/BuildVersion.
/// </summary>
public class BuildVersion : ScriptableObject
{
    public List<string> scenesList = new List<string>();
    public string bundleVersion = "1.0";
    public int appVersionBuild;

    private static BuildVersion _instance;

    public static BuildVersion GetInstance()
    {
        if (_instance == null)
        {
            _instance = Resources.Load<BuildVersion>("BuildVersion");
        }
        return _instance;
    }

    /// <summary>
    /// The bundle version followed by the build number, e.g. "1.0.12".
    /// </summary>
    public string GetBundleVersionFull()
    {
        return bundleVersion + "." + appVersionBuild;
    }
}
