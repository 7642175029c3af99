/*
 * Singleton that coordinates the maze walls. It tracks which MazeArea the player and boss are in
 * through each area's enter and exit events. It broadcasts inner-cover open and close requests as
 * flag sets to MazeCoverHandlers. It also raises cover, dead-end and flee pillar lines, computed
 * from player and boss positions, through HexagonPillar.OpenSegment. Init indexes the scene's
 * HexagonPillars for GetHexagonPillar. OnEnable and OnDisable add and remove the same per-area
 * delegates and game-event handlers. State changes, resets, boss weakening and full-HP regen
 * restore the cover and pattern sets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MazeWallManager : UnitySingleton<MazeWallManager>
{
    /// <summary>
    /// Chooses which Open method RaiseWalls calls.
    /// </summary>
    public enum EMazeWallsType
    {
        Trap,
        Cover,
        DeadEnd,
        Flee,
    }

    /// <summary>
    /// Each value is one bit, so sets combine with | and handlers test with &amp;. The six compass
    /// covers use bits 0 to 5 and the patterns use bits 6 to 16.
    /// </summary>
    [Flags] 
    public enum EMazeInnerCover
    {
        None                    = 0,
        CoverW                  = 1 << 0,
        CoverNW                 = 1 << 1,
        CoverNE                 = 1 << 2,
        CoverE                  = 1 << 3,
        CoverSE                 = 1 << 4,
		CoverSW                 = 1 << 5,
		Pattern01				= 1 << 6,
		Pattern02				= 1 << 7,
		Pattern03				= 1 << 8,
		Pattern04				= 1 << 9,
		Pattern05				= 1 << 10,
		Pattern06_A				= 1 << 11,
		Pattern06_B				= 1 << 12,
		Pattern06_C				= 1 << 13,
		Pattern06_D				= 1 << 14,
		Pattern06_E				= 1 << 15,
		Pattern06_F				= 1 << 16,
    }

    public GameObject _normalPillar;
    public GameObject _undesctructiblePillar;

    public MazeArea[] _mazeAreas;

    /// <summary>
    /// These arrays are index-aligned with _mazeAreas and keep the exact delegate instances,
    /// because OnDisable can only unsubscribe the same instances it subscribed.
    /// </summary>
    public Action[] _enterActions;
    public Action[] _bossEnterActions;
    Action[] _exitActions;
    /// <summary>
    /// Set on the player's enter edge and cleared only when the player leaves this same area; null
    /// blocks CanOpenTrap.
    /// </summary>
    MazeArea _currentArea;
    /// <summary>
    /// Cleared by any area's boss-exit event, even when that area is not the current one.
    /// </summary>
    MazeArea _currentBossArea;


    /// <summary>
    /// Public delegates that MazeCoverHandlers add to and remove from.
    /// </summary>
    public Action<EMazeInnerCover> OnRequestOpenInnerCover, OnRequestCloseInnerCover;

    Dictionary<GameObject, HexagonPillar> hexagonPillars;

    public float _deadEndCenterSize = 6f;
    public float _deadEndBorderSize = 6f;
    public float _deadEndDistance = 10f;
    public float _fleeCenterSize = 6f;
    public float _fleeBorderSize = 6f;
    public float _fleeDistance = 10f;
    public float _coverSize = 10f;
    [Range(0f, 1f), Tooltip("Position of the cover between player and NPC")]
    public float _coverDistance = 0.5f;
    GameEventDelegateSubscriber _onWeakenedDS = new GameEventDelegateSubscriber();

    public override void Init()
    {
        base.Init();
        // Boss weakening runs the same handler as a game reset.
        _onWeakenedDS.Callback = OnGameReset;
        HexagonPillar[] pillars = GameObject.FindObjectsOfType<HexagonPillar>();
        hexagonPillars = new Dictionary<GameObject, HexagonPillar>(pillars.Length);
        for (int i = 0; i < pillars.Length; ++i)
        {
            // Dictionary.Add throws on a duplicate key, so two HexagonPillar components on one
            // GameObject would stop Init.
            hexagonPillars.Add(pillars[i].gameObject, pillars[i]);
        }
    }

    void OnDestroy()
    {
    }

    void OnEnable()
    {
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnRegenFullHP += OnRegenFullHp;
        GameEventManager.OnChangeGameState += OnChangeGameState;
        // The arena boss pawn must exist when this component is enabled.
        UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.OnWeakenedDM.Subscribe(_onWeakenedDS);

        _enterActions = new Action[_mazeAreas.Length];
        _bossEnterActions = new Action[_mazeAreas.Length];
        _exitActions = new Action[_mazeAreas.Length];
        for (int i = 0; i < _mazeAreas.Length; ++i)
        {
            // Copied to a local so each lambda captures its own area; capturing the loop index
            // would leave every lambda with the final value.
            MazeArea area = _mazeAreas[i];

            Action enter = () => { _currentArea = area;};
            _mazeAreas[i].OnMCEnter += enter;
            // When the player moves from area A into an overlapping area B, B's enter sets the
            // current area to B first, so A's later exit leaves it unchanged.
            Action exit = () => { if (_currentArea == area) OnMCExit(); };
            _mazeAreas[i].OnMCExit += exit;
            _enterActions[i] = enter;
            _exitActions[i] = exit;

            Action bossEnter = () => { _currentBossArea = area;};
            _mazeAreas[i].OnBossEnter += bossEnter;
            _mazeAreas[i].OnBossExit += OnBossExit;
            _bossEnterActions[i] = bossEnter;
        }
    }

    void OnMCExit()
    {
        // Clears the current area. Only called when the exited area is still the current one.
        _currentArea = null;
    }
    void OnBossExit()
    {
        _currentBossArea = null;
    }

    void OnDisable()
    {
        for (int i = 0; i < _mazeAreas.Length; ++i)
        {
            _mazeAreas[i].OnMCEnter -= _enterActions[i];
            _mazeAreas[i].OnMCExit -= _exitActions[i];
            _mazeAreas[i].OnBossEnter -= _bossEnterActions[i];
            _mazeAreas[i].OnBossExit -= OnBossExit;
        }

        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnRegenFullHP -= OnRegenFullHp;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        if (UnitySingleton<PawnManager>.IsAvailable())
            UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.OnWeakenedDM.Unsubscribe(_onWeakenedDS);
    }

    void OnChangeGameState(GameState previous, GameState next)
    {
        // Entering PostCombatPath lowers the six compass covers and any other state raises them.
        // The pattern covers are lowered in every case.
        if (next == GameState.PostCombatPath)
        {            
            LowerInnerCovers(EMazeInnerCover.CoverW|EMazeInnerCover.CoverNW|EMazeInnerCover.CoverNE|EMazeInnerCover.CoverE|EMazeInnerCover.CoverSE|EMazeInnerCover.CoverSW);
        }
        else
        {        
            ResetInnerCovers();
        }

		ResetStance2Pattern();
    }

    /// <summary>
    /// The hp value is not used; any full regen lowers the pattern covers.
    /// </summary>
    void OnRegenFullHp(float hp)
    {
		ResetStance2Pattern();
	}

    void OnGameReset()
    {
        // Resets are ignored outside the Arena state.
        if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
		{
            ResetInnerCovers();
			ResetStance2Pattern();
		}
    }

    void ResetInnerCovers()
    {
        RaiseInnerCovers(EMazeInnerCover.CoverW|EMazeInnerCover.CoverNW|EMazeInnerCover.CoverNE|EMazeInnerCover.CoverE|EMazeInnerCover.CoverSE|EMazeInnerCover.CoverSW);
    }

	void ResetStance2Pattern()
	{
		LowerInnerCovers(EMazeInnerCover.Pattern01|EMazeInnerCover.Pattern02|EMazeInnerCover.Pattern03|EMazeInnerCover.Pattern04|EMazeInnerCover.Pattern05
						| EMazeInnerCover.Pattern06_A | EMazeInnerCover.Pattern06_B | EMazeInnerCover.Pattern06_C | EMazeInnerCover.Pattern06_D | EMazeInnerCover.Pattern06_E | EMazeInnerCover.Pattern06_F);
	}

    public void RaiseWalls(EMazeWallsType wallsType)
    {
        switch (wallsType)
        {
            case EMazeWallsType.Cover: OpenCover(); break;
            case EMazeWallsType.DeadEnd: OpenDeadEnd(); break;
            case EMazeWallsType.Flee: OpenFlee(); break;
            case EMazeWallsType.Trap: OpenTrap(); break;
        }
    }

    /// <summary>
    /// The whole set is sent in one call, and each handler reacts if any of its bits are present.
    /// </summary>
    public void RaiseInnerCovers(EMazeInnerCover covers)
    {
        if (OnRequestOpenInnerCover != null)
            OnRequestOpenInnerCover(covers);
    }

    public void LowerInnerCovers(EMazeInnerCover covers = EMazeInnerCover.None)
    {
        // None, the default, closes the six compass covers one flag per call and leaves the
        // patterns alone.
        if (covers == EMazeInnerCover.None)
        {
            if (OnRequestCloseInnerCover != null)
            {
                OnRequestCloseInnerCover(EMazeInnerCover.CoverE);
                OnRequestCloseInnerCover(EMazeInnerCover.CoverNE);
                OnRequestCloseInnerCover(EMazeInnerCover.CoverNW);
                OnRequestCloseInnerCover(EMazeInnerCover.CoverSE);
                OnRequestCloseInnerCover(EMazeInnerCover.CoverSW);
                OnRequestCloseInnerCover(EMazeInnerCover.CoverW);
            }
        }
        else
        {
            if (OnRequestCloseInnerCover != null)
                OnRequestCloseInnerCover(covers);
        }
    }

    /// <summary>
    /// The player must be in an area. With the flag set, the boss must also be in that same area:
    /// with the player in A and the boss in none, this gives true without the flag and false with
    /// it.
    /// </summary>
    public bool CanOpenTrap(bool bossAndMCInSameTrap = false)
    {
        return _currentArea != null && (!bossAndMCInSameTrap || _currentArea == _currentBossArea);
    }

    public bool IsBossInCenterArea()
    {
        return _currentBossArea != null && _currentBossArea.isCenterArea;
    }

    /// <summary>
    /// These act only on the player's current area.
    /// </summary>
    public void RaiseInnerPillars()
    {
        if (CanOpenTrap())
        {
            _currentArea.RaiseInnerPillars();
        }
    }

    public void LowerInnerPillars()
    {
        if (CanOpenTrap())
        {
            _currentArea.LowerInnerPillars();
        }
    }

    public void OpenTrap()
    {
        if (CanOpenTrap())
        {
                _currentArea.OpenArea();
        }
    }

    public void OpenCover()
    {
        GameObject boss = UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena);
        GameObject player = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena);
        if (boss != null && player != null)
        {
            // b lies at _coverDistance along boss-to-player, and d is that direction turned 90
            // degrees about Y. With the boss at the origin, the player at (10,0,0), a distance of
            // 0.5 and a size of 10, d is (0,0,-1) and the wall runs from (5,0,5) to (5,0,-5).
            Vector3 v = player.transform.position - boss.transform.position;
            Vector3 b = boss.transform.position + v * _coverDistance;
            Vector3 d = (Quaternion.Euler(0, 90, 0) * v).normalized;

            HexagonPillar.OpenSegment(_normalPillar, b - d * _coverSize * 0.5f, b + d * _coverSize * 0.5f, false);
        }
    }

    public void OpenDeadEnd()
    {
        GameObject boss = UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena);
        GameObject player = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena);
        if (boss != null && player != null)
        {
            Vector3 disancePos = player.transform.position - boss.transform.position;
            // Cosine of the angle between the player's facing and the boss-to-player direction.
            float cos = Vector3.Dot(player.transform.forward, disancePos  ) / disancePos.magnitude;
            // Blends by w = (cos+1)/2: facing away from the boss gives w = 1 and the facing
            // direction is used, while facing the boss gives w = 0 and the boss-to-player
            // direction is used. The result is not normalized, so at cos = 0 its length is about
            // 0.71 and p lands nearer than _deadEndDistance.
            Vector3 dir = disancePos.normalized * (1f-(cos+1f)*0.5f) + player.transform.forward * ((cos+1f)*0.5f);
            Vector3 p = player.transform.position + dir * _deadEndDistance;
            Vector3 d = (Quaternion.Euler(0, 90, 0) * dir).normalized;
            Vector3 p1 = p - d * _deadEndCenterSize * 0.5f;
            Vector3 p2 = p + d * _deadEndCenterSize * 0.5f;

            // Center
            if (HexagonPillar.OpenSegment(_normalPillar, p, p1, true))
            {
                // Each border arm is built only if its half of the center wall opened. Turning d
                // by 120 at p1 and by 60 at p2 bends both arms 60 degrees back toward the player,
                // forming a cup.
                Vector3 p1b = p1 + (Quaternion.Euler(0, -240, 0) * d).normalized * _deadEndBorderSize;
                HexagonPillar.OpenSegment(_normalPillar, p1, p1b, true);
            }
            if (HexagonPillar.OpenSegment(_normalPillar, p, p2, true))
            {
                Vector3 p2b = p2 + (Quaternion.Euler(0, 60, 0) * d).normalized * _deadEndBorderSize;
                HexagonPillar.OpenSegment(_normalPillar, p2, p2b, true);
            }
        }
    }

    public void OpenFlee()
    {
        GameObject boss = UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena);
        GameObject player = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena);
        if (boss != null && player != null)
        {		
			// Half of the boss-to-player vector, capped at _fleeDistance. With the boss at the
			// origin, the player at (30,0,0) and a cap of 10, the half of 15 is capped to 10 and p
			// is (10,0,0).
			Vector3 disancePos = (player.transform.position - boss.transform.position) * 0.5f;
			if (disancePos.magnitude >= _fleeDistance)
			{
				disancePos = disancePos.normalized * _fleeDistance;
			}
            Vector3 p = boss.transform.position + disancePos;
            Vector3 d = (Quaternion.Euler(0, 90, 0) * (disancePos * -1f)).normalized;
            Vector3 p1 = p - d * _fleeCenterSize * 0.5f;
            Vector3 p2 = p + d * _fleeCenterSize * 0.5f;

            // Center
            if (HexagonPillar.OpenSegment(_normalPillar, p, p1, true))
            {
                // As in OpenDeadEnd, both arms bend 60 degrees toward the player, and each is
                // built only if its half of the center wall opened.
                Vector3 p1b = p1 + (Quaternion.Euler(0, -240, 0) * d).normalized * _fleeBorderSize;
                HexagonPillar.OpenSegment(_normalPillar, p1, p1b, true);
            }
            if (HexagonPillar.OpenSegment(_normalPillar, p, p2, true))
            {
                Vector3 p2b = p2 + (Quaternion.Euler(0, 60, 0) * d).normalized * _fleeBorderSize;
                HexagonPillar.OpenSegment(_normalPillar, p2, p2b, true);
            }
        }
    }

    /// <summary>
    /// Looks up the object, then its parent, then its grandparent, so a hit on a collider up to two
    /// levels below a pillar resolves; otherwise it returns null.
    /// </summary>
    public HexagonPillar GetHexagonPillar(GameObject pillarCandidate)
    {
        if (hexagonPillars.ContainsKey(pillarCandidate))
        {
            return hexagonPillars[pillarCandidate];
        }
        else if (pillarCandidate.transform.parent != null && hexagonPillars.ContainsKey(pillarCandidate.transform.parent.gameObject))
        {
            return hexagonPillars[pillarCandidate.transform.parent.gameObject];
        }
        else if (pillarCandidate.transform.parent != null && pillarCandidate.transform.parent.parent != null && hexagonPillars.ContainsKey(pillarCandidate.transform.parent.parent.gameObject))
        {
           return hexagonPillars[pillarCandidate.transform.parent.parent.gameObject];
        }
        return null;
    }
}
