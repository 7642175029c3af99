/*
 * Turns navmesh area names into bitmasks at Init and combines them into the area masks agents use
 * for queries. Each mask is a base set plus "temp" areas switched by three runtime flags, plus
 * "special" areas that separate flags add or remove. The temp flags start from inspector defaults
 * and are restored on game reset. Each change to them updates the activation of off-mesh links and
 * raises NavMeshAllowedAreasChanged; special-area changes raise it only on request.
 */
using UnityEngine;

public class NavMeshManager : UnitySingleton<NavMeshManager> {

    #region Private Fields

    private int _walkableMCNavMeshLayers = 0;

    private int _walkableArenaMCNavMeshLayers = 0;

    private int _defaultWalkableNPCNavMeshLayers = 0;

    private int _breakableGPELayer = 0;

    private int _edgesLayer = 0;

    private int _walkableLayer = 0;

    private int _pathStateLayer = 0;

    private int _ingameSequenceFreeSpaceNavMeshLayer = 0;

    /// <summary>
    /// The three temp flags gate tempWalkable1Layer/2Layer/3Layer; the first two also gate the fly
    /// and free-space masks.
    /// </summary>
    private bool temp3Allowed = false;

    private bool special1Exclude = false;

    private bool special1Include = false;

    private bool special2Include = false;

    private bool special2Exclude = false;

    private bool special3Include = false;

    private bool special4Include = false;

    /// <summary>
    /// Combined areas appear in several masks. "TempFly1Walkable2Walkable3" is in
    /// tempWalkable2Layer, tempWalkable3Layer and tempFly1Layer, so it is open when any matching
    /// flag allows it.
    /// </summary>
    private int tempWalkable1Layer = 0;

    private int tempWalkable2Layer = 0;

    private int tempFly1Layer = 0;

    private int tempFly2Layer = 0;

    private int tempWalkable3Layer = 0;

    private int tempIngameSequenceFreeSpaceNavMeshLayer1 = 0;

    private int tempIngameSequenceFreeSpaceNavMeshLayer2 = 0;

    /// <summary>
    /// Each exclude or include set holds its single area plus the combined one. excludeSpec1 covers
    /// both TempWalkable1ExclSpec1 and TempWalkable1ExclSpec1Spec2.
    /// </summary>
    private int excludeSpec1 = 0;

    private int excludeSpec2 = 0;

    private int includeSpec1 = 0;

    private int includeSpec2 = 0;

    private int includeSpec3 = 0;

    private int includeSpec4 = 0;

    #endregion Private Fields
    public bool defaultTempWalkable3Allowed;

    /// <summary>
    /// Captured once in Init; links created afterwards are not switched by UpdateOffmeshLinks.
    /// </summary>
    private OffMeshLink[] offmeshLinks;
    public bool defaultTempWalkable1Allowed = true;
    public bool defaultTempWalkable2Allowed = true;
    private bool temp1Allowed = true;
    private bool temp2Allowed = true;

    #region Public Properties

    public int walkableMCNavMeshLayers {
        get {
            // Uses the current player pawn, so the result changes with that pawn's game state as
            // well as with the flags.
            return _walkableMCNavMeshLayers | GetTempLayerMask(UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn());
        }
    }

    public int walkableArenaMCNavMeshLayers {
        get {
            return _walkableArenaMCNavMeshLayers | GetTempLayerMask(UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn());
        }
    }

    public int GetDefaultWalkableNPCNavMeshLayers(AIPawn boss)
    {
        // The temp areas are added only if the boss controller allows them; the controller's
        // additional layers are always ORed in.
        return (_defaultWalkableNPCNavMeshLayers | (boss.aiPawnController.CanGoOnTempNavmeshLayers() ? GetTempLayerMask(boss) : 0)) | (boss.aiPawnController.GetAdditionnalAuthorizedNavmeshLayers());
    }

    public int breakableGPELayer {
        get {
            return _breakableGPELayer;
        }
    }

    public int edgesLayer {
        get {
            return _edgesLayer;
        }
    }

    public int walkableLayer {
        get {
            return _walkableLayer;
        }
    }

    public int flyLayer {
        get {
            // Depends only on the temp flags, not on whether any pawn can fly.
            return (temp1Allowed ? tempFly1Layer : 0)
                | (temp2Allowed ? tempFly2Layer : 0);
        }
    }

    public int pathStateLayer {
        get {
            return _pathStateLayer;
        }
    }

    public int ingameSequenceFreeSpaceNavMeshLayer {
        get {
            return _ingameSequenceFreeSpaceNavMeshLayer | GetTempIngameSequenceFreeSpaceLayerMask();
        }
    }

    #endregion Public Properties

    #region Public Methods

    public override void Init() {
        _walkableMCNavMeshLayers = GetLayerMask(NORRELIAStrings.walkableMCNavMeshLayers);

        _walkableArenaMCNavMeshLayers = GetLayerMask(NORRELIAStrings.walkableArenaMCNavMeshLayers);

        _defaultWalkableNPCNavMeshLayers = GetLayerMask(NORRELIAStrings.defaultWalkableNPCNavMeshLayers);

        // C# keeps only the low five bits of an int shift count, so a negative area index sets bit
        // 31.
        _breakableGPELayer = 1 << (UnityEngine.NavMesh.GetAreaFromName(NORRELIAStrings.navMeshBreakableGPELayer));

        _edgesLayer = 1 << (UnityEngine.NavMesh.GetAreaFromName(NORRELIAStrings.navMeshEdgesLayer));

        _walkableLayer = 1 << (UnityEngine.NavMesh.GetAreaFromName(NORRELIAStrings.navMeshWalkableLayer));

        _ingameSequenceFreeSpaceNavMeshLayer = 1 << (UnityEngine.NavMesh.GetAreaFromName(NORRELIAStrings.ingameSequenceFreeSpaceNavMeshLayer));

        _pathStateLayer = 1 << (UnityEngine.NavMesh.GetAreaFromName(NORRELIAStrings.navMeshPathStateLayer));

        tempWalkable1Layer = 1 << (UnityEngine.NavMesh.GetAreaFromName("TempWalkable1")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly2Walkable1"));

        tempWalkable2Layer = 1 << (UnityEngine.NavMesh.GetAreaFromName("TempWalkable2")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Walkable2")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Walkable2Walkable3"));

        tempWalkable3Layer = 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Fly2Walkable3")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Walkable2Walkable3"));

        tempFly1Layer = 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Walkable2")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Fly2")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Fly2Walkable3")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Walkable2Walkable3"));

        tempFly2Layer = 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly2Walkable1")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Fly2")) | 1 << (UnityEngine.NavMesh.GetAreaFromName("TempFly1Fly2Walkable3"));

        // These exclude/include areas are first folded into the temp walkable masks so they follow
        // the temp flags like other temp areas. They are then grouped into the per-special sets
        // used by ApplySpecialAreas.
        int specialExcludeTempWalkable1 = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable1ExclSpec1");
        int specialExcludeTempWalkable2 = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable1ExclSpec2");
        int excludeSpec1Spec2Mask = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable1ExclSpec1Spec2");

        int specialIncludeTempWalkable1 = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable2InclSpec1");
        int specialIncludeTempWalkable2 = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable2InclSpec2");
        int includeSpec1Spec2Mask = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable2InclSpec1Spec2");

        int includeSpec3Mask = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable3InclSpec3");
        int includeSpec4Mask = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable3InclSpec4");
        int includeSpec3Spec4Mask = 1 << UnityEngine.NavMesh.GetAreaFromName("TempWalkable3InclSpec3Spec4");

        tempWalkable1Layer |= specialExcludeTempWalkable1 | specialExcludeTempWalkable2 | excludeSpec1Spec2Mask;
        tempWalkable2Layer |= specialIncludeTempWalkable1 | specialIncludeTempWalkable2 | includeSpec1Spec2Mask;
        tempWalkable3Layer |= includeSpec3Mask | includeSpec4Mask | includeSpec3Spec4Mask;

        excludeSpec1 = specialExcludeTempWalkable1 | excludeSpec1Spec2Mask;
        excludeSpec2 = specialExcludeTempWalkable2 | excludeSpec1Spec2Mask;
        includeSpec1 = specialIncludeTempWalkable1 | includeSpec1Spec2Mask;
        includeSpec2 = specialIncludeTempWalkable2 | includeSpec1Spec2Mask;
        includeSpec3 = includeSpec3Mask | includeSpec3Spec4Mask;
        includeSpec4 = includeSpec4Mask | includeSpec3Spec4Mask;

        tempIngameSequenceFreeSpaceNavMeshLayer1 = 1 << UnityEngine.NavMesh.GetAreaFromName("TempIngameSequenceFreeSpace1");

        tempIngameSequenceFreeSpaceNavMeshLayer2 = 1 << UnityEngine.NavMesh.GetAreaFromName("TempIngameSequenceFreeSpace2");

        // Must run before ResetVariables, because UpdateOffmeshLinks iterates this array and would
        // fail on null.
        offmeshLinks = FindObjectsOfType<OffMeshLink>();

        // Applies the inspector defaults and broadcasts the resulting allowed areas once every
        // mask is built.
        ResetVariables();

        base.Init();
    }
    private void Awake() {
        // Paired with the unsubscribe in OnDestroy so a destroyed instance no longer receives
        // resets.
        GameEventManager.OnGameReset += OnGameReset;
    }

    private void OnDestroy() {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    private void ResetVariables() {
        temp1Allowed = defaultTempWalkable1Allowed;
        temp2Allowed = defaultTempWalkable2Allowed;
        temp3Allowed = defaultTempWalkable3Allowed;

        UpdateOffmeshLinks();

        GameEventManager.NavMeshAllowedAreasChanged();
    }

    private void OnGameReset() {
        ResetVariables();
    }

    /// <summary>
    /// Fly areas are added only for an enemy whose controller can fly, and the path-state area only
    /// for a pawn not owned by the Arena state. A null pawn gets neither. Special areas are applied
    /// last, so an exclude removes areas the temp flags just added, and an include adds areas whose
    /// temp flag is off.
    /// </summary>
    public int GetTempLayerMask(Pawn pawn) {
        bool isEnemyFlying = (pawn != null && pawn.IsEnemy() && pawn.aiPawn.aiPawnController.CanFly());
        bool pathState = (pawn != null && pawn.gameStateOwner != GameState.Arena);

        int tempMask = 0;
        tempMask |= temp1Allowed ? tempWalkable1Layer : 0;
        tempMask |= temp2Allowed ? tempWalkable2Layer : 0;
        tempMask |= temp3Allowed ? tempWalkable3Layer : 0;
        tempMask |= (temp1Allowed && isEnemyFlying) ? tempFly1Layer : 0;
        tempMask |= (temp2Allowed && isEnemyFlying) ? tempFly2Layer : 0;
        tempMask |= pathState ? pathStateLayer : 0;

        ApplySpecialAreas(ref tempMask);

        return tempMask;
    }

    public int GetTempIngameSequenceFreeSpaceLayerMask() {
        int tempMask = 0;
        tempMask |= temp1Allowed ? tempIngameSequenceFreeSpaceNavMeshLayer1 : 0;
        tempMask |= temp2Allowed ? tempIngameSequenceFreeSpaceNavMeshLayer2 : 0;

        return tempMask;
    }

    /// <summary>
    /// Same temp and special handling as GetTempLayerMask, but starting from the walkable area and
    /// with no fly or path-state areas.
    /// </summary>
    public int GetDefaultGroundMask() {
        int tempMask = walkableLayer;
        tempMask |= temp1Allowed ? tempWalkable1Layer : 0;
        tempMask |= temp2Allowed ? tempWalkable2Layer : 0;
        tempMask |= temp3Allowed ? tempWalkable3Layer : 0;

        ApplySpecialAreas(ref tempMask);

        return tempMask;
    }

    /// <summary>
    /// Example: with temp1 on and special1Exclude set, the mask holds ExclSpec1, ExclSpec2 and
    /// ExclSpec1Spec2. Clearing excludeSpec1 leaves only ExclSpec2.
    /// </summary>
    private void ApplySpecialAreas(ref int mask) {
        if (special1Exclude) {
            mask &= ~excludeSpec1;
        }

        if (special1Include) {
            mask |= includeSpec1;
        }

        if (special2Exclude) {
            mask &= ~excludeSpec2;
        }

        if (special2Include) {
            mask |= includeSpec2;
        }

        if (special3Include) {
            mask |= includeSpec3;
        }

        if (special4Include) {
            mask |= includeSpec4;
        }
    }

    private void UpdateOffmeshLinks() {
        // Shift binds tighter than &, so each test checks the link's area bit against the mask.
        // The first matching group decides, so a link in both the temp2 and temp3 masks follows
        // temp2 only. Links in no temp mask keep their state.
        for(int i = 0; i < offmeshLinks.Length; ++i) {
            OffMeshLink link = offmeshLinks[i];
            if((1 << link.area & tempWalkable1Layer) != 0) {
                link.activated = temp1Allowed;
            } else if((1 << link.area & tempWalkable2Layer) != 0) {
                link.activated = temp2Allowed;
            } else if((1 << link.area & tempWalkable3Layer) != 0) {
                link.activated = temp3Allowed;
            }
        }
    }

    public void UpdateTempLayers(bool _temp1Allowed, bool _temp2Allowed, bool _temp3Allowed) {
        temp1Allowed = _temp1Allowed;
        temp2Allowed = _temp2Allowed;
        temp3Allowed = _temp3Allowed;

        UpdateOffmeshLinks();

        GameEventManager.NavMeshAllowedAreasChanged();
    }

    /// <summary>
    /// Touches no off-mesh links; passing false for updateAreasImmediately lets a caller batch
    /// several changes and raise the event once.
    /// </summary>
    public void UpdateSpecialInclude(bool _special1, bool _special2, bool _special3, bool _special4, bool updateAreasImmediately = true) {
        special1Include = _special1;
        special2Include = _special2;
        special3Include = _special3;
        special4Include = _special4;

        if(updateAreasImmediately){
            GameEventManager.NavMeshAllowedAreasChanged();
        }
    }

    public void UpdateSpecialExclude(bool _special1, bool _special2, bool updateAreasImmediately = true) {
        special1Exclude = _special1;
        special2Exclude = _special2;

        if(updateAreasImmediately){
            GameEventManager.NavMeshAllowedAreasChanged();
        }
    }


    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// ORs one bit per area name; the &amp; 31 keeps the shift in range exactly as C# would for a
    /// negative index.
    /// </summary>
    private int GetLayerMask(string[] layers) {
        int navmeshLayers = 0;
        foreach(string layer in layers) {
            navmeshLayers |= 1 << (UnityEngine.NavMesh.GetAreaFromName(layer) & 31);
        }
        return navmeshLayers;
    }

    #endregion Private Methods

    public override bool IsDontDestroyOnLoad()
    {
        return false;
    }
}
