/*
 * Walks a boss pawn along a navmesh path to a fixed point or to an object's position. It plays a
 * gap-closer pattern while moving and an idle pattern while waiting for the player. OnEnter checks
 * the destination and sets the path, and the first OnUpdate only chooses between walking and
 * idling. Later updates switch states using two distance thresholds and advance pattern moves
 * through StartPattern, StartMove and GoToNextMove, which share hasStarted and currentMoveIndex
 * across frames. The action finishes when the gap-closer pattern runs out of moves, and OnExit
 * undoes agent and animation state unless that was already done.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Boss")]
	public class PMVoiceWalkTo : PMBossAction
	{
		public bool useGameObjectDestination;

		public Vector3 vectorDestination;

		public GameObject gameObjectDestination;

		public VoicePhase.EVoiceGapCloserPattern gapCloser = VoicePhase.EVoiceGapCloserPattern.GapCloserBasic;

		public float speed = 5f;

		public bool waitForMC = true;

		public VoicePhase.EVoiceIdlePattern waitIdlePattern = VoicePhase.EVoiceIdlePattern.IdleBasic;

		/// <summary>
		/// Measured along the walking direction: an idle pawn resumes walking once the player is
		/// less than this far behind. stoppingDistance is larger, so a player hovering near one
		/// threshold does not make the pawn flip between walking and idling.
		/// </summary>
		public float startingDistance = 0.5f;

		public float stoppingDistance = 3f;

		public float lookAtBodySpeed = 100f;

		public float lookAtHeadSpeed = 150f;

		/// <summary>
		/// Set by OnEnter and consumed by the next OnUpdate, which does nothing else that frame.
		/// </summary>
		private bool shouldStartMove;

		private bool isWalking;

		private AIBehaviorPattern pattern;

		private string currentMoveName;

		private bool hasStarted;

		private int currentMoveIndex;

		/// <summary>
		/// Records that agent and pattern cleanup has run, so OnExit does not repeat it; OnEnter's
		/// early failures also set it.
		/// </summary>
		private bool hasResetAnimations;

		public override void OnEnter()
		{
			base.OnEnter();
			NavMeshHit hit;
			Vector3 destination = ((!useGameObjectDestination) ? vectorDestination : gameObjectDestination.transform.position);
			// Snaps the destination to the nearest navmesh point within 10 units on the agent's
			// areas; if there is none, the action finishes without moving.
			if (!NavMesh.SamplePosition(destination, out hit, 10f, pawnController.navMeshAgent.areaMask))
			{
				Debug.LogWarning("Warning: VoiceWalkTo action has a destination (" + destination + " that is not close enough from navmesh.", null);
				hasResetAnimations = true;
				Finish();
				return;
			}
			pawnController.navMeshAgent.enabled = true;
			pawnController.navMeshAgent.speed = speed;
			NavMeshPath navMeshPath = new NavMeshPath();
			if (pawnController.CalculatePath(hit.position, navMeshPath))
			{
				pawnController.navMeshAgent.SetPath(navMeshPath);
				hasResetAnimations = false;
				// The agent is already following the path at this point, which is why the first
				// StartWalking skips Resume.
				isWalking = true;
				shouldStartMove = true;
			}
			else
			{
				Debug.LogWarning("Warning: couldn't find path for VoiceWalkTo action between " + pawnController.transform.position + " and " + destination + ".", null);
				hasResetAnimations = true;
				Finish();
			}
		}

		private void StartPattern(string patternName)
		{
			hasStarted = false;
			currentMoveIndex = 0;
			pattern = pawnController.behaviorPatternsDict[patternName];
			pattern.SetupForPlay(pawnController);
			// A pattern with no move to play counts as started, so the next end check moves on.
			hasStarted = StartMove();
		}

		private bool StartMove()
		{
			AIBehaviorPatternPossibilityMove move = pattern.GetMove(currentMoveIndex, pawnController);
			if (move == null)
			{
				return GoToNextMove();
			}
			currentMoveName = move.moveName;
			// pattern.OnPlayed runs only for the pattern's first move, while each move gets its
			// own OnPlayed.
			if (currentMoveIndex == 0)
			{
				pattern.OnPlayed();
			}
			move.OnPlayed();
			hasStarted = false;
			((NPCVoicePawnController)pawnController).PlaySpecialPattern(currentMoveName);
			// False means a move was launched; hasStarted turns true only later, when
			// CheckIfHasStarted sees the state running it.
			return false;
		}

		private void CheckIfHasStarted()
		{
			if (pawnController.pawnStateController.currentState.IsDoingMove(currentMoveName, true))
			{
				hasStarted = true;
			}
		}

		private bool CheckForMoveEnd()
		{
			if (!pawnController.pawnStateController.currentState.IsDoingMove(currentMoveName, false))
			{
				return GoToNextMove();
			}
			return false;
		}

		private bool GoToNextMove()
		{
			// Returning true ends the pattern: the caller then either finishes the action
			// (walking) or restarts the idle pattern (idling).
			if (pattern.IsLastMove(currentMoveIndex, pawnController))
			{
				return true;
			}
			currentMoveIndex++;
			return StartMove();
		}

		private bool ShouldWalk()
		{
			if (!waitForMC)
			{
				return true;
			}
			// Projects the pawn-to-player vector on the unit walking direction, so a negative
			// value means the player is behind. With startingDistance 0.5, a player 0.3 behind
			// gives -0.3 > -0.5 and walking starts, while 0.8 behind keeps the pawn idle.
			Vector3 walkDir = (pawnController.navMeshAgent.steeringTarget - pawnController.transform.position).normalized;
			Vector3 toPlayer = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position - pawnController.transform.position;
			if (Vector3.Dot(walkDir, toPlayer) > (0f - startingDistance))
			{
				return true;
			}
			return false;
		}

		private bool ShouldStop()
		{
			if (!waitForMC)
			{
				return false;
			}
			Vector3 walkDir = (pawnController.navMeshAgent.steeringTarget - pawnController.transform.position).normalized;
			Vector3 toPlayer = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position - pawnController.transform.position;
			// With the default of 3, walking stops only once the player is more than 3 units
			// behind along the path.
			if (Vector3.Dot(walkDir, toPlayer) < 0f - stoppingDistance)
			{
				return true;
			}
			return false;
		}

		private void StartWalking()
		{
			if (!isWalking)
			{
				isWalking = true;
				pawnController.navMeshAgent.Resume();
			}
			StartPattern(gapCloser.ToString());
		}

		private void StopWalking()
		{
			pawnController.StopSpecialPattern();
			pawnController.navMeshAgent.Stop();
		}

		private void StartIdle()
		{
			// isWalking is cleared here rather than in StopWalking, so both ways into idling
			// update it.
			isWalking = false;
			StartPattern(waitIdlePattern.ToString());
			if (pawnController.headLookController != null)
			{
				pawnController.EnableHeadLookController(true);
			}
		}

		private void StopIdle()
		{
			if (pawnController.headLookController != null)
			{
				pawnController.EnableHeadLookController(false);
			}
		}

		public override void OnUpdate()
		{
			if (shouldStartMove)
			{
				// This branch returns before base.OnUpdate and before any move-progress check.
				if (ShouldWalk())
				{
					StartWalking();
				}
				else
				{
					pawnController.navMeshAgent.Stop();
					StartIdle();
				}
				shouldStartMove = false;
				return;
			}
			base.OnUpdate();
			if (isWalking && ShouldStop())
			{
				StopWalking();
				StartIdle();
			}
			else if (!isWalking && ShouldWalk())
			{
				StopIdle();
				StartWalking();
			}
			// Until the current move is seen running, its absence must not be read as the move
			// having ended.
			if (!hasStarted)
			{
				CheckIfHasStarted();
				return;
			}
			if (isWalking)
			{
				// While the move plays, the pawn turns toward the next path corner, or along the
				// agent's velocity when it has no path.
				if (pawnController.pawnStateController.currentState.IsDoingMove(currentMoveName, false))
				{
					Vector3 velocity = Vector3.zero;
					if (pawnController.navMeshAgent.hasPath)
					{
						velocity = (pawnController.navMeshAgent.steeringTarget - pawnController.transform.position).normalized;
					}
					else if (pawnController.navMeshAgent.velocity.sqrMagnitude > 0.1f)
					{
						velocity = pawnController.navMeshAgent.velocity;
					}
					if (velocity.sqrMagnitude > 0.1f)
					{
						Helper.ProgressiveRotate(pawnController.transform, velocity, pawnController.aiPawn.rotationSpeed, Time.deltaTime);
					}
					if (pawnController.pawnStateController.currentState.IsUsingGapCloserMovement())
					{
						// The stop distance is clamped to at least 0.1, so a zero setting still
						// triggers. The end-loop trigger fires only once the path is computed and
						// the main gap-closer move is playing.
						float gapCloserStopDistance = Mathf.Max(0.1f, ((AutoGeneratedPawnState)pawnController.pawnStateController.currentState).gapCloserStoppingDistance);
						bool reachedStop = !pawnController.navMeshAgent.pathPending && pawnController.navMeshAgent.remainingDistance < gapCloserStopDistance && pawnController.pawnStateController.currentState.IsGapCloserMainMove();
						if (reachedStop)
						{
							pawnController.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TEndAutomatizedLoop);
							pawnController.ResetNavMeshDestination();
						}
					}
				}
				// Once the gap-closer pattern has no moves left, the agent is reset and disabled
				// and the action finishes.
				if (CheckForMoveEnd())
				{
					pawnController.StopAndResetNavMeshAgentPath(true, true);
					pawnController.StopSpecialPattern();
					hasResetAnimations = true;
					pawnController.navMeshAgent.enabled = false;
					Finish();
				}
				return;
			}
			// While idling, the pawn faces the player, and the idle pattern restarts whenever it
			// ends, looping until ShouldWalk turns true.
			Look();
			if (CheckForMoveEnd())
			{
				StartPattern(waitIdlePattern.ToString());
			}
		}

		public override void OnExit()
		{
			// Skipped when the finish path or an OnEnter failure already did this cleanup.
			if (!hasResetAnimations && pawnController.navMeshAgent != null)
			{
				pawnController.StopAndResetNavMeshAgentPath(true, true);
				pawnController.StopSpecialPattern();
				pawnController.navMeshAgent.enabled = false;
				hasResetAnimations = true;
			}
			// The head-look controller is enabled only while idling, so it is turned off only in
			// that case.
			if (!isWalking && pawnController.headLookController != null)
			{
				pawnController.EnableHeadLookController(false);
			}
			base.OnExit();
		}

		private void Look()
		{
			Transform playerTransform = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform;
			// Aims at a point 1.7 units along the player's up axis from the player's position.
			Vector3 toLookTarget = playerTransform.position - pawnController.transform.position + playerTransform.up * 1.7f;
			// If ExecuteLookAtUpdate returns false, the body rotates instead, using
			// lookAtBodySpeed, or the pawn's rotationSpeed when that is not positive.
			if (!Helper.IsZero(toLookTarget) && !pawnController.ExecuteLookAtUpdate(pawnController.transform.position + toLookTarget, lookAtHeadSpeed, lookAtBodySpeed))
			{
				Helper.ProgressiveRotate(pawnController.transform, toLookTarget, (lookAtBodySpeed > 0f) ? lookAtBodySpeed : pawnController.aiPawn.rotationSpeed, Time.deltaTime);
			}
		}
	}
}
