/*
 * A HexagonPillar whose blocking is done by moving obstacle colliders up and down rather than by
 * animation. Awake records each obstacle's raised height and collects the trigger boxes.
 * PhysicalOpen lifts the obstacles and sets Opening, which Update completes on the next frame.
 * PhysicalClose only schedules a random end time; Update then calls OnClosed, which drops the
 * obstacles. With a deep check, CanOpen also refuses to open while the player or boss is near a
 * trigger box.
 */
using UnityEngine;

public class MazeHexagonPillarCollisionsHandler : HexagonPillar 
{
	public GameObject obstacleCollidersContainer;
	public GameObject triggerCollidersContainer;

	Collider[] obstacleColliders;
	/// <summary>
	/// Raised world heights, index-aligned with obstacleColliders.
	/// </summary>
	float[] obstacleY;

	Collider[] triggerColliders;

	TriggerInterruptorNotOptim specificInterruptor;
	/// <summary>
	/// Time.time at which a pending close finishes; -1 until the first close.
	/// </summary>
	float closingEndDate = -1f;

	public override void Awake()
	{
		base.Awake(); 		

		// Get obstacle collider objects
		if (obstacleCollidersContainer != null)
		{
			obstacleColliders = obstacleCollidersContainer.GetComponentsInChildren<Collider>();
			obstacleY = new float[obstacleColliders.Length];
			// Heights are captured before EnableObstacle moves anything, so the raised position is
			// the scene's starting one.
			for (int i = 0; i < obstacleY.Length; i++)
				obstacleY[i] = obstacleColliders[i].transform.position.y;
		}


		// Get trigger collider objects
		triggerColliders = triggerCollidersContainer.GetComponentsInChildren<Collider>();
		     
		// default state
		EnableObstacle(openAtStart);

		// Kept as the concrete type so CanOpen can read its layerMask.
		if (_lockTriggerInterruptor is TriggerInterruptorNotOptim)
			specificInterruptor = (TriggerInterruptorNotOptim)_lockTriggerInterruptor;
	}

	void Update()
	{
		// An opening pillar is marked opened on the first Update after PhysicalOpen.
		if (CurrentState == State.Opening)
		{
			OnOpened();
		}
		else if (CurrentState == State.Closing)
		{
			// A closing pillar waits here until the random delay set in PhysicalClose has passed.
			if (Time.time >= closingEndDate)
				OnClosed();
		}
	}

	void EnableObstacle(bool enable)
	{
		if (obstacleColliders != null)
		{
			for (int i = 0; i < obstacleColliders.Length; i++)
			{
				Vector3 pos = obstacleColliders[i].transform.position;
				// Lowering moves a collider 10 units below its recorded height instead of
				// disabling it; a recorded y of 2 becomes -8.
				pos.y = enable ? obstacleY[i] : obstacleY[i]-10f;
				obstacleColliders[i].transform.position = pos;
			}
		}
	}

	protected override bool CanOpen(bool deepCheck = false)
	{
		bool baseCheck = base.CanOpen(deepCheck);

		if (baseCheck && deepCheck)
		{
			// Check character interruptions
			PawnController ccPlayer = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnController;	
			PawnController ccBoss = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).pawnController;	

			// Each delta is the pawn's movement between its last fixed update and now. Its
			// projection on each box axis pads the half extents, so a moving pawn near the edge
			// still counts as inside.
			Vector3 deltaPlayer = ccPlayer.lastFixedUpdatePosition - ccPlayer.transform.position;
			Vector3 deltaBoss = ccBoss.lastFixedUpdatePosition - ccBoss.transform.position;

			foreach (var col in triggerColliders)
			{
				if (col is BoxCollider)
				{
					BoxCollider boxCollider = (BoxCollider)col;

					Vector3 worldCenter = boxCollider.transform.position + boxCollider.transform.rotation * boxCollider.center;
					float halfX = Mathf.Max(
						Mathf.Abs(Vector3.Dot(boxCollider.transform.right, deltaPlayer)),
						Mathf.Abs(Vector3.Dot(boxCollider.transform.right, deltaBoss)));
					float halfY = Mathf.Max(
						Mathf.Abs(Vector3.Dot(boxCollider.transform.up, deltaPlayer)),
						Mathf.Abs(Vector3.Dot(boxCollider.transform.up, deltaBoss)));
					float halfZ = Mathf.Max(
						Mathf.Abs(Vector3.Dot(boxCollider.transform.forward, deltaPlayer)),
						Mathf.Abs(Vector3.Dot(boxCollider.transform.forward, deltaBoss)));

					// Example: a box of size (2,4,2) with the player's delta projecting 0.5 on the
					// box's right axis and the boss's delta 0.3 gives a half X of 1 + 0.5 = 1.5.
					Vector3 worldHalfExtents = boxCollider.size/2f + new Vector3(halfX, halfY, halfZ);

					// Anything on the interruptor's layers inside the padded box blocks opening.
					if (Physics.CheckBox(worldCenter, worldHalfExtents, boxCollider.transform.rotation, specificInterruptor.layerMask))
					{
						return false;
					}
				}
				else 
					Debug.LogError("!!Trigger used in MazeHexagonPillarCollisionsHandler is not a box!!", col.gameObject);

			}
		}

		// Reached when deepCheck is false or no trigger box overlapped; the base result is
		// returned unchanged.
		return baseCheck;
	}

	protected override void PhysicalOpen(bool tempClose)
	{
		if (_impulseCollider != null)
			_impulseCollider.enabled = true;
		CurrentState = State.Opening;
		EnableObstacle(true);

		// Wait, then close
		if (_duration>0f && !tempClose)
		{
			// A temporary open, or a duration of zero or less, skips the timed close.
			base.StartCoroutine(WaitToClose());
		}
	}

	protected override void PhysicalClose()
	{
		// The delay is a random float between _minTime and _maxTime; with 0.5 and 1.5 the pillar
		// closes 0.5 to 1.5 seconds from now.
		closingEndDate = Time.time + Random.Range(_minTime, _maxTime);
	}

	protected override void OnClosed()
	{
		// The base handling runs first, then the obstacles are dropped.
		base.OnClosed();
		EnableObstacle(false);
	}
}
