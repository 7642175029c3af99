/*
 * Behavior tree condition tracking active cyber baits through game events and exposing the
 * earliest-started one as the nemesis's target, both in a shared variable and on the controller.
 * Start events append to a list, stop events remove from it and promote the next bait when the
 * current target stops. The task succeeds while any bait is active, close combat mode is off and
 * the current pattern is not a fury pattern.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

	[TaskCategory("Nemesis")]
    public class CNemesisActiveBaitAlarm : Conditional
	{
        public SharedGameObject activeBait;

        private NPCNemesisPawnController nemesisPawnController;
        private List<GameObject> activeBaits;

		public override void OnAwake()
		{
            if (this.nemesisPawnController == null)
            {
                activeBaits = new List<GameObject>();
                nemesisPawnController = this.gameObject.GetComponent<NPCNemesisPawnController>();
            }

            GameEventManager.OnCyberBaitStart += HandleOnCyberBaitStart;
            GameEventManager.OnCyberBaitStop += HandleOnCyberBaitStop;
		}

		public override void OnBehaviorComplete()
		{
            GameEventManager.OnCyberBaitStart -= HandleOnCyberBaitStart;
            GameEventManager.OnCyberBaitStop -= HandleOnCyberBaitStop;
		}

        void HandleOnCyberBaitStart(GameObject go)
        {
            // Only the first bait becomes the target; later ones wait in the list in start order.
            if (activeBaits.Count == 0)
            {
                activeBait.Value = go;
                nemesisPawnController.targetCyberBait = go;
            }

            activeBaits.Add(go);
        }

        void HandleOnCyberBaitStop(GameObject go)
        {
            // Promotion happens only when the stopped bait is both the current target and at the
            // head of the list; index 1 is then the next bait, read before the Remove below shifts
            // the list.
            if (go == activeBait.Value && activeBaits.IndexOf(go) == 0)
            {
                if (activeBaits.Count > 1)
                {
                    activeBait.Value = activeBaits[1];
                    nemesisPawnController.targetCyberBait = activeBaits[1];
                }
                else
                {
                    activeBait.Value = null;
                    nemesisPawnController.targetCyberBait = null;
                }
            }

            activeBaits.Remove(go);
        }

        public override TaskStatus OnUpdate()
        {
            bool condition = !UnitySingleton<GameManager>.Instance.closeCombatModeOn
                && (nemesisPawnController.currentPlayedPattern == null || !nemesisPawnController.currentPlayedPattern.isFury)
                && activeBaits.Count > 0;
            return condition ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
