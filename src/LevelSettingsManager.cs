/*
 * Picks the level settings asset once at Init. A LevelSettings component on a tagged scene object
 * wins. Otherwise a Resources asset named after the scene boss's pawnName is used, and failing
 * that the "Generic" one.
 */
using UnityEngine;

public class LevelSettingsManager : UnitySingleton<LevelSettingsManager> {

    private static readonly string levelSettingsPath = "LevelSettings/";
    private static readonly string levelSettingsSuffix = "LevelSettings";

    public LevelSettingsScriptableObject currentLevelSettings { get; set; }

    public override void Init() {
        base.Init();
        AIPawn bossPawn = UnitySingleton<PawnManager>.Instance.GetSceneBossPawn();
        if(bossPawn != null) {
            currentLevelSettings = GetLevelSettingsFor(bossPawn.pawnName);
        }
        // Also reached when the scene has no boss pawn, which is how a scene without a boss gets
        // the generic settings.
        if(currentLevelSettings == null) {
            currentLevelSettings = GetLevelSettingsFor( "Generic" );
            if(currentLevelSettings == null) {
                Debug.LogWarning( "No level settings set. Check settings of " + this);
            }
        }
    }


    /// <summary>
    /// With no tagged object and bossName "Boss", the path is "LevelSettings/BossLevelSettings",
    /// with "LevelSettings/GenericLevelSettings" as the fallback. When a tagged object exists,
    /// bossName is ignored and every call returns that object's asset.
    /// </summary>
    private LevelSettingsScriptableObject GetLevelSettingsFor( string bossName ) {
        LevelSettingsScriptableObject retSO = null;

        GameObject go = GameObject.FindGameObjectWithTag( NORRELIAStrings.tagLevelSettings );
        if(go==null) {
            string pathName = levelSettingsPath + bossName + levelSettingsSuffix;
            retSO = Resources.Load<LevelSettingsScriptableObject>( pathName );
            if(retSO == null) {
                string genericPathName = levelSettingsPath + "Generic" + levelSettingsSuffix;
                retSO = Resources.Load<LevelSettingsScriptableObject>( genericPathName );
                if(retSO == null) {
                    Debug.LogError( "Level settings not found in scene and at path " + pathName );
                }
            }
        } else {
            LevelSettings levelSettings = go.GetComponent<LevelSettings>();
            retSO = levelSettings.levelSettings;
        }

        return retSO;
    }
}
