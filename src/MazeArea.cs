/*
 * Tracks whether the arena player and boss are inside this maze zone and controls the zone's
 * pillars. OnTriggerEnter and OnTriggerExit map each collider to its gameplay owner and compare it
 * with PawnManager's arena player and boss. A match adds to or subtracts from MCCount or
 * BossCount, whose setters raise enter and exit events only when a count leaves or reaches zero.
 * OpenArea and CloseArea drive the outer pillar set and announce the change, while the inner set
 * has its own raise and lower methods. From Start on, a global close-all-pillars event closes the
 * zone and raises its inner pillars.
 */
using System;
using UnityEngine;

public class MazeArea : MonoBehaviour
{
	[Serializable]
	public class MazeWall
	{
		public Transform _left;
		public Transform _right;
	}

	/// <summary>
	/// Outer ring that OpenArea and CloseArea drive as a whole; with an empty array those calls
	/// only raise their event.
	/// </summary>
	public PillarGPE[] _pillarsGPE;
	public PillarGPE[] _innerPillarsGPE;

	/// <summary>
	/// Read by MazeWallManager.IsBossInCenterArea.
	/// </summary>
	public bool isCenterArea = true;


	public event Action OnMCEnter, OnMCExit, OnBossEnter, OnBossExit, OnAreaOpened, OnAreaClosed;
	/// <summary>
	/// These count colliders, not characters: a pawn with two colliders inside the trigger gives a
	/// count of 2.
	/// </summary>
	int _mcCount, _bossCount;

	GameEventDelegateSubscriber _onCloseAllPillarsSubscriber = new GameEventDelegateSubscriber();

	public int MCCount
	{
		get  { return _mcCount; }
		set  
		{ 
			// Events fire only on the edges, so a fighter with several colliders enters once and
			// exits once. The value is clamped at zero first, so an extra exit changes nothing.
			value = Mathf.Max(value, 0);
			if (_mcCount != value)
			{
				if (value == 0 && OnMCExit != null)
					OnMCExit();
				if (_mcCount == 0 && OnMCEnter != null)
					OnMCEnter();
				_mcCount = value;
			}
		}
	}

	public int BossCount
	{
		get  { return _bossCount; }
		set  
		{ 
			// Same edge rules as MCCount: 1 to 0 fires OnBossExit, 0 to 1 fires OnBossEnter, 2 to
			// 1 fires nothing, and -1 is clamped to 0 so nothing fires.
			value = Mathf.Max(value, 0);
			if (_bossCount != value)
			{
				if (value == 0 && OnBossExit != null)
					OnBossExit();
				if (_bossCount == 0 && OnBossEnter != null)
					OnBossEnter();
				_bossCount = value;
			}
		}
	}
	

	void Start()
	{
		// The callback is set before subscribing, so it is in place whenever the manager invokes
		// the subscriber.
		_onCloseAllPillarsSubscriber.Callback = HandleOnCloseAllPillars;
		DelegateManager.Instance.SubscribeOnCloseAllPillars(_onCloseAllPillarsSubscriber);
	}

	void OnDestroy()
	{
		// Unsubscribes only while the manager is available, so destroying the area does not depend
		// on it still existing.
		if (DelegateManager.IsAvailable())
		{
			DelegateManager.Instance.UnsubscribeOnCloseAllPillars(_onCloseAllPillarsSubscriber);
		}
	}

	public void OpenArea()
	{
		for (int i = 0; i < _pillarsGPE.Length; ++i)
		{
			_pillarsGPE[i].Open();
		}
		if (OnAreaOpened != null)
		{
			OnAreaOpened();
		}
	}

	public void CloseArea()
	{
		for (int i = 0; i < _pillarsGPE.Length; ++i)
		{
			_pillarsGPE[i].Close();
		}
		if (OnAreaClosed != null)
		{
			OnAreaClosed();
		}
	}

	public void RaiseInnerPillars()
	{
		for (int i = 0; i < _innerPillarsGPE.Length; ++i)
		{
			_innerPillarsGPE[i].Open();
		}
	}

	public void LowerInnerPillars()
	{
		for (int i = 0; i < _innerPillarsGPE.Length; ++i)
		{
			_innerPillarsGPE[i].TempClose();
		}
	}

	/// <summary>
	/// Runs on the global close-all-pillars event: the outer ring closes and the inner pillars go
	/// up in the same call.
	/// </summary>
	private void HandleOnCloseAllPillars()
	{
		CloseArea();

		// Always raise inner pillars
		RaiseInnerPillars();

		if (OnAreaClosed != null)
		{
			OnAreaClosed();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
		{
			// A child collider resolves to its gameplay owner. With no owner, the collider's own
			// object is compared, so a collider on the pawn root still counts.
			GameObject go = Helper.GetGameplayObjectOwner(other.gameObject);
			if (go == null)
				go = other.gameObject;
			// The player and boss checks are independent; any other object changes neither count.
			if (go == UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena))
			{
				MCCount++;
			}
			if (go == UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena))
			{
				BossCount++;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Exits are counted only in the Arena state, mirroring OnTriggerEnter.
		if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
		{
			GameObject go = Helper.GetGameplayObjectOwner(other.gameObject);
			if (go == null)
				go = other.gameObject;
			if (go == UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena))
			{
				MCCount--;
			}
			if (go == UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena))
			{
				BossCount--;
			}
		}
	}
}
