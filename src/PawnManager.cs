/*
 * Finds the scene's player and boss pawns once by tag and files each under the game state that its
 * GameStateHandler reports, or under Arena when it has none. The getters then look pawns up by the
 * current state in GameManager. Regular and in-game-sequence (IGS) pawns live in separate maps,
 * and the "active" getters choose between them by sub-state. Init must run while the tagged
 * objects exist, because FindPawns is only called there. Enemy enable and disable events keep
 * activeEnemies in sync, and OnDestroy unsubscribes from every event hooked in Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;

public class PawnManager : UnitySingleton<PawnManager>
{

	/// <summary>
	/// Keyed by (int)GameState. When two tagged objects report the same state, the one found later
	/// overwrites the earlier.
	/// </summary>
	private Dictionary<int, PlayerPawn> playerPawnDict;
	private Dictionary<int, AIPawn> bossPawnDict;
	private Dictionary<int, Pawn> playerPawnIGSDict;
	private Dictionary<int, Pawn> bossPawnIGSDict;
	/// <summary>
	/// Set in FindPawns alongside the dictionary entry for Arena, so GetPlayerPawn can answer Arena
	/// without a lookup.
	/// </summary>
	private PlayerPawn arenaPlayerPawn;
	private AIPawn arenaAIPawn;

	/// <summary>
	/// Add does not check for duplicates, so a pawn enabled twice appears twice, and Remove drops
	/// only one copy.
	/// </summary>
	public List<AIPawn> activeEnemies = new List<AIPawn>();

	public override void Init()
	{
		base.Init();

		if(Helper.IsGameInMainMenu())
		{
			// Only logs the problem; initialization still continues.
			Debug.LogError("PawnManager Instantiated in Main Menu, please report this issue!");
		}

		playerPawnDict = new Dictionary<int, PlayerPawn> ();
		bossPawnDict = new Dictionary<int, AIPawn>();
		playerPawnIGSDict = new Dictionary<int, Pawn> ();
		bossPawnIGSDict = new Dictionary<int, Pawn>();

		// The dictionaries above must exist before FindPawns writes into them.
		FindPawns ();

		GameEventManager.OnChangeGameState += OnTriggerGameState;
		GameEventManager.OnEnemyEnable += OnEnemyEnable;
		GameEventManager.OnEnemyDisable += OnEnemyDisable;
	}

	void Start()
	{
	}

	void OnDestroy () {
		GameEventManager.OnChangeGameState -= OnTriggerGameState;
		GameEventManager.OnEnemyEnable -= OnEnemyEnable;
		GameEventManager.OnEnemyDisable -= OnEnemyDisable;
	}

	private void FindPawns()
	{		
		// find the player pawns
		GameObject [] pawnObjs = GameObject.FindGameObjectsWithTag(NORRELIAStrings.tagPlayer);
		foreach(GameObject pawnObj in pawnObjs)
		{
			// This is the default when there is no handler. For example, a tagged player with no
			// GameStateHandler is stored under Arena and also becomes arenaPlayerPawn.
			var gameState = GameState.Arena;

			PlayerPawn pawn = pawnObj.GetComponent<PlayerPawn>();
			if(pawn)
			{
				GameStateHandler handler = Helper.FindComponent(pawnObj, typeof(GameStateHandler), false) as GameStateHandler;
				if(handler)
				{
					gameState = handler.activeGameState;
				}

				playerPawnDict[(int)gameState] = pawn;

				if(gameState == GameState.Arena)
				{
					arenaPlayerPawn = pawn;
				}
			}
		}

		// find the IGS player pawns
		pawnObjs = GameObject.FindGameObjectsWithTag(NORRELIAStrings.tagIGSMC);
		foreach(GameObject pawnObj in pawnObjs)
		{
			var gameState = GameState.Arena;

			IGSPawn pawn = pawnObj.GetComponent<IGSPawn>();
			if(pawn)
			{
				GameStateHandler handler = Helper.FindComponent(pawnObj, typeof(GameStateHandler), false) as GameStateHandler;
				if(handler)
				{
					gameState = handler.activeGameState;
				}

				playerPawnIGSDict[(int)gameState] = pawn;
			}
		}

		// find the level bosses
		pawnObjs = GameObject.FindGameObjectsWithTag(NORRELIAStrings.tagBoss);
		foreach(GameObject pawnObj in pawnObjs)
		{
			var gameState = GameState.Arena;

			// This loop has no component check, so whatever GetComponent returns, null included,
			// is stored and can replace arenaAIPawn.
			AIPawn pawn = pawnObj.GetComponent<AIPawn>();

			GameStateHandler handler = Helper.FindComponent(pawnObj, typeof(GameStateHandler), false) as GameStateHandler;
			if(handler)
			{
				gameState = handler.activeGameState;
			}

			bossPawnDict[(int)gameState] = pawn;

			if(gameState == GameState.Arena)
			{
				arenaAIPawn = pawn;
			}
		}

		// IGS bosses
		pawnObjs = GameObject.FindGameObjectsWithTag(NORRELIAStrings.tagIGSBoss);
		foreach(GameObject pawnObj in pawnObjs)
		{
			var gameState = GameState.Arena;

			IGSPawn pawn = pawnObj.GetComponent<IGSPawn>();
			if(pawn)
			{
				GameStateHandler handler = Helper.FindComponent(pawnObj, typeof(GameStateHandler), false) as GameStateHandler;
				if(handler)
				{
					gameState = handler.activeGameState;
				}

				bossPawnIGSDict[(int)gameState] = pawn;
			}
		}
	}

	public Pawn GetIGSPlayerPawn()
	{
		Pawn pawn = null;
		// TryGetValue leaves pawn null when no IGS player is registered for the current state.
		playerPawnIGSDict.TryGetValue((int)GameManager.Instance.gameState, out pawn);
		return pawn;
	}

	// returns the up to date IGS or regular player pawn
	public Pawn GetActivePlayerPawn()
	{
		Pawn pawn = null;
		// During an in-game sequence the IGS map is read; otherwise the regular map is read. Both
		// use the current gameState as the key.
		if(GameManager.Instance.gameSubState == GameSubState.InGameSequence)
		{
			playerPawnIGSDict.TryGetValue((int)GameManager.Instance.gameState, out pawn);
		}
		else
		{
			PlayerPawn ppawn = null;
			playerPawnDict.TryGetValue((int)GameManager.Instance.gameState, out ppawn);
			pawn = ppawn;
		}

		return pawn;
	}

	public PlayerPawn GetCurrentPlayerPawn()
	{
		return GetPlayerPawn(GameManager.Instance.gameState);
	}

	public PlayerPawn GetPlayerPawn(GameState gameState = GameState.Arena)
	{
		PlayerPawn pawn = null;

		// Arena reads the cached field instead of the dictionary.
		if(gameState == GameState.Arena)
		{
			pawn = this.arenaPlayerPawn;
		}
		else
		{
			playerPawnDict.TryGetValue((int)gameState, out pawn);
		}

		return pawn;
	}

	public GameObject GetCurrentPlayerGameObject()
	{
		return GetPlayerGameObject(GameManager.Instance.gameState);
	}

	public GameObject GetPlayerGameObject(GameState gameState = GameState.Arena)
	{
		var pawn = GetPlayerPawn(gameState);
		if(pawn) return pawn.gameObject;
		return null;
	}

	public Pawn GetIGSBossPawn()
	{
		Pawn pawn;
		bossPawnIGSDict.TryGetValue((int)GameManager.Instance.gameState, out pawn);
		return pawn;
	}

	// returns the up to date IGS or regular boss pawn
	public Pawn GetActiveBossPawn()
	{
		Pawn pawn = null;
		if(GameManager.Instance.gameSubState == GameSubState.InGameSequence)
		{
			bossPawnIGSDict.TryGetValue((int)GameManager.Instance.gameState, out pawn);
		}
		else
		{
			// Goes through GetBossPawn, so Arena resolves to arenaAIPawn.
			pawn = GetCurrentBossPawn();
		}

		return pawn;
	}

	public AIPawn GetCurrentBossPawn()
	{
		return GetBossPawn(GameManager.Instance.gameState);
	}

	public AIPawn GetBossPawn(GameState gameState = GameState.Arena)
	{
		AIPawn pawn = null;

		if(gameState == GameState.Arena)
		{
			pawn = this.arenaAIPawn;
		}
		else
		{
			bossPawnDict.TryGetValue((int)gameState, out pawn);
		}

		return pawn;
	}

	public GameObject GetCurrentBossGameObject()
	{
		return GetBossGameObject(GameManager.Instance.gameState);
	}

	public GameObject GetBossGameObject(GameState gameState = GameState.Arena)
	{
		AIPawn pawn = GetBossPawn(gameState);
		if(pawn) return pawn.gameObject;
		return null;
	}

	public AIPawn GetSceneBossPawn()
	{
		// Tries Arena, then Path, then PostCombatPath, and returns the first boss found, or null
		// if none of these states has one.
		AIPawn ret = GetBossPawn(GameState.Arena);
		if(ret == null)
		{
			ret = GetBossPawn(GameState.Path);
			if(ret == null)
			{
				ret = GetBossPawn(GameState.PostCombatPath);
			}
		}
		return ret;
	}

	private void SetActiveAI(AIPawn pawn, bool activate)
	{
		// The caller must pass a non-null pawn. A pawn without a BehaviorTree is left unchanged.
		BehaviorTree bt = pawn.GetComponent<BehaviorTree>();
		if(bt)
		{
			bt.enabled = activate;
		}
	}

	private void OnTriggerGameState(GameState previousGameState, GameState nextGameState)
	{
	}

	private void OnEnemyEnable(AIPawn pawn)
	{
		// Runs for each OnEnemyEnable event raised after Init subscribed.
		activeEnemies.Add(pawn);
	}

	private void OnEnemyDisable(AIPawn pawn)
	{
		activeEnemies.Remove(pawn);
	}
}
