/*
 * Component that turns additional-tick requests from GameEventManager into one extra Behavior
 * Designer tick during its next Update. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class BehaviorDesignerLateEventsHandler : MonoBehaviour
{
	private bool	additionalTickRequested;

	private void Start() 
	{
		GameEventManager.OnBehaviorTreeAdditionalTickRequest += HandleOnBehaviorTreeAdditionalTickRequest;
	}

	private void OnDestroy()
	{
		GameEventManager.OnBehaviorTreeAdditionalTickRequest -= HandleOnBehaviorTreeAdditionalTickRequest;
	}

	private void HandleOnBehaviorTreeAdditionalTickRequest()
	{
		additionalTickRequested = true;
	}
	
	private void Update()
	{
		if (additionalTickRequested)
		{
			BehaviorManager.instance.Tick();

			// Several requests before the same Update merge into a single extra tick.
			additionalTickRequested = false; 
		}
	}
}
