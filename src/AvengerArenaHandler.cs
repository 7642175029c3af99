/*
 * Drives the arena floor from boss events: it picks which of three tile rings are raised from the
 * boss stance and close-combat mode, runs timed tile patterns, and starts or pauses the wall
 * cycle. Awake caches each ring's tiles and the ring borders, then subscribes to game events and
 * to the arena boss controller's pattern change. Starting or ending a pattern raises or warns
 * tiles and sets NavMeshManager include or exclude flags at once, then schedules a follow-up
 * navmesh step that Update applies three seconds later. currentTilesPattern, currentBorderRing and
 * updateSpecialExcludeDate carry that state between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AvengerArenaHandler : MonoBehaviour
{
    /// <summary>
    /// Set by the latest Awake and used by the static StartPattern; a second instance logs an error
    /// but still replaces it.
    /// </summary>
    private static AvengerArenaHandler Instance;

    public GameObject innerRing;
    public GameObject middleRing;
    public GameObject outerRing;

    public AvengerArenaWallsHandler wallsHandler;

    private AvengerArenaTile[] innerTiles;
    private AvengerArenaTile[] middleTiles;
    /// <summary>
    /// Tiles of the outer ring.
    /// </summary>
    private AvengerArenaTile[] outerTiler;

    /// <summary>
    /// Borders keyed by the int value of their ring; Dictionary.Add throws on a repeated key, so
    /// each ring can have at most one border among the children.
    /// </summary>
    private Dictionary<int, AvengerArenaRingBorder> ringBorders;

    /// <summary>
    /// None means no pattern is running; StartTilesPattern accepts a new pattern only in that
    /// state.
    /// </summary>
    private AvengerArenaTile.EAvengerTilesPattern currentTilesPattern = AvengerArenaTile.EAvengerTilesPattern.None;
    /// <summary>
    /// Outermost raised ring from the last UpdateTiles, or Center when none is raised; borders
    /// return to it after a pattern ends.
    /// </summary>
    private AvengerArenaTile.EAvengerTileRing currentBorderRing;

    /// <summary>
    /// True while the wall cycle was switched on for stance 3 on Hard; only then does Update pause
    /// the walls while the boss is weakened.
    /// </summary>
    private bool wallsActivated;

    /// <summary>
    /// Time.time at which Update applies the delayed navmesh step; -1 means nothing is pending.
    /// </summary>
    private float updateSpecialExcludeDate = -1f;

    #region startup
    void Awake()
    {
        if(Instance != null)
        {
            Debug.LogError("Error: more than one AvengerArenaHandler instance in scene?");
        }
        Instance = this;

        innerTiles = innerRing.GetComponentsInChildren<AvengerArenaTile>();
        middleTiles = middleRing.GetComponentsInChildren<AvengerArenaTile>();
        outerTiler = outerRing.GetComponentsInChildren<AvengerArenaTile>();

        ringBorders = new Dictionary<int, AvengerArenaRingBorder>();
        AvengerArenaRingBorder[] borders = GetComponentsInChildren<AvengerArenaRingBorder>();
        for(int i = 0; i < borders.Length; i++)
        {
            ringBorders.Add((int)borders[i].ring, borders[i]);
        }

        GameEventManager.OnGameReset += OnReset;
        GameEventManager.OnBossStanceChanged += OnBossStanceChanged;
        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;

        // The arena boss pawn must already exist here, because its controller is used without a
        // null check.
        UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.OnPatternChanged += OnAvengerPatternChanged;
    }

    void Start()
    {
        // Runs in Start, after every Awake, so tiles, borders and the walls handler have cached
        // their animators, colliders and materials before Activate and EnableWalls are called.
        OnReset();
    }

    void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnReset;
        GameEventManager.OnBossStanceChanged -= OnBossStanceChanged;
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;

        // Unsubscribes only while the manager is available and the boss pawn still exists, so
        // teardown order cannot cause a null dereference.
        if(UnitySingleton<PawnManager>.IsAvailable() && UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null)
        {
            UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.OnPatternChanged -= OnAvengerPatternChanged;
        }
    }
    #endregion startup

    #region events
    private void OnReset()
    {
        // Applies the stance 1 layout, inner and middle rings raised, with no animation, then
        // turns the walls off at once.
        UpdateTilesForStanceAndMode(1, false, true);
        wallsHandler.EnableWalls(false, true);
        wallsActivated = false;
    }

    private void UpdateTiles(bool inner, bool middle, bool outer, bool immediate = false)
    {
        // Any ring change drops a running pattern and its pending delayed step, and clears every
        // special navmesh flag before the temp layers are set.
        currentTilesPattern = AvengerArenaTile.EAvengerTilesPattern.None;
        updateSpecialExcludeDate = -1f;
        UnitySingleton<NavMeshManager>.Instance.UpdateSpecialInclude(false, false, false, false, false);
        UnitySingleton<NavMeshManager>.Instance.UpdateSpecialExclude(false, false, false);

        UnitySingleton<NavMeshManager>.Instance.UpdateTempLayers(inner, middle, outer);

        for(int i = 0; i < innerTiles.Length; i++)
        {
            innerTiles[i].Activate(inner, immediate);
        }
        for(int i = 0; i < middleTiles.Length; i++)
        {
            middleTiles[i].Activate(middle, immediate);
        }
        for(int i = 0; i < outerTiler.Length; i++)
        {
            outerTiler[i].Activate(outer, immediate);
        }

        // The border goes on the outermost raised ring: (true, false, false) gives Inner, (false,
        // true, true) gives Outer, and no raised ring gives Center; only the matching border is
        // switched on.
        currentBorderRing = outer ? AvengerArenaTile.EAvengerTileRing.Outer : (middle ? AvengerArenaTile.EAvengerTileRing.Middle : (inner ? AvengerArenaTile.EAvengerTileRing.Inner : AvengerArenaTile.EAvengerTileRing.Center));
        foreach(KeyValuePair<int, AvengerArenaRingBorder> kvp in ringBorders)
        {
            kvp.Value.Activate(kvp.Value.ring == currentBorderRing, immediate);
        }
    }


    private void OnBossStanceChanged(int intValue1, int intValue2)
    {
        // The second argument is read as the new stance, and the layout is chosen as if
        // close-combat mode were off.
        UpdateTilesForStanceAndMode(intValue2, false, false);

        // Stance 3 on Hard difficulty starts the wall cycle.
        if(intValue2 == 3 && UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard)
        {
            wallsHandler.EnableWalls(true);
            wallsActivated = true;
        }
    }

    private void OnCloseCombatModeChange(bool boolValue)
    {
        // Stance 1 uses the same layout in both modes, so it is skipped.
        if(UnitySingleton<PawnManager>.IsAvailable() && UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null && UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.currentStance != 1)
        {
            UpdateTilesForStanceAndMode(UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.currentStance, boolValue, false);
        }
        // In stance 3 on Hard, entering close-combat mode fades the walls out and leaving it
        // restarts the cycle.
        if(UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.currentStance == 3 && UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard)
        {
            wallsHandler.EnableWalls(!boolValue);
            wallsActivated = !boolValue;
        }
    }

    private void OnAvengerPatternChanged(AIBehaviorPattern obj, AIBehaviorPattern arg2)
    {
        // Any boss behaviour change ends a running tiles pattern.
        if(currentTilesPattern != AvengerArenaTile.EAvengerTilesPattern.None)
        {
            StartTilesPattern(AvengerArenaTile.EAvengerTilesPattern.None);
        }
    }

    private void UpdateTilesForStanceAndMode(int stance, bool ccm, bool immediate = false)
    {
        // Stance 1 raises inner and middle. Stance 2 raises only inner, or inner and middle in
        // close combat. Stance 3 raises middle and outer, or inner and middle in close combat. Any
        // other stance leaves the tiles as they are.
        if(stance == 1)
        {
            UpdateTiles(true, true, false, immediate);
        }
        else if(stance == 2)
        {
            if(ccm)
            {
                UpdateTiles(true, true, false, immediate);
            }
            else
            {
                UpdateTiles(true, false, false, immediate);
            }
        }
        else if(stance == 3)
        {
            if(ccm)
            {
                UpdateTiles(true, true, false, immediate);
            }
            else
            {
                UpdateTiles(false, true, true, immediate);
            }
        }
    }
    #endregion events

    #region tiles pattern management
    public static void StartPattern(AvengerArenaTile.EAvengerTilesPattern pattern)
    {
        if(Instance != null)
        {
            Instance.StartTilesPattern(pattern);
        }
        else
        {
            Debug.LogError("Error: no instance of AvengerArenaHandler; couldn't start tiles pattern.");
        }
    }

    private void StartTilesPattern(AvengerArenaTile.EAvengerTilesPattern pattern)
    {
        // None ends the running pattern and does nothing if none runs; any other pattern starts
        // only when none runs, otherwise an error is logged and the request is dropped.
        if(pattern == AvengerArenaTile.EAvengerTilesPattern.None)
        {
            if(currentTilesPattern != AvengerArenaTile.EAvengerTilesPattern.None)
            {
                UpdateTilesForPattern(pattern);
            }
        }
        else
        {
            if(currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.None)
            {
                UpdateTilesForPattern(pattern);
            }
            else
            {
                Debug.LogError("Error: asked to start avenger tiles pattern " + pattern + " but " + currentTilesPattern + " already present.");
            }
        }
    }

    private void UpdateTilesForPattern(AvengerArenaTile.EAvengerTilesPattern pattern)
    {
        bool start = pattern != AvengerArenaTile.EAvengerTilesPattern.None;
        // When ending, tiles must know which pattern is being undone, so this reads
        // currentTilesPattern before it is overwritten below; swapping the order would pass None
        // to every tile.
        AvengerArenaTile.EAvengerTilesPattern patternToUse = start ? pattern : currentTilesPattern;

        for(int i = 0; i < innerTiles.Length; i++)
        {
            innerTiles[i].UpdateTilesForPattern(start, patternToUse);
        }
        for(int i = 0; i < middleTiles.Length; i++)
        {
            middleTiles[i].UpdateTilesForPattern(start, patternToUse);
        }
        for(int i = 0; i < outerTiler.Length; i++)
        {
            outerTiler[i].UpdateTilesForPattern(start, patternToUse);
        }

        currentTilesPattern = pattern;

        if(start)
        {
            // Include flags per pattern: Pattern1 sets the first, Pattern2 the second, Pattern3
            // the first and third, Pattern4 the second and fourth. For example, Pattern3 gives
            // (true, false, true, false, true).
            UnitySingleton<NavMeshManager>.Instance.UpdateSpecialInclude(currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern1 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern2 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4, true);
        }
        else
        {
            // currentTilesPattern is already None here, so both exclude flags come out false:
            // (false, false, true).
            UnitySingleton<NavMeshManager>.Instance.UpdateSpecialExclude(currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern1 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern2 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4, true);
        }
        // Three seconds, the same as AvengerArenaTile.warningDuration, after which warned tiles
        // drop.
        updateSpecialExcludeDate = Time.time + 3f;

        // Pattern1 and Pattern2 put the border on Middle, Pattern3 and Pattern4 on Outer. When
        // ending, the "&& start" below hides every border until Update restores them after the
        // delay.
        AvengerArenaTile.EAvengerTileRing newRing = start ?
            ((currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern1 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern2) ? AvengerArenaTile.EAvengerTileRing.Middle : AvengerArenaTile.EAvengerTileRing.Outer)
            : currentBorderRing ;
        foreach(KeyValuePair<int, AvengerArenaRingBorder> kvp in ringBorders)
        {
            kvp.Value.Activate(kvp.Value.ring == newRing && start);
        }
    }
    #endregion tiles pattern management

    void Update()
    {
        if(UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
        {
            if(updateSpecialExcludeDate > 0f && Time.time >= updateSpecialExcludeDate)
            {
                updateSpecialExcludeDate = -1f;
                // A pattern still running gets its exclude flags, for example Pattern2 gives
                // (false, true, true). With none running, every include flag except the last is
                // false, and borders return to currentBorderRing.
                if(currentTilesPattern != AvengerArenaTile.EAvengerTilesPattern.None)
                {
                    UnitySingleton<NavMeshManager>.Instance.UpdateSpecialExclude(currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern1 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern2 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4, true);
                }
                else
                {
                    UnitySingleton<NavMeshManager>.Instance.UpdateSpecialInclude(currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern1 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern2 || currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3, currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4, true);
                }
                if(currentTilesPattern == AvengerArenaTile.EAvengerTilesPattern.None)
                {
                    foreach(KeyValuePair<int, AvengerArenaRingBorder> kvp in ringBorders)
                    {
                        kvp.Value.Activate(kvp.Value.ring == currentBorderRing);
                    }
                }
            }

            if(wallsActivated)
            {
                AIPawnController bossController = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController;
                // Equal values mean the walls disagree with the boss: playing while weakened fades
                // them out, and stopped while not weakened restarts the cycle.
                if(wallsHandler.IsPlaying() == bossController.isWeakened)
                {
                    wallsHandler.EnableWalls(!bossController.isWeakened);
                }
            }
        }
    }
}
