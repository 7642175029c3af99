/*
 * Spreads queued load actions over frames so each frame spends about criticalFrameDuration seconds
 * on them, holding a "DelayedLoading" loading thread while work is pending and destroying itself
 * once the queue stays empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DelayedLoadingManager : UnitySingleton<DelayedLoadingManager>
{
	private const float criticalFrameDuration = 0.2f;

	private float frameLoadingStartDate;
	
	Queue<Action> pendingActions;

	private bool didEnd = false;

	private int forceRemainingTime = 1;

	public DelayedLoadingManager()
	{
	}

	int destroyFrame = -1;

	public override void Init()
	{
		base.Init ();
		pendingActions = new Queue<Action>();
		// Backdated so the budget counts as already spent until the first Update restarts it.
		frameLoadingStartDate = Time.realtimeSinceStartup - criticalFrameDuration;
	}
	
	void Update()
	{
		if(didEnd)
		{
			if(pendingActions.Count == 0)
			{
				GlobalGameManager.Instance.CloseLoadingThread("DelayedLoading");
				Destroy(gameObject);
			}
			else
			{
				didEnd = false;
			}
		}

		while (pendingActions.Count > 0 && HasRemainingTimeInFrame())
		{
			pendingActions.Dequeue().Invoke();
			destroyFrame = Time.frameCount + 2;
			if(pendingActions.Count == 0)
			{
				didEnd = true;
			}
			forceRemainingTime += 2;
		}
		
		frameLoadingStartDate = Time.realtimeSinceStartup;
		if(pendingActions.Count == 0 && destroyFrame < Time.frameCount)
		{
			Destroy(gameObject);
		}
	}
	
	public void StartLoading(Action action, bool forceDelay = false)
	{
		if((GlobalGameManager.Instance.LoadingState == LoadingState.LevelReady && GlobalGameManager.Instance.GlobalGameState == GlobalGameState.Level) 
			|| (HasRemainingTimeInFrame() && !forceDelay))
		{
			action();
		}
		else
		{
			if(pendingActions.Count == 0)
			{
				GlobalGameManager.Instance.AddLoadingThread("DelayedLoading", 10f); 
			}
			
			pendingActions.Enqueue(action);
			forceRemainingTime = 1;
		}
		destroyFrame = Time.frameCount + 2;
	}
	
	/// <summary>
	/// True within 0.2 s of the last Update's end; past that, each call decrements
	/// forceRemainingTime and returns true once it goes negative, so from 1 the second over-budget
	/// call runs one action anyway, which adds 2.
	/// </summary>
	public bool HasRemainingTimeInFrame()
	{
		bool b =  Time.realtimeSinceStartup - Instance.frameLoadingStartDate < criticalFrameDuration;
		if(!b)
		{
			forceRemainingTime--;
		}
		return b || forceRemainingTime < 0;
	}
}
