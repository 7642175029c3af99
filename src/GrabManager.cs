/*
 * Runs the in-game sequences (grab, melee attack, phase change, game over) between the player pawn
 * and the boss, driven by GameEventManager events. A trigger handler stores the sequence type and
 * id, then SequenceStart runs a fixed chain of setup steps (navmesh, camera, collisions,
 * placement, animator, visibility). An end event or OnIGSLastAnimEnd calls SequenceEnd, which
 * reverses those steps. A new sequence starts only when sequenceInProcess is false. During a grab,
 * Update polls GrabQTEInfo each frame and reports success either as an event or as an animator
 * trigger, depending on which IGS system is in use.
 */
using UnityEngine;

public class GrabManager : UnitySingleton<GrabManager>
{
	public Camera grabCamera;

	public IGSRuntimeSettings igsRuntimeSettings;

	public GameObject freeSpaceCylinder;

	private Pawn mainCharacter { get; set; }

	private Pawn boss { get; set; }

	private Animator cameraAnimator { get; set; }

	public bool sequenceInProcess { get; set; }

	private GameSequenceType sequenceType { get; set; }

	private GrabSequenceId grabSequenceId { get; set; }

	private MeleeSequenceId meleeSequenceId { get; set; }

	private PhaseChangeSequenceId phaseChangeSquenceId { get; set; }

	private GameOverSequenceId gameOverSquenceId { get; set; }

	private GrabQTEInfo grabQTEInfo { get; set; }

	private bool isGrabSuccess { get; set; }

	public bool useNewIGSSystem { get; set; }

	/// <summary>
	/// Cleared by ProcessAnimator when a sequence starts and set by OnOverrideIGSPawnEndState;
	/// while set, mcEndStateGround chooses the main character's end pose in place of the default
	/// rule.
	/// </summary>
	private bool mcEndStateOverride { get; set; }

	private bool mcEndStateGround { get; set; }

	private bool bossEndStateOverride { get; set; }

	private bool bossEndStateGround { get; set; }

	/// <summary>
	/// Cleared at every sequence start, end and reset, so a request only affects the sequence that
	/// is running; SequenceEnd and ProcessTransforms read it before it is cleared.
	/// </summary>
	public bool transitionToCombat2D { get; set; }

	private void Start()
	{
		// Pawns are looked up once for the arena state, and every later method works on these
		// cached references.
		mainCharacter = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
		boss = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
		cameraAnimator = GetComponentInChildren<Animator>();
		grabQTEInfo = new GrabQTEInfo();
		OnGameReset();
		GameEventManager.OnTriggerGrab += OnTriggerGrab;
		GameEventManager.OnGrabEnd += GrabEnd;
		GameEventManager.OnTriggerMelee += MeleeStart;
		GameEventManager.OnTriggerMeleeSequence += MeleeStartSequence;
		GameEventManager.OnMeleeEnd += MeleeEnd;
		GameEventManager.OnTriggerPhaseChange += ChangePhaseStart;
		GameEventManager.OnTriggerPhaseChangeSequence += ChangePhaseStartSequence;
		GameEventManager.OnChangePhaseEnd += ChangePhaseEnd;
		GameEventManager.OnTriggerGameOver += GameOverStart;
		GameEventManager.OnTriggerGameOverSequence += GameOverStartSequence;
		GameEventManager.OnGameOverEnd += GameOverEnd;
		GameEventManager.OnIGSLastAnimEnd += OnIGSLastAnimEnd;
		GameEventManager.OnOverrideIGSPawnEndState += OnOverrideIGSPawnEndState;
		GameEventManager.OnHit += OnHit;
		// The health subscription depends on the player pawn being found; OnDestroy repeats the
		// same check before unsubscribing.
		if (mainCharacter != null)
		{
			mainCharacter.damageable.OnHealthChanged += OnHealthChanged;
		}
		GameEventManager.OnGameReset += OnGameReset;
	}

	private void OnDestroy()
	{
		GameEventManager.OnTriggerGrab -= OnTriggerGrab;
		GameEventManager.OnGrabEnd -= GrabEnd;
		GameEventManager.OnTriggerMelee -= MeleeStart;
		GameEventManager.OnTriggerMeleeSequence -= MeleeStartSequence;
		GameEventManager.OnMeleeEnd -= MeleeEnd;
		GameEventManager.OnTriggerPhaseChange -= ChangePhaseStart;
		GameEventManager.OnTriggerPhaseChangeSequence -= ChangePhaseStartSequence;
		GameEventManager.OnChangePhaseEnd -= ChangePhaseEnd;
		GameEventManager.OnTriggerGameOver -= GameOverStart;
		GameEventManager.OnTriggerGameOverSequence -= GameOverStartSequence;
		GameEventManager.OnGameOverEnd -= GameOverEnd;
		GameEventManager.OnIGSLastAnimEnd -= OnIGSLastAnimEnd;
		GameEventManager.OnOverrideIGSPawnEndState -= OnOverrideIGSPawnEndState;
		GameEventManager.OnHit -= OnHit;
		if (mainCharacter != null)
		{
			mainCharacter.damageable.OnHealthChanged -= OnHealthChanged;
		}
		GameEventManager.OnGameReset -= OnGameReset;
	}

	/// <summary>
	/// Aborts a running sequence directly rather than through SequenceEnd, so it resets only the
	/// flags, the QTE and the combat camera, then broadcasts IGSGameReset.
	/// </summary>
	private void OnGameReset()
	{
		if (sequenceInProcess)
		{
			sequenceInProcess = false;
			sequenceType = GameSequenceType.None;
			grabQTEInfo.Deactivate();
			GameEventManager.RequestCameraCombat();
			transitionToCombat2D = false;
			GameEventManager.IGSGameReset();
		}
	}

	private void Update()
	{
		// CheckQTESuccess comes last in the && chain, so input is only counted while the game is
		// neither paused nor unfocused, a grab is running, the player is alive, and the QTE is
		// active and not yet won.
		if (UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.Paused && UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.NotFocused && sequenceInProcess && sequenceType == GameSequenceType.Grab && mainCharacter.damageable.hp > 0f && grabQTEInfo.IsActive() && !grabQTEInfo.IsSuccess() && grabQTEInfo.CheckQTESuccess())
		{
			// Setting this before deactivating means GrabQTEEnd will not report a failure for this
			// grab.
			isGrabSuccess = true;
			if (Helper.RuntimeUsingNewIGSSystem())
			{
				GameEventManager.GrabQTESuccess();
			}
			else
			{
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabSuccess);
			}
			grabQTEInfo.Deactivate();
		}
	}

	/// <summary>
	/// Does nothing once the player has no health; a missing props object is rejected with a
	/// warning instead of activating the QTE.
	/// </summary>
	public void GrabQTEStart(GrabQTEProperties props)
	{
		if (mainCharacter.damageable.hp > 0f)
		{
			if ((bool)props)
			{
				grabQTEInfo.SetActive(props);
			}
			else
			{
				Debug.LogWarning("GrabQTEStart cancelled because no GrabQTEProperties was provided");
			}
		}
	}

	/// <summary>
	/// Closes the QTE window; failure is reported only if Update never set isGrabSuccess, which
	/// OnTriggerGrab resets at the start of each grab.
	/// </summary>
	public void GrabQTEEnd()
	{
		grabQTEInfo.Deactivate();
		if (!isGrabSuccess)
		{
			GameEventManager.GrabQTEFail();
		}
	}

	/// <summary>
	/// On the player's death the grab-success trigger is cleared on all animators, so a success set
	/// earlier cannot still be consumed.
	/// </summary>
	private void OnHealthChanged(float HP)
	{
		if (HP <= 0f)
		{
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabSuccess);
		}
	}

	private void OnHit(HitResolution hitResolution)
	{
		// A grab starts only for hits that report a grab and target the player; it is re-raised
		// through GameEventManager.TriggerGrab rather than calling OnTriggerGrab directly.
		if (hitResolution.WillTriggerGrab() && hitResolution.targetPawnOwner != null && hitResolution.targetPawnOwner.IsPlayer())
		{
			GameEventManager.TriggerGrab(hitResolution.hitProperties.grabSequenceId);
		}
	}

	private void OnTriggerGrab(GrabSequenceId sequenceId)
	{
		if (!sequenceInProcess)
		{
			sequenceType = GameSequenceType.Grab;
			grabSequenceId = sequenceId;
			isGrabSuccess = false;
			SequenceStart();
		}
	}

	/// <summary>
	/// Reads the boss controller: with no melee id set it falls back to the controller's grab id,
	/// and logs an error when that is also unset.
	/// </summary>
	private void MeleeStart()
	{
		if (boss.aiPawn.aiPawnController.meleeSequenceId == MeleeSequenceId.None)
		{
			if (boss.aiPawn.aiPawnController.grabSequenceId != 0)
			{
				OnTriggerGrab(boss.aiPawn.aiPawnController.grabSequenceId);
			}
			else
			{
				Debug.LogError("Failed to trigger melee stance " + boss.aiPawn.aiPawnController.currentStance + ". Check with programmer!");
			}
		}
		else
		{
			MeleeStartSequence(boss.aiPawn.aiPawnController.meleeSequenceId);
		}
	}

	/// <summary>
	/// The id is stored before the running check, but ids are read only during SequenceStart, so
	/// overwriting it while another sequence runs does not change that sequence.
	/// </summary>
	private void MeleeStartSequence(MeleeSequenceId sequenceId)
	{
		meleeSequenceId = sequenceId;
		if (!sequenceInProcess)
		{
			sequenceType = GameSequenceType.MeleeAttack;
			SequenceStart();
		}
	}

	private void ChangePhaseStart()
	{
		ChangePhaseStartSequence(boss.aiPawn.aiPawnController.phaseChangeSequenceId);
	}

	private void ChangePhaseStartSequence(PhaseChangeSequenceId sequenceId)
	{
		phaseChangeSquenceId = sequenceId;
		if (!sequenceInProcess)
		{
			sequenceType = GameSequenceType.PhaseChange;
			SequenceStart();
		}
	}

	private void GameOverStart()
	{
		GameOverStartSequence(boss.aiPawn.aiPawnController.gameOverSequenceId);
	}

	private void GameOverStartSequence(GameOverSequenceId sequenceId)
	{
		gameOverSquenceId = sequenceId;
		if (!sequenceInProcess)
		{
			sequenceType = GameSequenceType.GameOver;
			GameEventManager.RegenFullHP(0f);
			SequenceStart();
		}
	}

	/// <summary>
	/// sequenceInProcess is set first, so triggers raised by listeners of InGameSequenceStart are
	/// ignored. ProcessTransforms must run before ProcessAnimator, because TriggerIGS receives the
	/// freeSpaceCylinder transform that ProcessTransforms positions. The success trigger is cleared
	/// before TGrabStart fires, so a success left set by an earlier grab is not consumed by this
	/// one.
	/// </summary>
	private void SequenceStart()
	{
		sequenceInProcess = true;
		transitionToCombat2D = false;
		ProcessNavmeshAgent(true);
		GameEventManager.InGameSequenceStart(sequenceType);
		ProcessCamera(true);
		ProcessCollisions(true);
		ProcessTransforms(true);
		if (sequenceType == GameSequenceType.Grab)
		{
			ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabSuccess);
		}
		ProcessAnimator(true);
		ProcessVisibility(true);
	}

	/// <summary>
	/// Sends the same hash to the camera animator and to both pawns so their sequence animations
	/// start together.
	/// </summary>
	private void SetAnimTrigger(int id)
	{
		cameraAnimator.SetTrigger(id);
		mainCharacter.pawnController.SetAnimTrigger(id);
		boss.pawnController.SetAnimTrigger(id);
	}

	/// <summary>
	/// The int overload feeds SetInteger (used for the grab id); the float overload below feeds
	/// SetFloat (used for the melee, phase change and game over ids).
	/// </summary>
	private void SetAnimParameter(int id, int value)
	{
		cameraAnimator.SetInteger(id, value);
		mainCharacter.pawnController.SetAnimParameter(id, value);
		boss.pawnController.SetAnimParameter(id, value);
	}

	private void SetAnimParameter(int id, float value)
	{
		cameraAnimator.SetFloat(id, value);
		mainCharacter.pawnController.SetAnimParameter(id, value);
		boss.pawnController.SetAnimParameter(id, value);
	}

	/// <summary>
	/// Unlike the setters, this skips the boss when it is missing or destroyed.
	/// </summary>
	private void ResetAnimTrigger(int id)
	{
		cameraAnimator.ResetTrigger(id);
		mainCharacter.pawnController.ResetAnimTrigger(id);
		if ((bool)boss)
		{
			boss.pawnController.ResetAnimTrigger(id);
		}
	}

	/// <summary>
	/// sequenceType is not reset here, so the camera and animator steps read the type of the ending
	/// sequence. sequenceInProcess is cleared just before InGameSequenceEnd, so listeners see no
	/// running sequence. The navmesh agent is re-enabled only after ProcessTransforms has placed
	/// the pawns, and transitionToCombat2D is cleared last because ProcessTransforms reads it.
	/// </summary>
	private void SequenceEnd()
	{
		if (transitionToCombat2D)
		{
			UnitySingleton<GameManager>.Instance.combat2DOn = true;
		}
		ProcessCamera(false);
		ProcessCollisions(false);
		ProcessTransforms(false);
		ProcessAnimator(false);
		ProcessVisibility(false);
		sequenceInProcess = false;
		GameEventManager.InGameSequenceEnd(sequenceType);
		ProcessNavmeshAgent(false);
		transitionToCombat2D = false;
	}

	/// <summary>
	/// Deactivation raises GrabQTEActivate(false) only if the QTE was still active.
	/// </summary>
	private void GrabEnd()
	{
		grabQTEInfo.Deactivate();
		SequenceEnd();
	}

	/// <summary>
	/// This handler and the two below call SequenceEnd without checking sequenceInProcess, unlike
	/// OnIGSLastAnimEnd.
	/// </summary>
	private void MeleeEnd()
	{
		SequenceEnd();
	}

	private void ChangePhaseEnd()
	{
		SequenceEnd();
	}

	private void GameOverEnd()
	{
		SequenceEnd();
	}

	private void OnIGSLastAnimEnd()
	{
		// The guard makes a late last-animation event after an end or reset do nothing.
		if (sequenceInProcess)
		{
			if (sequenceType == GameSequenceType.Grab)
			{
				grabQTEInfo.Deactivate();
			}
			SequenceEnd();
		}
	}

	private void ProcessCamera(bool start)
	{
		if (start)
		{
			GameEventManager.RequestCameraChange(CameraManager.CameraType.GameSequence);
		}
		else
		{
			// In levels with arena combat, phase change and game over also turn close combat off
			// before the combat camera is requested.
			if (!UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat && (sequenceType == GameSequenceType.PhaseChange || sequenceType == GameSequenceType.GameOver))
			{
				GameEventManager.RequestCloseCombatOff();
			}
			GameEventManager.RequestCameraCombat();
		}
	}

	private void ProcessCollisions(bool start)
	{
		if (start)
		{
			// The player's dodge collision setup is reused for the whole length of the sequence.
			mainCharacter.playerPawn.playerPawnController.SetCollisionForDodgeStart();
		}
		else
		{
			mainCharacter.playerPawn.playerPawnController.SetCollisionForDodgeEnd();
		}
	}

	private void ProcessNavmeshAgent(bool start)
	{
		if (start)
		{
			boss.navMeshAgent.enabled = false;
		}
		else
		{
			boss.navMeshAgent.enabled = true;
		}
	}

	private void ProcessTransforms(bool start)
	{
		if (start)
		{
			// Example: with the player at the origin and a flat vector of (4,0,2), the search
			// center is the midpoint (2,0,1); a phase change uses the boss position instead.
			Vector3 flatVectorBetweenPoints = Helper.GetFlatVectorBetweenPoints(mainCharacter.transform.position, boss.transform.position);
			IGSProperties igsProps = GetIGSProps(sequenceType);
			GameObject closestLocation = null;
			if (igsProps != null && !string.IsNullOrEmpty(igsProps.igsLocationTag))
			{
				Vector3 searchCenter = ((sequenceType != GameSequenceType.PhaseChange) ? (mainCharacter.transform.position + flatVectorBetweenPoints / 2f) : boss.transform.position);
				GameObject[] locations = GameObject.FindGameObjectsWithTag(igsProps.igsLocationTag);
				// Squared distances keep the same ordering without a square root. Starting at
				// infinity lets the first candidate win, and an empty tag search leaves
				// closestLocation null.
				float closestSqrDistance = float.PositiveInfinity;
				for (int i = 0; i < locations.Length; i++)
				{
					GameObject candidate = locations[i];
					float sqrDistance = Vector3.SqrMagnitude(candidate.transform.position - searchCenter);
					if (sqrDistance < closestSqrDistance)
					{
						closestSqrDistance = sqrDistance;
						closestLocation = candidate;
					}
				}
			}
			// A tagged location supplies both position and rotation. Otherwise the center is
			// snapped to the free-space navmesh, clamped to the 2D combat line when that mode is
			// on, and turned to face along the player-to-boss vector.
			if ((bool)closestLocation)
			{
				freeSpaceCylinder.transform.position = closestLocation.transform.position;
				freeSpaceCylinder.transform.rotation = closestLocation.transform.rotation;
			}
			else
			{
				freeSpaceCylinder.transform.position = GetFreeSpaceCenter((sequenceType != GameSequenceType.PhaseChange) ? (mainCharacter.transform.position + flatVectorBetweenPoints / 2f) : boss.transform.position);
				if (UnitySingleton<GameManager>.Instance.combat2DOn)
				{
					freeSpaceCylinder.transform.position = Helper.GetCombat2dConstrainedPosition(UnitySingleton<GameManager>.Instance.combat2dReference, freeSpaceCylinder.transform.position);
				}
				freeSpaceCylinder.transform.rotation = Quaternion.LookRotation(flatVectorBetweenPoints);
			}
		}
		else if (transitionToCombat2D)
		{
			// Puts the player at local x -5 and warps the boss to local x +5 of the 2D combat
			// reference, so they stand on opposite sides of it.
			if (UnitySingleton<GameManager>.Instance.combat2dReference != null)
			{
				mainCharacter.transform.position = UnitySingleton<GameManager>.Instance.combat2dReference.TransformPoint(new Vector3(-5f, 0f, 0f));
				boss.navMeshAgent.Warp(UnitySingleton<GameManager>.Instance.combat2dReference.TransformPoint(new Vector3(5f, 0f, 0f)));
			}
			else
			{
				Debug.LogError("Can't find combat 2d gameobject reference with tag " + NORRELIAStrings.tagCombat2DReference);
			}
		}
	}

	private void ProcessAnimator(bool start)
	{
		if (start)
		{
			int sequenceIndex = GetSequenceIndex(sequenceType);
			float sequenceIndexFloat = sequenceIndex;
			// With the new IGS system the real index and the anchor transform go to TriggerIGS,
			// and the animators receive index 0.
			if (Helper.RuntimeUsingNewIGSSystem())
			{
				GameEventManager.TriggerIGS(sequenceType, sequenceIndex, freeSpaceCylinder.transform);
				sequenceIndex = 0;
				sequenceIndexFloat = 0f;
			}
			if (sequenceType == GameSequenceType.Grab)
			{
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PGrabId, sequenceIndex);
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGrabStart);
			}
			else if (sequenceType == GameSequenceType.MeleeAttack)
			{
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PMeleeId, sequenceIndexFloat);
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.TMeleeStart);
			}
			else if (sequenceType == GameSequenceType.PhaseChange)
			{
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PPhaseChangeId, sequenceIndexFloat);
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.TChangePhaseStart);
			}
			else if (sequenceType == GameSequenceType.GameOver)
			{
				SetAnimParameter(UnitySingleton<HashManager>.Instance.PGameOverId, sequenceIndexFloat);
				SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGameOverStart);
			}
			// Overrides are cleared here, so only those received during this sequence affect its
			// end poses.
			mcEndStateOverride = false;
			bossEndStateOverride = false;
		}
		else
		{
			// End poses are applied only under the new IGS system. By default the player goes to
			// ground idle after a failed grab and otherwise gets the close-combat trigger, and the
			// boss goes to ground idle after a melee attack and otherwise to normal idle;
			// overrides take precedence. Example: a failed grab with no overrides leaves the
			// player in ground idle and the boss in normal idle.
			if (!Helper.RuntimeUsingNewIGSSystem())
			{
				return;
			}
			bool mcToGround = false;
			if (mcEndStateOverride)
			{
				mcToGround = mcEndStateGround;
			}
			else if (sequenceType == GameSequenceType.Grab && !isGrabSuccess)
			{
				mcToGround = true;
			}
			if (mcToGround)
			{
				mainCharacter.animator.Play(UnitySingleton<HashManager>.Instance.SGroundIdle);
			}
			else
			{
				mainCharacter.pawnController.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSwordCloseCombatOn);
			}
			bool bossToGround = false;
			if (bossEndStateOverride)
			{
				bossToGround = bossEndStateGround;
			}
			else if (sequenceType == GameSequenceType.MeleeAttack)
			{
				bossToGround = true;
			}
			if (bossToGround)
			{
				boss.animator.Play(UnitySingleton<HashManager>.Instance.SGroundIdle);
			}
			else
			{
				boss.animator.Play(UnitySingleton<HashManager>.Instance.NormalIdle);
			}
		}
	}

	private void ProcessVisibility(bool start)
	{
		// Both pawns are hidden at sequence start, and only under the new IGS system.
		if (Helper.RuntimeUsingNewIGSSystem() && start)
		{
			Helper.SetPawnVisible(mainCharacter.gameObject, false);
			Helper.SetPawnVisible(boss.gameObject, false);
		}
	}

	/// <summary>
	/// Matches by reference; a target that is neither cached pawn is ignored.
	/// </summary>
	private void OnOverrideIGSPawnEndState(Pawn target, bool shouldGoGround)
	{
		if (target == mainCharacter)
		{
			mcEndStateOverride = true;
			mcEndStateGround = shouldGoGround;
		}
		else if (target == boss)
		{
			bossEndStateOverride = true;
			bossEndStateGround = shouldGoGround;
		}
	}

	/// <summary>
	/// Samples from 4 units above the center, within 30 units, on the free-space area mask, then
	/// keeps the original height. Example: center (10,0,5) with a hit at (12,3,5) gives (12,0,5).
	/// If no point is found, the center is returned unchanged.
	/// </summary>
	private Vector3 GetFreeSpaceCenter(Vector3 currentCenter)
	{
		Vector3 result = currentCenter;
		Vector3 sourcePosition = new Vector3(currentCenter.x, currentCenter.y + 4f, currentCenter.z);
		NavMeshHit hit;
		int ingameSequenceFreeSpaceNavMeshLayer = UnitySingleton<NavMeshManager>.Instance.ingameSequenceFreeSpaceNavMeshLayer;
		if (NavMesh.SamplePosition(sourcePosition, out hit, 30f, ingameSequenceFreeSpaceNavMeshLayer))
		{
			result = new Vector3(hit.position.x, currentCenter.y, hit.position.z);
		}
		return result;
	}

	/// <summary>
	/// Places the actor at the offset in the reference's local space and turns it by degreesOffset
	/// about world up, applied after the reference's rotation.
	/// </summary>
	private void ProcessOffset(Transform referenceTransform, Transform actorTransform, Vector3 positionOffset, float degreesOffset)
	{
		actorTransform.position = referenceTransform.TransformPoint(positionOffset);
		actorTransform.rotation = Quaternion.AngleAxis(degreesOffset, Vector3.up) * referenceTransform.rotation;
	}

	/// <summary>
	/// Converts the stored id for the given type to an int; any other type gives 0.
	/// </summary>
	private int GetSequenceIndex(GameSequenceType ingameSequenceType)
	{
		int result = 0;
		switch (ingameSequenceType)
		{
		case GameSequenceType.Grab:
			result = (int)grabSequenceId;
			break;
		case GameSequenceType.MeleeAttack:
			result = (int)meleeSequenceId;
			break;
		case GameSequenceType.PhaseChange:
			result = (int)phaseChangeSquenceId;
			break;
		case GameSequenceType.GameOver:
			result = (int)gameOverSquenceId;
			break;
		}
		return result;
	}

	private IGSProperties GetIGSProps(GameSequenceType ingameSequenceType)
	{
		// The result may be null, which ProcessTransforms handles by falling back to the navmesh
		// center.
		return igsRuntimeSettings.GetIGSProperties(ingameSequenceType, GetSequenceIndex(ingameSequenceType));
	}
}
