/// <summary>
/// Holds editor-side asset locations as static read-only strings: character model and prefab
/// folders, animator and actor names, and project paths to prefabs, models, materials, settings
/// assets and folders. Entries beginning with "Assets/" are full project-relative paths. modelDir
/// and prefabDir end in a slash, so they read as prefixes for longer paths.
/// MCDodgeGhostModelPrefabPath is a hierarchy path inside a prefab rather than an asset path.
/// </summary>
public static class NORRELIAEditorStrings
{
    // NEW RIG
    public static readonly string modelDir = "Characters/";
    /// <summary>
    /// Appending one of the folder names below gives a subfolder path, e.g. "ValsaVex/Characters/"
    /// + MCPrefabDirName gives "ValsaVex/Characters/MC", the folder that
    /// MCDodgeGhostAnimatorControllerFullPath also sits under.
    /// </summary>
    public static readonly string prefabDir = "ValsaVex/Characters/";

    public static readonly string MCPrefabDirName       = "MC";
    public static readonly string NPCPrefabDirName      = "NPC";
    
    // NEW RIG SETUP
    //IGS
    public static readonly string MCMecanim   = "MC Mecanim";
    public static readonly string NPCMecanim  = "NPC Mecanim";
    public static readonly string CamMecanim  = "Camera Mecanim";
    public static readonly string MCActor     = "MC Actor";
    public static readonly string NPCActor    = "NPC Actor";
    public static readonly string CamActor    = "Camera Actor";
    //IGS

    public static readonly string SwordColliderTestPrefabFullPath   = "Assets/ValsaVex/Resources/Colliders/SwordColliderTest.prefab";
    public static readonly string SwordTrailPrefabFullPath          = "Assets/Resources/SwordTrail.prefab";
    public static readonly string MCHairTrailModelFullPath          = "Assets/Characters/MainCharacter/MC-HairTail.FBX";

    public static readonly string MCDodgeGhostAnimatorControllerFullPath    = "Assets/ValsaVex/Characters/MC/Animators/MCDodgeGhostAnimator.controller";
    /// <summary>
    /// This is a slash-separated child path resolved from the MC prefab's root transform, and its
    /// last segment equals MCDodgeVFXsTransformName.
    /// </summary>
    public static readonly string MCDodgeGhostModelPrefabPath               = "MC_Main2/VFX/DodgeVFXs"; // path relative to mcPrefab.transform
    public static readonly string MCDodgeVFXsTransformName                  = "DodgeVFXs";
    
    public static readonly string MCDodgeGhostMaterialFullPath              = "Assets/VFX/Materials/Dodge/MC_Dodge_Ghost.mat";

    public static readonly string MCMuzzleVFXPrefabFullPath                 = "Assets/ValsaVex/Resources/Projectiles/MuzzleVfx.prefab";
    public static readonly string MCMuzzleVFXChargePrefabFullPath = "Assets/ValsaVex/Resources/Projectiles/MuzzleVfxCharge.prefab";
    /// <summary>
    /// Holds the same value as NORRELIAStrings.locatorGunMuzzle, so changing one without the other
    /// makes them name different objects.
    /// </summary>
    public static readonly string MCMuzzleParentTransformName               = "loc_GunMuzzle";

    public static readonly string MCModelPath                               = "Assets/ValsaVex/Characters/MC/MC_Main2.fbx";

    public static readonly string MotherShipDronePrefabPath = "Assets/ValsaVex/Characters/NPC_12_TheMotherShip/Drone/NPC_MothershipDrone_Evolution.prefab";
    public static readonly string MotherShipDroneModelPath = "Assets/ValsaVex/Characters/NPC_12_TheMotherShip/Drone/NPC_TheMothership_Drone.fbx";

    public static readonly string HornTurretPrefabPath = "Assets/ValsaVex/Characters/NPC_11_TheHorn/Tourelle/NPC_HornTurret_Evolution.prefab";
    public static readonly string HornTurretModelPath = "Assets/ValsaVex/Characters/NPC_11_TheHorn/Tourelle/NPC_HornTurret.fbx";

    public static readonly string BernardModelPath = "Assets/ValsaVex/Characters/NPC_Bernard/NPC_Bernard.fbx";

    public static readonly string charactersFolder       = "Assets/ValsaVex/Characters";
    /// <summary>
    /// This regular-expression pattern captures folder-name prefixes such as "NPC_12_The" in
    /// "NPC_12_TheMotherShip". It requires exactly two digits between "NPC_" and "_The", so a
    /// folder like "NPC_Bernard" does not match.
    /// </summary>
    public static readonly string charactersFolderRegex = @"(NPC_\d\d_The)";
    public static readonly string vfxBasePath = "Assets/ValsaVex/VFX/SPE_Resources";

    public static readonly string igsSetupSettingsPath   = "Assets/ValsaVex/IngameSequences/GeneralSettings/Setup/IGSSetupsettings.asset";
    public static readonly string igsRuntimeSettingsPath = "Assets/ValsaVex/IngameSequences/GeneralSettings/RuntimeSettings/IGSRuntimeSettings.asset"; 

    public static readonly string bezierCurvesFolder = "Assets/ValsaVex/ScriptableObjects/BezierCurves";
}
