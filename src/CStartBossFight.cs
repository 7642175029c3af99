/*
 * Behavior-tree condition that holds the boss until its fight may start, then succeeds and marks
 * it woken up. OnAwake wires four DelegateManager subscribers and starts an idle timer. The
 * projectile and sword-attack handlers set hasMCAttacked and unsubscribe themselves on their first
 * call. A game reset resubscribes them and restarts the timer, and entering the Arena state also
 * restarts the timer. OnBehaviorComplete releases whatever is still subscribed.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CStartBossFight : Conditional
{
	private AIPawnController pawnController;

	private bool hasMCAttacked;

	private float startFightTimer = -1f;

	private ProjectileBoolDelegateSubscriber _onProjectileActivatedDS = new ProjectileBoolDelegateSubscriber();

	private GameEventDelegateSubscriber _onPlayerWillSwordAttackDS = new GameEventDelegateSubscriber();

	private GameStateGameStateDelegateSubscriber _onChangeGameStateDS = new GameStateGameStateDelegateSubscriber();

	private GameEventDelegateSubscriber _onGameReset = new GameEventDelegateSubscriber();

	public override void OnAwake()
	{
		_onProjectileActivatedDS.Callback = HandleOnProjectileActivated;
		_onPlayerWillSwordAttackDS.Callback = HandleOnPlayerWillSwordAttack;
		_onChangeGameStateDS.Callback = HandleOnChangeGameState;
		_onGameReset.Callback = HandleOnGameReset;
		DelegateManager delegateManager = UnitySingleton<DelegateManager>.Instance;
		delegateManager.SubscribeOnProjectileActivated(_onProjectileActivatedDS);
		delegateManager.SubscribeOnPlayerWillSwordAttack(_onPlayerWillSwordAttackDS);
		delegateManager.SubscribeOnChangeGameState(_onChangeGameStateDS);
		delegateManager.SubscribeOnGameReset(_onGameReset);
		if (pawnController == null)
		{
			pawnController = gameObject.GetComponent<AIPawnController>();
		}
		// For example, with fightStartIdleDuration 2 and OnAwake at 5 s, the timer allows a start
		// from 7 s.
		startFightTimer = Time.time + Tweakables.instance.npcSettings.fightStartIdleDuration;
	}

	public override void OnBehaviorComplete()
	{
		// DelegateManager is only touched when the singleton reports it is available, here and in
		// every handler.
		if (UnitySingleton<DelegateManager>.IsAvailable())
		{
			DelegateManager delegateManager = UnitySingleton<DelegateManager>.Instance;
			// Once hasMCAttacked is true the attack subscribers have already removed themselves,
			// so they are only removed here otherwise.
			if (!hasMCAttacked)
			{
				delegateManager.UnsubscribeOnProjectileActivated(_onProjectileActivatedDS);
				delegateManager.UnsubscribeOnPlayerWillSwordAttack(_onPlayerWillSwordAttackDS);
			}
			delegateManager.UnsubscribeOnChangeGameState(_onChangeGameStateDS);
			delegateManager.UnsubscribeOnGameReset(_onGameReset);
		}
	}

	private void HandleOnProjectileActivated(Projectile p, bool boolValue)
	{
		// Only a true flag counts, and the projectile's owner is not checked.
		if (boolValue && !hasMCAttacked)
		{
			hasMCAttacked = true;
			if (UnitySingleton<DelegateManager>.IsAvailable())
			{
				DelegateManager delegateManager = UnitySingleton<DelegateManager>.Instance;
				delegateManager.UnsubscribeOnProjectileActivated(_onProjectileActivatedDS);
				delegateManager.UnsubscribeOnPlayerWillSwordAttack(_onPlayerWillSwordAttackDS);
			}
		}
	}

	private void HandleOnPlayerWillSwordAttack()
	{
		if (!hasMCAttacked)
		{
			hasMCAttacked = true;
			if (UnitySingleton<DelegateManager>.IsAvailable())
			{
				DelegateManager delegateManager = UnitySingleton<DelegateManager>.Instance;
				delegateManager.UnsubscribeOnProjectileActivated(_onProjectileActivatedDS);
				delegateManager.UnsubscribeOnPlayerWillSwordAttack(_onPlayerWillSwordAttackDS);
			}
		}
	}

	public override TaskStatus OnUpdate()
	{
		// A start needs a pawn state that is set and is not a DefaultPawnState.
		bool canStartFight = pawnController.pawnStateController.currentState != null && !(pawnController.pawnStateController.currentState is DefaultPawnState);
		// && binds tighter than ||, so the player's attack is enough on its own. Otherwise the
		// timer must have run out and either rightStickToStart is off or the level has
		// noArenaCombat.
		canStartFight = canStartFight && (hasMCAttacked || (!Tweakables.instance.npcSettings.rightStickToStart || UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat) && startFightTimer <= Time.time);
		// This class only sets hasWokenUp and never clears it.
		if (canStartFight && !pawnController.hasWokenUp)
		{
			pawnController.hasWokenUp = true;
		}
		return (canStartFight ? TaskStatus.Success : TaskStatus.Failure);
	}

	private void HandleOnChangeGameState(GameState previousGameState, GameState newGameState)
	{
		if (newGameState == GameState.Arena)
		{
			startFightTimer = Time.time + Tweakables.instance.npcSettings.fightStartIdleDuration;
		}
	}

	private void HandleOnGameReset()
	{
		// Resubscribes only when the handlers had removed themselves, so a reset without an attack
		// does not add them twice.
		if (hasMCAttacked && UnitySingleton<DelegateManager>.IsAvailable())
		{
			DelegateManager delegateManager = UnitySingleton<DelegateManager>.Instance;
			delegateManager.SubscribeOnProjectileActivated(_onProjectileActivatedDS);
			delegateManager.SubscribeOnPlayerWillSwordAttack(_onPlayerWillSwordAttackDS);
		}
		hasMCAttacked = false;
		startFightTimer = Time.time + Tweakables.instance.npcSettings.fightStartIdleDuration;
	}
}
