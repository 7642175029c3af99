/*
 * Asset holding shared prefabs and per-boss setups, looked up by boss name.
 */
using System;
using UnityEngine;

public class IGSSetupSettings : ScriptableObject
{
    public GameObject mcPrefab;
    public GameObject mcFSPrefab;
    public GameObject camPrefab;
    public IGSBossSetupSettings[] settings;

    /// <summary>
    /// Returns the first entry whose name matches exactly, else null.
    /// </summary>
    public IGSBossSetupSettings GetBossSetup(string bossName)
    {
        foreach (IGSBossSetupSettings cfg in settings)
        {
            if (String.Equals(cfg.bossName, bossName))
                return cfg;
        }
        return null;
    }

    public GameObject GetMCPrefab(string forBossName)
    {
        // Enum.Parse throws for names not in CharacterName.
        var ch = (CharacterName)Enum.Parse(typeof(CharacterName), forBossName);
        // Only Mothership uses mcFSPrefab.
        if (ch == CharacterName.Mothership)
            return mcFSPrefab;
        return mcPrefab;
    }

}
