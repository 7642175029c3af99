/*
 * Behavior tree condition that, when the drone controller requests an attack pattern, sets that
 * pattern up from the controller's pattern collection and publishes its name to a shared variable
 * for later tasks.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

	[TaskCategory("MothershipDrone")]
	public class CMothershipDroneExecuteAttackPattern : Conditional
	{
		public SharedString attackPattern;

		private NPCMothershipDronePawnController controller;

		public override void OnAwake()
		{
			if (this.controller == null)
			{
				this.controller = this.gameObject.GetComponent<NPCMothershipDronePawnController>();
			}
		}

		public override TaskStatus OnUpdate()
		{
			if (this.controller.shouldPlayAttackPattern)
			{
                try
                {
                    // Any exception from the lookup or from SetupForPlay is caught below, logged,
                    // and turned into Failure; attackPattern is written only after setup succeeds,
                    // so it keeps its old value on failure.
                    this.controller.behaviorPatternsDict[this.controller.attackPatternToPlay].SetupForPlay(this.controller);
                    this.attackPattern.Value = this.controller.attackPatternToPlay;
                    return TaskStatus.Success;
                }
                catch (Exception e)
                {
                    Debug.LogError("Error " + e.ToString() + ": Mothership asked to play attack pattern " + this.controller.attackPatternToPlay + " which does not seem to exist. Please check spelling.");
                    return TaskStatus.Failure;
                }
			}
			// No request pending: fail without touching the shared pattern name.
			return TaskStatus.Failure;
		}
	}
