/*
 * Behavior tree condition tracking activated flagstones through game events and targeting the
 * earliest-activated one on the nemesis controller and a shared variable. It succeeds when a
 * flagstone is active, close combat is off and the nemesis is not hiding, fleeing or showing. When
 * the targeted flagstone gives way to another, the next update fails once so the tree can react to
 * the new target.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

	[TaskCategory("Nemesis")]
    public class CNemesisActiveFlagstone : Conditional
	{
        public SharedGameObject activeFlagstone;
        /// <summary>
        /// When true, a Success is repeated on later updates without rechecking, until OnStart
        /// resets lastStatus.
        /// </summary>
        public bool keepSuccessUntilRestart;

        private NPCNemesisPawnController nemesisPawnController;
        private List<GameObject> activeFlagstones;
        private TaskStatus lastStatus;
        private bool resetFlagstone = false;

		public override void OnAwake()
		{
            if (this.nemesisPawnController == null)
            {
                activeFlagstones = new List<GameObject>();
                nemesisPawnController = this.gameObject.GetComponent<NPCNemesisPawnController>();
            }

            GameEventManager.OnFlagstoneActivated += HandleOnFlagstoneActivated;
            GameEventManager.OnFlagstoneDeactivated += HandleOnFlagstoneDeactivated;
		}

		public override void OnBehaviorComplete()
		{
            GameEventManager.OnFlagstoneActivated -= HandleOnFlagstoneActivated;
            GameEventManager.OnFlagstoneDeactivated -= HandleOnFlagstoneDeactivated;
		}

        void HandleOnFlagstoneActivated(GameObject go)
        {
            if (activeFlagstones.Count == 0)
            {
                activeFlagstone.Value = go;
                nemesisPawnController.targetFlagstone = go;
            }

            activeFlagstones.Add(go);
        }

        void HandleOnFlagstoneDeactivated(GameObject go)
        {
            // Deactivating a flagstone that is not first in the list only removes it; the current
            // target stays.
            if (activeFlagstones.IndexOf(go) == 0)
            {
                if (activeFlagstones.Count > 1)
                {
                    activeFlagstone.Value = activeFlagstones[1];
                    nemesisPawnController.targetFlagstone = activeFlagstones[1];
                    // Requests a single Failure on the next update so the tree sees the retarget.
                    resetFlagstone = true;
                }
                else
                {
                    activeFlagstone.Value = null;
                    nemesisPawnController.targetFlagstone = null;
                }
            }

            activeFlagstones.Remove(go);
        }

        public override void OnStart()
        {
            base.OnStart();
            resetFlagstone = false;
            // Starting at Failure means the latch engages only after a real successful check in
            // this run.
            lastStatus = TaskStatus.Failure;
        }

        public override TaskStatus OnUpdate()
        {
            // Checked before the latch, so a retarget yields one Failure even while a success is
            // latched; lastStatus is left unchanged, so the latch resumes afterward unless OnStart
            // runs first.
            if (resetFlagstone)
            {
                resetFlagstone = false;
                return TaskStatus.Failure;
            }

            if (keepSuccessUntilRestart && lastStatus == TaskStatus.Success)
            {
                return lastStatus;
            }

            bool condition = nemesisPawnController.currentHideAndSeekState != NPCNemesisPawnController.ENemesisHideAndSeekState.Hide
                && nemesisPawnController.currentHideAndSeekState != NPCNemesisPawnController.ENemesisHideAndSeekState.Flee
                && nemesisPawnController.currentHideAndSeekState != NPCNemesisPawnController.ENemesisHideAndSeekState.Show
                && activeFlagstones.Count > 0
                && !UnitySingleton<GameManager>.Instance.closeCombatModeOn;
            TaskStatus returnedTaskStatus = condition ? TaskStatus.Success : TaskStatus.Failure;
            lastStatus = returnedTaskStatus;
            return returnedTaskStatus;
        }
    }
