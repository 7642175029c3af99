using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for per-pawn state tracking: each animator state hash on layer 0 maps to one PawnState that
/// receives enter, exit, update, late update and hit callbacks.
/// </summary>
public abstract class PawnStateController : MonoBehaviour
{
	public Dictionary<int, PawnState> pawnStateDict;
	public PawnState currentState;
	[HideInInspector] public bool allowStateRestart = false;
	
	public Pawn pawn { get; set; }
	public PawnController pawnController { get { return pawn.pawnController; } }
	public Animator animator { get { return pawn.animator; } }
	public PawnStateController pawnStateController { get { return pawn.pawnStateController; } }
    public AnimatorStateInfo currentAnimatorStateInfo { get; set; }
	public int triggeredTriggerHash { get; set; }
	public bool lastStateChangeWasTriggered { get; set; }
	// this is the value that stores if we did a transition reset last frame.
	// We store it to know if we should restart the same state in the OnGameReset
	public bool justResetted { get; set; }
	private string logColor { get; set; }

    // controller init
	public void Init(Pawn p)
	{
        pawn = p;
        pawnStateDict = new Dictionary<int, PawnState>();
		triggeredTriggerHash = 0;
		lastStateChangeWasTriggered = true;
		justResetted = false;
        InitPawnStates();

        // set last state to default state in most cases
        currentState = pawnStateDict[HashManager.Instance.Default];

        if (pawn.IsPlayer()) {
            logColor = "cyan";
        } else {
            logColor = "yellow";
        }
		// Subscriptions are static events and must be removed in OnDestroy, or destroyed pawns
		// keep receiving them.
		GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnHit += OnHit;
	}
	
	protected virtual void OnDestroy()
	{
		if (currentState != null) {
			currentState.OnCurrentStateDestroy();	
		}
		GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnHit -= OnHit;
	}
	
	private void OnGameReset()
	{
		triggeredTriggerHash = 0;
        // this is done to avoid up to one second delay when resetting from a loop to the transition state
		lastStateChangeWasTriggered = true;
		justResetted = true;
	}
	
	public virtual void InitPawnStates()
	{
        AddState(HashManager.Instance.Default);
	}

    public void AddState(int stateHash) 
    {
        pawnStateDict[stateHash] = PawnStateFactory.CreateState(stateHash, pawn);
		pawnStateDict[stateHash].Init();
    }

	/// <summary>
	/// Unknown hashes fall back to the Default state; null only if Default was never added.
	/// </summary>
	public PawnState GetState(int stateHash)
	{
		PawnState state = null;
		if (!pawnStateDict.TryGetValue(stateHash, out state)) {
			if (!pawnStateDict.TryGetValue(HashManager.Instance.Default, out state)) {
			}
		}
		return state;
	}
	
	public void GoToState(int nextStateHash, AnimatorStateInfo animatorStateInfo)
	{
		// Read the trigger before clearing it; a change with no pending trigger counts as
		// untriggered.
		lastStateChangeWasTriggered = triggeredTriggerHash != 0;
		triggeredTriggerHash = 0;

        currentAnimatorStateInfo = animatorStateInfo;
        PawnState lastState = currentState;
		PawnState nextState = GetState(nextStateHash);
		// Exit runs before currentState is swapped and enter runs after, so each side sees the
		// other state and currentState is the new one during OnEnter.
		if (lastState != null) {
			lastState.OnExit(nextState);
		}
        currentState = nextState;
		if (nextState != null) {
			nextState.OnEnter(lastState);			
		}
		
		// Cleared only after OnEnter, so the entered state can still see that a reset happened.
		justResetted = false;
	}
	
	private void ProcessAnimatorState()
	{
		int animLayerIndex = 0;
		
        if (animator && animator.enabled && animator.isInitialized) {
		    AnimatorStateInfo newAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(animLayerIndex);
			
			// if we're not in transition and our state changed
			if (!animator.IsInTransition(animLayerIndex)) {
                if (currentAnimatorStateInfo.fullPathHash != newAnimatorStateInfo.fullPathHash) {
					GoToState(newAnimatorStateInfo.fullPathHash, newAnimatorStateInfo);
                    allowStateRestart = false;
                    return;
                }
			} 
			// if we are in transition, check whether we are going to a new state after.
			// this is usually only useful for transitions involving other states (not events)
			if (animator.IsInTransition(animLayerIndex)) {
                AnimatorStateInfo nextAnimatorStateInfo = animator.GetNextAnimatorStateInfo(animLayerIndex);
				bool stateIsRestart = false;
				
				AnimatorTransitionInfo animatorTransitionInfo = animator.GetAnimatorTransitionInfo(animLayerIndex);
				// A restart into the same state counts only when the running transition is the one
				// our pending trigger fired.
				if (triggeredTriggerHash != 0 && triggeredTriggerHash == animatorTransitionInfo.userNameHash) { 
                    if (currentAnimatorStateInfo.fullPathHash == nextAnimatorStateInfo.fullPathHash) {
                        stateIsRestart = true;
						// allow the same state to be restarted when it is not a cycle, e.g. attack
					}
				}
				// restart same state if we are not the same state and we want to restart
                if (stateIsRestart || (currentAnimatorStateInfo.fullPathHash != nextAnimatorStateInfo.fullPathHash)) {
					GoToState(nextAnimatorStateInfo.fullPathHash, nextAnimatorStateInfo);
				}
			} else if (allowStateRestart){ // check if we're restarting the same state
				// restart state if new time is close to current time and
				// this is true if we've entered this state with a trigger the previous frame
				if (triggeredTriggerHash != 0) {
					// Seconds into the current loop scaled by animator speed; e.g. normalizedTime
					// 0.01, length 2, speed 1 gives 0.02, restarting only if below this frame's
					// deltaTime.
					float adjNormTime = (newAnimatorStateInfo.normalizedTime * newAnimatorStateInfo.length) / animator.speed;
					if (adjNormTime < Time.deltaTime) { 
						GoToState(newAnimatorStateInfo.fullPathHash, newAnimatorStateInfo);
					}
				}
			}
            // Allow restart only in the frame where we trigger a state (after which we aren't controlling state changes from
            // GameEvents until next trigger is fired).
            // No coroutine example:
            // Set Trigger, wait until transition, wait a few frames, Reset Event which is still valid (as opposed to End Event).
            // GameEvent resets the trigger and waits until next transition, which will be back to the original event after which
            // allowStateRestart will be set to false. Can only use GameEvents to control state changes the frame after GameEvent is triggered.
            allowStateRestart = false;
        }
	}
	
	private void Update()
	{
		ProcessAnimatorState();

		if (currentState) {
			currentState.Update();
		}
	}
	
	private void LateUpdate()
	{
		if (currentState) {
			currentState.LateUpdate();
		}		
	}
	
    private void OnHit(HitResolution hitResolution)
    {
        // Disabled controllers ignore hits while still subscribed.
        if (enabled && currentState != null) {
            currentState.OnHit(hitResolution);
        }
    }
}
