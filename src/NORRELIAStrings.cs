/// <summary>
/// Central table of runtime string keys: boss identifiers, Unity layer and tag names, nav-mesh area
/// names, a pool container name, and names of colliders, locators and bones inside model
/// hierarchies. The boss names, TGrabSuccess and the projectile resource path are compile-time
/// constants, while the rest are static read-only fields. Layer, tag and area values are matched
/// against names defined in the Unity project by exact string, so spelling and case must agree with
/// those definitions.
/// </summary>
public static class NORRELIAStrings
{
    #region BOSSES SPECIFIC
    /// <summary>
    /// Constants are fixed into calling code when it compiles, so changing a value here takes
    /// effect in other assemblies only after they are rebuilt.
    /// </summary>
    public const string bossBernard     = "Bernard";
    public const string bossNemesis     = "Nemesis";
    public const string bossFather      = "Father";
    public const string bossWing        = "Wing";
    public const string bossLaw         = "Law";
    public const string bossWise        = "Wise";
    public const string bossMaze        = "Maze";
    public const string bossHorn        = "Horn";
    public const string bossScale       = "Scale";
    public const string bossMothership  = "Mothership";
    public const string bossChallenger  = "Challenger";
    public const string bossMothershipDrone = "MothershipDrone";
    public const string bossAvenger     = "Avenger";
    public const string bossVoice       = "Voice";
    public const string bossHornTurret  = "HornTurret";
    #endregion

    //GSC

    public const string TGrabSuccess = "TGrabSuccess";

    /// <summary>
    /// This path is relative to a Resources folder and has no file extension, which is the form
    /// Resources.Load expects.
    /// </summary>
    public const string projectileTrailColliderPrefabResourcePath = "SPE/ProjectileTrailCollider";

    #region Unity Layer Strings

    // Be wary that these strings need to be all in sync with the tags in the Unity Editor

    public static readonly string layerDefault = "Default";
    public static readonly string layerPlayerCharController = "PlayerCharController"; // Distance to boss raycast
    public static readonly string layerNPCCharController = "NPCCharController";
    /// <summary>
    /// "Player" is also the value of tagPlayer, but layers and tags are separate lists in Unity,
    /// and each value is matched only against its own list.
    /// </summary>
    public static readonly string layerPlayer = "Player";
    public static readonly string layerNPC = "NPC";
    public static readonly string layerSword = "Sword"; // NOT USED FOR NOW
    /// <summary>
    /// The field name and the value differ ("ProjectileNPC"), so look for the value when finding
    /// this layer in the project settings.
    /// </summary>
    public static readonly string layerProjectile = "ProjectileNPC"; // NOT USED FOR NOW
    public static readonly string layerProjectileMC = "ProjectileMC"; // NOT USED FOR NOW
    public static readonly string layerDodgeable = "Dodgeable"; // NOT USED FOR NOW
    public static readonly string layerTrail = "Trail"; // NOT USED FOR NOW
    public static readonly string layerBreakableGPE = "BreakableGPE";
    public static readonly string layerBreakableFragment = "BreakableFragment";
    public static readonly string layerRender_ExcludeFromTopView = "Render_ExcludeFromTopView";
    public static readonly string layerFloor = "Floor";
    public static readonly string layerPawnOnly = "PawnOnly";
    public static readonly string layerPhysicCast = "PhysicCast";
    public static readonly string layerCameraPath = "CameraPath";
    public static readonly string layerInvisible = "Invisible";
    public static readonly string layerNPCSide = "NPCSide";
    public static readonly string layerPlayerTrigger = "PlayerTrigger";
    public static readonly string layerWater = "Water";

    //Navmesh
    public static readonly string[] walkableMCNavMeshLayers = {"Walkable", 
                                                                 "Edges", 
                                                                 "BreakableGpe",
                                                                 "AIBestPath",
                                                                 "PathState"};

    /// <summary>
    /// These are the same areas as walkableMCNavMeshLayers without "PathState". For all three
    /// arrays, readonly fixes only the array reference, so an element written by any caller is seen
    /// by every other user of the field.
    /// </summary>
    public static readonly string[] walkableArenaMCNavMeshLayers = {"Walkable",
                                                                    "Edges",
                                                                    "BreakableGpe",
                                                                    "AIBestPath"};

    /// <summary>
    /// Compared with the MC list this lacks "BreakableGpe" and "PathState", so an area mask built
    /// from these names leaves those two areas out.
    /// </summary>
    public static readonly string[] defaultWalkableNPCNavMeshLayers = {"Walkable",
                                                                    "Edges",
                                                                    "AIBestPath"};

    /// <summary>
    /// The single area names repeat values used in the arrays above. "BreakableGpe" differs in case
    /// from layerBreakableGPE's "BreakableGPE", because nav-mesh area names and physics layer names
    /// are separate lists compared as exact strings.
    /// </summary>
    public static readonly string navMeshBreakableGPELayer = "BreakableGpe";
    public static readonly string navMeshAIBestPathLayer = "AIBestPath";
    public static readonly string navMeshEdgesLayer = "Edges";
    public static readonly string navMeshWalkableLayer = "Walkable";
    /// <summary>
    /// Unlike the other area names this one contains a space, and it has to be written with that
    /// space when looked up.
    /// </summary>
    public static readonly string navMeshNotWalkableLayer = "Not Walkable";
    public static readonly string navMeshPathStateLayer = "PathState";

    public static readonly string ingameSequenceFreeSpaceNavMeshLayer = "IngameSequenceFreeSpace";
    #endregion

    #region Unity Tag Strings
    /// <summary>
    /// Tag values are checked against the project's tag list, and an object carries one tag,
    /// separate from its layer.
    /// </summary>
    public static readonly string tagPlayer = "Player"; // MC INDEXATION
    public static readonly string tagBoss = "Boss"; // BOSS INDEXATION
    public static readonly string tagTemporaryPlatform = "TemporaryPlatform"; // Temporary breakable Platform

    // BEZIER!!!!
    public static readonly string tagGameSequenceCameraBone   = "GameSequenceCameraBone";// NOT USED FOR NOW
    public static readonly string tagIGSCameraBone            = "IGSCameraBone";// NOT USED FOR NOW
    public static readonly string tagIGSContainer             = "IGSContainer";// NOT USED FOR NOW
    public static readonly string tagIGSMC                    = "IGSMC";// NOT USED FOR NOW
    public static readonly string tagIGSBoss                  = "IGSBoss";// NOT USED FOR NOW
    public static readonly string tagIGSCamera                = "IGSCamera";// NOT USED FOR NOW
    public static readonly string tagIGSActor                 = "IGSActor";// NOT USED FOR NOW

    public static readonly string tagBouncing               = "Bouncing"; // NOT USED ANYMORE

    public static readonly string tagVisibleRenderer        = "VisibleRenderer";

    // URP
    public static readonly string tagLevelSettings          = "LevelSettings";
    public static readonly string tagCombat2DReference      = "Combat2DReference";
    public static readonly string tagCameraArenaReference   = "CameraArenaReference";
    public static readonly string tagCameraArenaBossFakePosition = "CameraArenaBossFakePosition";
    public static readonly string tagCameraArenaScaleFuryFakePosition = "CameraArenaScaleFuryFakePosition";

    /// <summary>
    /// This is a GameObject name, not a tag, so it is compared against object names, which Unity
    /// does not require to be unique.
    /// </summary>
    public static readonly string goNameDuelsCamera = "DuelsCamera";

    #endregion

    #region Pawn Related Strings
    //Colliders
    public static readonly string pawnWeaponCollider = "WeaponCollider";
    public static readonly string pawnHeadCollider = "HeadCollider";
    public static readonly string pawnLeftHandCollider = "LeftHandCollider";
    public static readonly string pawnRightHandCollider = "RightHandCollider";

    public static readonly string projectileHitCollider = "HitCollider";

    //Pool
    public static readonly string poolManagerContainer = "Pool Container";

    //MC
    public static readonly string mcSwordColliderPath = "SwordColliderTest";
    public static readonly string locatorGunMuzzle = "loc_GunMuzzle";
    /// <summary>
    /// The side-specific locators put "r" or "l" between "loc_" and "GunMuzzle", so a lookup for
    /// locatorGunMuzzle does not find them.
    /// </summary>
    public static readonly string locatorGunMuzzleR = "loc_r_GunMuzzle";
    public static readonly string locatorGunMuzzleL = "loc_l_GunMuzzle";

    //Common
    public static readonly string boneHead = "bn_Head";
    public static readonly string boneCamera = "bn_Camera";
    /// <summary>
    /// Bone names share the "bn_" prefix while locators use "loc_". Both are exact object names in
    /// a model's hierarchy.
    /// </summary>
    public static readonly string boneRoot = "bn_Root";
    public static readonly string boneFocus = "bn_Focus";
    #endregion
}
