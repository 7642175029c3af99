/*
 * Holds the authored data for one AI move clip and converts it between a string-keyed dictionary
 * and this object. A Medium instance is the root. It owns the fields shared by all difficulties
 * and a map of variant instances, at most one per other difficulty, each carrying only the
 * per-difficulty values kept in the underscored fields. On each access, the public properties over
 * those fields pick which instance to use: the running game's difficulty, or a static editor
 * selection outside play mode, falling back to the root. Loading and Serialize use the same key
 * constants, and Serialize passes the root to each variant so that a variant's loop bounds follow
 * the root's loop mode. Editor helpers add, reset or drop variants by copying the root's
 * serialized state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AIMoveClipInfos
{
	/// <summary>
	/// Stored as its int value under SIMPLE_MOVEMENT_DIRECTION_KEY, so reordering or inserting
	/// members changes the meaning of already saved moves.
	/// </summary>
	public enum ESimpleMovementDirection
	{
		TowardPlayer,
		AwayFromPlayer,
		Left,
		Right,
		Forward,
		Backward,
		NPCLeft,
		NPCRight,
		FrontLeft,
		FrontRight
	}

	/// <summary>
	/// Prefix for the Resources path of the super-deflect shoot pattern: a name "X" is loaded from
	/// "GPE/X".
	/// </summary>
	public static readonly string superDeflectShootPatternInfoRootFolder = "GPE/";

	/// <summary>
	/// These strings are the keys read by the loading constructor and written by Serialize.
	/// Changing one makes existing saved data load as if that entry were absent, so the field falls
	/// back to its default.
	/// </summary>
	public static readonly string MOVE_DIFFICULTY = "move_diff";
	/// <summary>
	/// Holds the list of variant dictionaries, written and read only for the Medium root.
	/// </summary>
	public static readonly string MOVE_DIFFICULTY_SUBMOVES = "move_other_difficulties";
	public static readonly string MOVE_NAME_KEY = "move_name";
	public static readonly string ANIM_ID_KEY = "anim_id";
	public static readonly string LAST_ANIM_IN_MOVE_KEY = "last_anim";
	public static readonly string CUSTOM_STATE_CLASS_NAME = "state_class_name";
	public static readonly string ANIM_SPEED = "anim_speed";

	public static readonly string IS_SLASHING_KEY = "is_slashing";

	public static readonly string FACE_MC_AT_START_KEY = "start_face_mc";

	public static readonly string ALWAYS_FACE_MC_KEY = "face_mc";
	public static readonly string FACE_MC_DELAY_DELAY_KEY = "face_mc_delay";
	public static readonly string FACE_MC_ROTATION_SPEED_KEY = "face_mc_rot_speed";

	public static readonly string TRY_TO_FACE_MC = "try_fmc";
	public static readonly string TRY_TO_FACE_MC_ROTATION_SPEED = "try_fmc_speed";

	public static readonly string LOOPING = "looping";
	public static readonly string CONTROL_LOOP_WITH_DURATION_KEY = "loop_for_duration";
	public static readonly string LOOP_DURATION_MIN = "loop_duration_min";
	public static readonly string LOOP_DURATION_MAX = "loop_duration_max";
	public static readonly string CONTROL_LOOP_WITH_LOOPS_AMOUNT_KEY = "loop_for_loops";
	public static readonly string LOOPS_AMOUNT_MIN = "loops_amount_min";
	public static readonly string LOOPS_AMOUNT_MAX = "loops_amount_max";
	public static readonly string KEEP_LOOP_CONDITIONS_KEY = "keep_loop_conditions";
	public static readonly string STOP_LOOP_CONDITIONS_KEY = "stop_loop_conditions";
	public static readonly string LOOP_ENDING_TRIGGER_KEY = "loop_ending_trigger";

	public static readonly string FREE_MOVEMENT_KEY = "free_movement";
	public static readonly string SIMPLE_MOVEMENT_KEY = "simple_movement";
	public static readonly string SIMPLE_MOVEMENT_DIRECTION_KEY = "simple_movement_direction";
	public static readonly string GAP_CLOSER_MOVEMENT_KEY = "gap_closer_movement";
	public static readonly string MOVEMENT_SPEED_KEY = "movement_speed";
	public static readonly string GAP_CLOSER_STOPPING_DISTANCE_KEY = "gap_closer_stopdist";
	public static readonly string FLOAT_MOVEMENT_SPEED_KEY = "fmov_speed";
	public static readonly string CHECK_MC_COLLISIONS_KEY = "check_mc_col";
	public static readonly string CHECK_ENV_COLLISIONS_KEY = "check_env_col";
	public static readonly string USE_FREE_MOVEMENT_BLEND_TREE = "ufmbt";

	public static readonly string DEFLECT_KEY = "deflect";
	public static readonly string SUPER_DEFLECT_SHOOT_PATTERN_KEY = "sup_def_sp";

	public static readonly string READY_TO_PARRY_KEY = "readyParry";
	public static readonly string PARRY_COUNTER_VFX_KEY = "parryCounterVFX";

	public static readonly string ROTATIONS_KEY = "rotations";
	public static readonly string ALIGNED_MOVEMENT_KEY = "al_movements";
	public static readonly string LATERAL_MOVEMENT_KEY = "lat_movements";
	public static readonly string FORWARD_MOVEMENT_KEY = "for_movements";


	public static readonly string GO_TO_CONTACT_MOVEMENT_KEY = "contact_movements";

	public static readonly string FACE_MC_EVENTS_KEY = "face_mc_events";
	public static readonly string LOOK_AT_MC_EVENTS_KEY = "lookat_mc_events";
	public static readonly string NO_DEFENSE_EVENTS_KEY = "no_defense_events";
	public static readonly string UNSTOPPABLE_EVENTS_KEY = "unstoppable_events";
	public static readonly string INVICIBLE_EVENTS_KEY = "invicible_events";
	public static readonly string ANIM_SPEED_EVENTS_KEY = "anim_speed_events";
	public static readonly string GUARD_EVENTS_KEY = "guard";
	public static readonly string PREPARATION_EVENTS_KEY = "preparation_events";
	public static readonly string RECOVER_EVENTS_KEY = "recover_events";
	public static readonly string PARRYING_EVENTS_KEY = "parrying_events";
	public static readonly string NO_COLLIDER_EVENTS_KEY = "no_collider_events";
	public static readonly string SLASH_TRAIL_EVENTS_KEY = "slash_trails";
	public static readonly string SLASH_EVENTS_KEY = "slash_events";

	public static readonly string FREE_MOVEMENTS_CRITERIA_KEY = "free_movements_criteria";

	public static readonly string SINGLE_EVENTS_KEY = "events";

	public static readonly string AUDIO_EVENTS_KEY = "audio_events";

	public static readonly string VFX_EVENTS_KEY = "vfx_events";

	public static readonly string HASH_EVENTS_KEY = "hash_events";

	public static readonly string STRONGSIDE_EVENTS_KEY = "strongside_events";
	public static readonly string STRONGSIDE_EVENTS_2_KEY = "strongside_events_2";
	public static readonly string STRONGSIDE_EVENTS_3_KEY = "strongside_events_3";

	public static readonly string WEAKSIDE_EVENTS_KEY = "weakside_events";

	public static readonly string SPECIAL_PAWN_EVENTS_KEY = "special_pawn_events";

	public static readonly string LOOPING_GENERATED_PAWN_STATE_END_TRIGGER = "TEndAutomatizedLoop";

	public static readonly string END_GAP_JUMP_PARAMETER = "PEndGapJump";

	/// <summary>
	/// Static, so one selection is shared by every instance. currentDifficultyMove reads it only
	/// when the application is not playing, and SwitchToDifficulty sets it.
	/// </summary>
	public static GameDifficulty currentEditorSelectedDifficulty;
	/// <summary>
	/// Medium marks the root. The loading constructor reads the shared fields and builds the
	/// variant map only when this is Medium.
	/// </summary>
	private GameDifficulty moveDifficulty = GameDifficulty.Medium;
	/// <summary>
	/// The public fields from here through the movement objects and the audio and hash lists are
	/// shared by all difficulties. They are loaded and written only for the Medium root and are not
	/// redirected through currentDifficultyMove, so a variant's copies stay at their defaults.
	/// </summary>
	public string moveName = string.Empty;
	public string animId = string.Empty;
	public bool lastAnimInMove = false;

	public string customStateClassName;

	public float animSpeed = 1;
	public bool isSlashing;
	public bool shouldFaceMcAtStart;
	public bool alwaysFaceMc;
	public bool tryToFaceMC;
	public bool readyToParry;
	public bool parryCounterVFX;

	public bool looping;
	/// <summary>
	/// Defaults to true, and Serialize writes the key only when it is false, so a missing key means
	/// duration control.
	/// </summary>
	public bool controlLoopWithDuration = true;
	public bool controlLoopWithLoopsAmount;
	public List<KeepLoopCondition> keepLoopConditions;

	public List<AIAttackPatternStartCondition> stopLoopConditions;

	/// <summary>
	/// Serialize keeps this only for a looping move controlled by neither duration nor loop count;
	/// in any other case it reloads as empty.
	/// </summary>
	public string loopEndingTrigger = string.Empty;

	public bool freeMovement;
	public bool simpleMovement;
	public ESimpleMovementDirection simpleMovementDirection;
	public bool gapCloserMovement;
	public float gapCloserStoppingDistance;
	public bool checkMCCollisions = true;
	public bool checkEnvCollisions = true;
	public bool useFreeMovementBlendTree;

	public AutomatizedRotation rotations;
	public AutomatizedMovement alignedMovements;
	public AutomatizedMovement lateralMovements;
	public AutomatizedMovement forwardMovements;

	public List<MoveAudioEvent> audioEvents;

	public List<MoveHashEvent> hashEvents;

	/// <summary>
	/// Per-difficulty values, reached through the matching public properties. The root and each
	/// variant have their own copy. The loader writes these fields directly rather than through the
	/// properties, so a variant fills its own fields.
	/// </summary>
	private float _alwaysFaceMcDelay;
	/// <summary>
	/// -1 is the default that the loader and Serialize agree on: a missing key loads as -1, and -1
	/// is not written.
	/// </summary>
	private float _faceMcRotationSpeed = -1f;
	/// <summary>
	/// The loader replaces this 90 with 0 when its key is absent, so 90 remains only on objects
	/// built by the bool constructor or from a null dictionary.
	/// </summary>
	private float _tryToFaceMCRotationSpeed = 90f;

	private float _loopDurationMin;
	private float _loopDurationMax;
	/// <summary>
	/// Loop counts start at 1 and keep that value when their keys are absent at load.
	/// </summary>
	private int _loopsAmountMin = 1;
	private int _loopsAmountMax = 1;

	private float _movementSpeed;

	private bool _deflect;
	private string _deflectSpiName = string.Empty;
	/// <summary>
	/// Resolved from _deflectSpiName only while loading; setting deflectSpiName later leaves this
	/// asset unchanged.
	/// </summary>
	private ShootPatternInfo _deflectSPI;


	private List<SlashEvent> _slashEvents;
	private List<SingleEvent> _singleEvents;

	private List<BoolEvent> _faceMcEvents;
	private List<BoolEvent> _lookAtMcEvents;
	private List<BoolEvent> _goToContactEvents;

	private List<BoolEvent> _noDefenseEvents;
	private List<BoolEvent> _unstoppableEvents;
	private List<BoolEvent> _invicibleEvents;

	private List<BoolEvent> _guardEvents;
	private List<StrongsideEvent> _strongsideEvents;
	private List<StrongsideEvent> _strongsideEvents2;
	private List<StrongsideEvent> _strongsideEvents3;

	private List<FloatEvent> _animSpeedEvents;

	/// <summary>
	/// Keyed by the int value of the special pawn event type; Serialize writes those ints as
	/// strings.
	/// </summary>
	private Dictionary<int, List<SpecialPawnEvent>> _specialPawnEvents;

	private List<BoolEvent> _preparationEvents;
	private List<BoolEvent> _recoverEvents;
	private List<BoolEvent> _parryingEvents;
	private List<BoolEvent> _noColliderEvents;

	private List<BoolEvent> _slashTrailsEvents;

	private List<FreeMovementCriterion> _freeMovementCriteria;

	private List<MoveVFXEvent> _vfxEvents;

	/// <summary>
	/// Variants keyed by (int)difficulty. Only the root creates the map, either in the bool
	/// constructor with forAI or when loading a Medium dictionary. A loaded variant leaves it null,
	/// so the variant's own currentDifficultyMove resolves to itself.
	/// </summary>
	private Dictionary<int, AIMoveClipInfos> otherDifficultiesMoves;

	// current move behaves depending on move's difficulty and current game difficulty
	private AIMoveClipInfos currentDifficultyMove
	{
		get
		{
			GameDifficulty currentGameDifficulty;
			// In play mode the game manager's difficulty drives the choice, and in the editor the
			// static selection does. So editing with a difficulty selected reads and writes that
			// variant.
			if (Application.isPlaying)
			{
				currentGameDifficulty = UnitySingleton<GameManager>.Instance.CurrentDifficulty;
			}
			else
			{
				currentGameDifficulty = currentEditorSelectedDifficulty;
			}

			// Medium, or a missing variant map, resolves to this instance without a lookup.
			if (currentGameDifficulty == GameDifficulty.Medium || otherDifficultiesMoves == null)
			{
				return this;
			}

			// A difficulty with no variant also falls back to the root. Example: with the game at
			// Hard and only an Easy variant present, this returns this.
			return otherDifficultiesMoves.ContainsKey((int)currentGameDifficulty) ? otherDifficultiesMoves[(int)currentGameDifficulty] : this;
		}
	}

	/// <summary>
	/// Every property below follows one pattern: both get and set go through currentDifficultyMove,
	/// so the same call can reach the root or a variant depending on the difficulty at that moment.
	/// The field touched is the resolved instance's own private field, not its property, so there
	/// is no second redirection.
	/// </summary>
	public float alwaysFaceMcDelay
	{
		get => currentDifficultyMove._alwaysFaceMcDelay;
		set => currentDifficultyMove._alwaysFaceMcDelay = value;
	}

	public float faceMcRotationSpeed
	{
		get => currentDifficultyMove._faceMcRotationSpeed;
		set => currentDifficultyMove._faceMcRotationSpeed = value;
	}

	public float tryToFaceMCRotationSpeed
	{
		get => currentDifficultyMove._tryToFaceMCRotationSpeed;
		set => currentDifficultyMove._tryToFaceMCRotationSpeed = value;
	}

	public float loopDurationMin
	{
		get => currentDifficultyMove._loopDurationMin;
		set => currentDifficultyMove._loopDurationMin = value;
	}

	public float loopDurationMax
	{
		get => currentDifficultyMove._loopDurationMax;
		set => currentDifficultyMove._loopDurationMax = value;
	}

	public int loopsAmountMin
	{
		get => currentDifficultyMove._loopsAmountMin;
		set => currentDifficultyMove._loopsAmountMin = value;
	}

	public int loopsAmountMax
	{
		get => currentDifficultyMove._loopsAmountMax;
		set => currentDifficultyMove._loopsAmountMax = value;
	}

	public float movementSpeed
	{
		get => currentDifficultyMove._movementSpeed;
		set => currentDifficultyMove._movementSpeed = value;
	}

	public bool deflect
	{
		get => currentDifficultyMove._deflect;
		set => currentDifficultyMove._deflect = value;
	}

	public string deflectSpiName
	{
		get => currentDifficultyMove._deflectSpiName;
		set => currentDifficultyMove._deflectSpiName = value;
	}

	public ShootPatternInfo deflectSPI
	{
		get => currentDifficultyMove._deflectSPI;
		set => currentDifficultyMove._deflectSPI = value;
	}

	/// <summary>
	/// List properties return the resolved instance's list object itself, so adding to it edits
	/// that difficulty's data. When no variant exists for the current difficulty, such edits land
	/// on the root.
	/// </summary>
	public List<SlashEvent> slashEvents
	{
		get => currentDifficultyMove._slashEvents;
		set => currentDifficultyMove._slashEvents = value;
	}

	public List<SingleEvent> singleEvents
	{
		get => currentDifficultyMove._singleEvents;
		set => currentDifficultyMove._singleEvents = value;
	}

	public List<BoolEvent> faceMcEvents
	{
		get => currentDifficultyMove._faceMcEvents;
		set => currentDifficultyMove._faceMcEvents = value;
	}

	public List<BoolEvent> lookAtMcEvents
	{
		get => currentDifficultyMove._lookAtMcEvents;
		set => currentDifficultyMove._lookAtMcEvents = value;
	}

	public List<BoolEvent> goToContactEvents
	{
		get => currentDifficultyMove._goToContactEvents;
		set => currentDifficultyMove._goToContactEvents = value;
	}

	public List<BoolEvent> noDefenseEvents
	{
		get => currentDifficultyMove._noDefenseEvents;
		set => currentDifficultyMove._noDefenseEvents = value;
	}

	public List<BoolEvent> unstoppableEvents
	{
		get => currentDifficultyMove._unstoppableEvents;
		set => currentDifficultyMove._unstoppableEvents = value;
	}

	public List<BoolEvent> invicibleEvents
	{
		get => currentDifficultyMove._invicibleEvents;
		set => currentDifficultyMove._invicibleEvents = value;
	}

	public List<BoolEvent> guardEvents
	{
		get => currentDifficultyMove._guardEvents;
		set => currentDifficultyMove._guardEvents = value;
	}

	public List<StrongsideEvent> strongsideEvents
	{
		get => currentDifficultyMove._strongsideEvents;
		set => currentDifficultyMove._strongsideEvents = value;
	}

	public List<StrongsideEvent> strongsideEvents2
	{
		get => currentDifficultyMove._strongsideEvents2;
		set => currentDifficultyMove._strongsideEvents2 = value;
	}

	public List<StrongsideEvent> strongsideEvents3
	{
		get => currentDifficultyMove._strongsideEvents3;
		set => currentDifficultyMove._strongsideEvents3 = value;
	}

	public List<FloatEvent> animSpeedEvents
	{
		get => currentDifficultyMove._animSpeedEvents;
		set => currentDifficultyMove._animSpeedEvents = value;
	}

	public Dictionary<int, List<SpecialPawnEvent>> specialPawnEvents
	{
		get => currentDifficultyMove._specialPawnEvents;
		set => currentDifficultyMove._specialPawnEvents = value;
	}

	public List<BoolEvent> preparationEvents
	{
		get => currentDifficultyMove._preparationEvents;
		set => currentDifficultyMove._preparationEvents = value;
	}

	public List<BoolEvent> recoverEvents
	{
		get => currentDifficultyMove._recoverEvents;
		set => currentDifficultyMove._recoverEvents = value;
	}

	public List<BoolEvent> parryingEvents
	{
		get => currentDifficultyMove._parryingEvents;
		set => currentDifficultyMove._parryingEvents = value;
	}

	public List<BoolEvent> noColliderEvents
	{
		get => currentDifficultyMove._noColliderEvents;
		set => currentDifficultyMove._noColliderEvents = value;
	}

	public List<BoolEvent> slashTrailsEvents
	{
		get => currentDifficultyMove._slashTrailsEvents;
		set => currentDifficultyMove._slashTrailsEvents = value;
	}

	public List<FreeMovementCriterion> freeMovementCriteria
	{
		get => currentDifficultyMove._freeMovementCriteria;
		set => currentDifficultyMove._freeMovementCriteria = value;
	}

	public List<MoveVFXEvent> vfxEvents
	{
		get => currentDifficultyMove._vfxEvents;
		set => currentDifficultyMove._vfxEvents = value;
	}

	public bool hasGuardEvent
	{
		get
		{
			// Unlike the properties, this reads the root's own list and then each variant's list
			// directly, so it reports guard events on any difficulty regardless of the current
			// one.
			if (_guardEvents != null && _guardEvents.Count > 0) return true;
			foreach (var kvp in otherDifficultiesMoves)
			{
				if (kvp.Value._guardEvents != null && kvp.Value._guardEvents.Count > 0)
					return true;
			}

			return false;
		}
	}


	/// <summary>
	/// With forAI true, the collections, loop conditions, automated movement objects and the
	/// variant map are created empty, so editors and Serialize can use them at once. With false,
	/// they all stay null.
	/// </summary>
	public AIMoveClipInfos(bool forAI)
	{
		if (forAI == true)
		{
			keepLoopConditions = new();
			stopLoopConditions = new();
			rotations = AutomatizedRotation.GetAutomatizedRotation(null);
			alignedMovements = AutomatizedMovement.GetAutomatizedMovement(null, AutomatizedMovement.EMovementAxis.Aligned);
			lateralMovements = AutomatizedMovement.GetAutomatizedMovement(null, AutomatizedMovement.EMovementAxis.Lateral);
			forwardMovements = AutomatizedMovement.GetAutomatizedMovement(null, AutomatizedMovement.EMovementAxis.Forward);
			// These assignments go through the property setters. Because otherDifficultiesMoves is
			// still null until the last line, each setter resolves to this instance. In play mode
			// each setter also queries the game manager's difficulty.
			slashEvents = new();
			faceMcEvents = new();
			lookAtMcEvents = new();
			goToContactEvents = new();
			noDefenseEvents = new();
			unstoppableEvents = new();
			invicibleEvents = new();
			guardEvents = new();
			preparationEvents = new();
			recoverEvents = new();
			parryingEvents = new();
			noColliderEvents = new();
			slashTrailsEvents = new();
			_animSpeedEvents = new();
			singleEvents = new();
			audioEvents = new();
			vfxEvents = new();
			hashEvents = new();
			strongsideEvents = new();
			strongsideEvents2 = new();
			strongsideEvents3 = new();
			specialPawnEvents = new();
			freeMovementCriteria = new();
			otherDifficultiesMoves = new();
		}
	}


	/// <summary>
	/// defaultDifficultyMove is the Medium root when building a variant; it supplies the fallback
	/// VFX events and the name used in the catch. Any missing required entry or wrong type aborts
	/// loading part-way, and the exception is logged, leaving a partly filled object.
	/// </summary>
	public AIMoveClipInfos(Dictionary<string, object> infoDict, AIMoveClipInfos defaultDifficultyMove = null)
	{
		// Fields are filled in order, so which ones keep their initial values depends on where a
		// failure happens. For example, a malformed slash event leaves every bool event list and
		// the later lists null.
		try
		{
			// A null dictionary produces an object with only field initializers and null
			// collections.
			if (infoDict != null)
			{
				// A missing difficulty key reads as Medium, so data without variants loads as a
				// root.
				moveDifficulty = (GameDifficulty)(infoDict.ContainsKey(MOVE_DIFFICULTY) ? Helper.GetInt(infoDict[MOVE_DIFFICULTY]) : (int)GameDifficulty.Medium);
				// Variants skip this whole block. Names, flags, loop mode, movement setup and
				// audio and hash events live on the root, and a variant's own copies of these stay
				// at their defaults.
				if (moveDifficulty == GameDifficulty.Medium)
				{
					moveName = infoDict.ContainsKey(MOVE_NAME_KEY) ? (string)infoDict[MOVE_NAME_KEY] : string.Empty;
					animId = infoDict.ContainsKey(ANIM_ID_KEY) ? (string)infoDict[ANIM_ID_KEY] : string.Empty;
					lastAnimInMove = infoDict.ContainsKey(LAST_ANIM_IN_MOVE_KEY) ? Helper.GetBool(infoDict[LAST_ANIM_IN_MOVE_KEY]) : false;
					customStateClassName = infoDict.ContainsKey(CUSTOM_STATE_CLASS_NAME) ? (string)infoDict[CUSTOM_STATE_CLASS_NAME] : string.Empty;

					animSpeed = infoDict.ContainsKey(ANIM_SPEED) ? Helper.GetFloat(infoDict[ANIM_SPEED]) : 1f;
					isSlashing = infoDict.ContainsKey(IS_SLASHING_KEY) ? Helper.GetBool(infoDict[IS_SLASHING_KEY]) : false;
					shouldFaceMcAtStart = infoDict.ContainsKey(FACE_MC_AT_START_KEY) ? Helper.GetBool(infoDict[FACE_MC_AT_START_KEY]) : false;
					alwaysFaceMc = infoDict.ContainsKey(ALWAYS_FACE_MC_KEY) ? Helper.GetBool(infoDict[ALWAYS_FACE_MC_KEY]) : false;
					tryToFaceMC = infoDict.ContainsKey(TRY_TO_FACE_MC) ? Helper.GetBool(infoDict[TRY_TO_FACE_MC]) : false;
					readyToParry = infoDict.ContainsKey(READY_TO_PARRY_KEY) ? Helper.GetBool(infoDict[READY_TO_PARRY_KEY]) : false;
					parryCounterVFX = infoDict.ContainsKey(PARRY_COUNTER_VFX_KEY) ? Helper.GetBool(infoDict[PARRY_COUNTER_VFX_KEY]) : false;

					looping = infoDict.ContainsKey(LOOPING) ? Helper.GetBool(infoDict[LOOPING]) : false;
					controlLoopWithDuration = infoDict.ContainsKey(CONTROL_LOOP_WITH_DURATION_KEY) ? Helper.GetBool(infoDict[CONTROL_LOOP_WITH_DURATION_KEY]) : true;
					controlLoopWithLoopsAmount = infoDict.ContainsKey(CONTROL_LOOP_WITH_LOOPS_AMOUNT_KEY) ? Helper.GetBool(infoDict[CONTROL_LOOP_WITH_LOOPS_AMOUNT_KEY]) : false;
					keepLoopConditions = new();
					if (infoDict.ContainsKey(KEEP_LOOP_CONDITIONS_KEY))
					{
						// Each entry is an int cast to the condition type enum. A value that is
						// not a list makes the cast throw, which ends loading through the catch.
						List<object> conditionsList = (List<object>)infoDict[KEEP_LOOP_CONDITIONS_KEY];
						foreach (object conditionInfo in conditionsList)
						{
							keepLoopConditions.Add(new KeepLoopCondition((KeepLoopCondition.EKeepLoopConditionType)Helper.GetInt(conditionInfo)));
						}
					}

					stopLoopConditions = new();
					if (infoDict.ContainsKey(STOP_LOOP_CONDITIONS_KEY))
					{
						// Each stop condition is built from its stored string, in list order.
						List<object> conditionsList = (List<object>)infoDict[STOP_LOOP_CONDITIONS_KEY];
						foreach (object conditionInfo in conditionsList)
						{
							stopLoopConditions.Add(
								new AIAttackPatternStartCondition((string)conditionInfo));
						}
					}

					loopEndingTrigger = infoDict.ContainsKey(LOOP_ENDING_TRIGGER_KEY) ? (string)infoDict[LOOP_ENDING_TRIGGER_KEY] : string.Empty;

					freeMovement = infoDict.ContainsKey(FREE_MOVEMENT_KEY) ? Helper.GetBool(infoDict[FREE_MOVEMENT_KEY]) : false;
					simpleMovement = infoDict.ContainsKey(SIMPLE_MOVEMENT_KEY) ? Helper.GetBool(infoDict[SIMPLE_MOVEMENT_KEY]) : false;
					if (simpleMovement)
					{
						// The direction key is read only when simpleMovement is set, and it is
						// then required: without it the dictionary indexer throws and loading
						// stops.
						simpleMovementDirection = (ESimpleMovementDirection)Helper.GetInt(infoDict[SIMPLE_MOVEMENT_DIRECTION_KEY]);
						useFreeMovementBlendTree = infoDict.ContainsKey(USE_FREE_MOVEMENT_BLEND_TREE) ? Helper.GetBool(infoDict[USE_FREE_MOVEMENT_BLEND_TREE]) : false;
					}

					gapCloserMovement = infoDict.ContainsKey(GAP_CLOSER_MOVEMENT_KEY) ? Helper.GetBool(infoDict[GAP_CLOSER_MOVEMENT_KEY]) : false;
					gapCloserStoppingDistance = infoDict.ContainsKey(GAP_CLOSER_STOPPING_DISTANCE_KEY) ? Helper.GetFloat(infoDict[GAP_CLOSER_STOPPING_DISTANCE_KEY]) : 0f;
					checkMCCollisions = infoDict.ContainsKey(CHECK_MC_COLLISIONS_KEY) ? Helper.GetBool(infoDict[CHECK_MC_COLLISIONS_KEY]) : true;
					checkEnvCollisions = infoDict.ContainsKey(CHECK_ENV_COLLISIONS_KEY) ? Helper.GetBool(infoDict[CHECK_ENV_COLLISIONS_KEY]) : true;

					// An absent key still calls the factory, with null, the same call the bool
					// constructor uses, so all four fields are assigned on a Medium load that gets
					// this far.
					if (infoDict.ContainsKey(ROTATIONS_KEY)) rotations = AutomatizedRotation.GetAutomatizedRotation((List<object>)infoDict[ROTATIONS_KEY]);
					else rotations = AutomatizedRotation.GetAutomatizedRotation(null);
					if (infoDict.ContainsKey(ALIGNED_MOVEMENT_KEY)) alignedMovements = AutomatizedMovement.GetAutomatizedMovement((List<object>)infoDict[ALIGNED_MOVEMENT_KEY], AutomatizedMovement.EMovementAxis.Aligned);
					else alignedMovements = AutomatizedMovement.GetAutomatizedMovement(null, AutomatizedMovement.EMovementAxis.Aligned);
					if (infoDict.ContainsKey(LATERAL_MOVEMENT_KEY)) lateralMovements = AutomatizedMovement.GetAutomatizedMovement((List<object>)infoDict[LATERAL_MOVEMENT_KEY], AutomatizedMovement.EMovementAxis.Lateral);
					else lateralMovements = AutomatizedMovement.GetAutomatizedMovement(null, AutomatizedMovement.EMovementAxis.Lateral);
					if (infoDict.ContainsKey(FORWARD_MOVEMENT_KEY)) forwardMovements = AutomatizedMovement.GetAutomatizedMovement((List<object>)infoDict[FORWARD_MOVEMENT_KEY], AutomatizedMovement.EMovementAxis.Forward);
					else forwardMovements = AutomatizedMovement.GetAutomatizedMovement(null, AutomatizedMovement.EMovementAxis.Forward);

					audioEvents = new();
					if (infoDict.ContainsKey(AUDIO_EVENTS_KEY))
					{
						List<object> tmpAudioEvents = (List<object>)infoDict[AUDIO_EVENTS_KEY];
						foreach (object tmpAudioEvent in tmpAudioEvents)
						{
							Dictionary<string, object> tmpAudioEventDict = (Dictionary<string, object>)tmpAudioEvent;
							// time and event_name are required in each audio entry and have no
							// defaults.
							float time = Helper.GetFloat(tmpAudioEventDict["time"]);
							string eventName = (string)tmpAudioEventDict["event_name"];
							audioEvents.Add(new MoveAudioEvent(time, eventName));
						}
					}

					hashEvents = new();
					if (infoDict.ContainsKey(HASH_EVENTS_KEY))
					{
						List<object> tmpHashEvents = (List<object>)infoDict[HASH_EVENTS_KEY];
						foreach (object tmpHashEvent in tmpHashEvents)
						{
							Dictionary<string, object> tmpHashEventDict = (Dictionary<string, object>)tmpHashEvent;
							// Every hash entry needs all five keys; none of them has a default.
							float time = Helper.GetFloat(tmpHashEventDict["time"]);
							float stopTime = Helper.GetFloat(tmpHashEventDict["stop_time"]);
							bool oneShot = Helper.GetBool(tmpHashEventDict["oneshot"]);
							int eventId = Helper.GetInt(tmpHashEventDict["event_id"]);
							bool stopEventIfInterrupted = Helper.GetBool(tmpHashEventDict["stop_inter"]);
							hashEvents.Add(new MoveHashEvent(eventId, time, stopTime, stopEventIfInterrupted, oneShot));
						}
					}
				}

				// From here on, values are per-difficulty and are loaded for the root and each
				// variant alike. They are written straight to the private fields so that a variant
				// never routes through the root's properties.
				_alwaysFaceMcDelay = infoDict.ContainsKey(FACE_MC_DELAY_DELAY_KEY) ? Helper.GetFloat(infoDict[FACE_MC_DELAY_DELAY_KEY]) : 0f;
				_faceMcRotationSpeed = infoDict.ContainsKey(FACE_MC_ROTATION_SPEED_KEY) ? Helper.GetFloat(infoDict[FACE_MC_ROTATION_SPEED_KEY]) : -1f;
				// A missing key loads as 0, and Serialize omits 0, so absent and 0 round-trip to
				// each other.
				_tryToFaceMCRotationSpeed = infoDict.ContainsKey(TRY_TO_FACE_MC_ROTATION_SPEED) ? Helper.GetFloat(infoDict[TRY_TO_FACE_MC_ROTATION_SPEED]) : 0f;

				// Loop bounds keep their initializers when absent: 0 for durations, 1 for counts.
				if (infoDict.ContainsKey(LOOP_DURATION_MIN)) _loopDurationMin = Helper.GetFloat(infoDict[LOOP_DURATION_MIN]);
				if (infoDict.ContainsKey(LOOP_DURATION_MAX)) _loopDurationMax = Helper.GetFloat(infoDict[LOOP_DURATION_MAX]);

				if (infoDict.ContainsKey(LOOPS_AMOUNT_MIN)) _loopsAmountMin = Helper.GetInt(infoDict[LOOPS_AMOUNT_MIN]);
				if (infoDict.ContainsKey(LOOPS_AMOUNT_MAX)) _loopsAmountMax = Helper.GetInt(infoDict[LOOPS_AMOUNT_MAX]);

				// Priority: an explicit fmov_speed float, then the older movement_speed enum
				// mapped through AIPawn.GetGenericFloatSpeed, then the Walk speed. Serialize
				// writes only fmov_speed, so an enum-based entry becomes a float after one save,
				// and a speed equal to Walk is not written at all.
				_movementSpeed = infoDict.ContainsKey(FLOAT_MOVEMENT_SPEED_KEY) ? Helper.GetFloat(infoDict[FLOAT_MOVEMENT_SPEED_KEY]) :
				infoDict.ContainsKey(MOVEMENT_SPEED_KEY) ? AIPawn.GetGenericFloatSpeed((AIPawn.EAIPawnSpeed)Helper.GetInt(infoDict[MOVEMENT_SPEED_KEY])) : AIPawn.GetGenericFloatSpeed(AIPawn.EAIPawnSpeed.Walk);

				_deflect = infoDict.ContainsKey(DEFLECT_KEY) ? Helper.GetBool(infoDict[DEFLECT_KEY]) : false;
				_deflectSpiName = infoDict.ContainsKey(SUPER_DEFLECT_SHOOT_PATTERN_KEY) ? (string)infoDict[SUPER_DEFLECT_SHOOT_PATTERN_KEY] : string.Empty;
				// The asset is looked up once per load, at "GPE/" plus the name. Resources.Load
				// returns null when no asset of that type is at the path, which leaves _deflectSPI
				// null without an error.
				if (!string.IsNullOrEmpty(_deflectSpiName))
				{
					_deflectSPI = (ShootPatternInfo)UnityEngine.Resources.Load(superDeflectShootPatternInfoRootFolder + _deflectSpiName, typeof(ShootPatternInfo));
				}

				_animSpeedEvents = LoadFloatEvents(infoDict, ANIM_SPEED_EVENTS_KEY);

				_slashEvents = new();
				if (infoDict.ContainsKey(SLASH_EVENTS_KEY))
				{
					List<object> tmpSlashEvents = (List<object>)infoDict[SLASH_EVENTS_KEY];
					foreach (object tmpSlashEvent in tmpSlashEvents)
					{
						Dictionary<string, object> tmpSlashEventDict = (Dictionary<string, object>)tmpSlashEvent;
						// time and value are required in each slash entry; the remaining keys are
						// optional.
						float time = Helper.GetFloat(tmpSlashEventDict["time"]);
						int value = Helper.GetInt(tmpSlashEventDict["value"]);

						HitProperties hitProperties;
						// Hit properties come from, in order of preference, a serialized string,
						// the legacy integer impulse, or a default instance.
						if (tmpSlashEventDict.ContainsKey("hit_properties"))
						{
							hitProperties = new((string)tmpSlashEventDict["hit_properties"]);
						}
						else if (tmpSlashEventDict.ContainsKey("hit_impulse"))
						{
							// legacy format
							hitProperties = HitProperties.HitPropertyFromFormerSlashEvent(Helper.GetInt(tmpSlashEventDict["hit_impulse"]));
						}
						else
						{
							hitProperties = new();
						}

						// cm defaults to -1, and wvs and wvp default to the enum members whose
						// value is 0.
						int transitionIndex = tmpSlashEventDict.ContainsKey("cm") ? Helper.GetInt(tmpSlashEventDict["cm"]) : -1;
						SlashEvent.EWarningVFXState warningVFXState = (SlashEvent.EWarningVFXState)(tmpSlashEventDict.ContainsKey("wvs") ? Helper.GetInt(tmpSlashEventDict["wvs"]) : 0);
						VFXSpecialWarning.Position warningVFXPosition = (VFXSpecialWarning.Position)(tmpSlashEventDict.ContainsKey("wvp") ? Helper.GetInt(tmpSlashEventDict["wvp"]) : 0);

						_slashEvents.Add(new SlashEvent(time, value, hitProperties, transitionIndex, warningVFXState, warningVFXPosition));
					}
				}

				// LoadBoolEvents returns a new list even when its key is absent, so Serialize can
				// test Count on each of these without null checks.
				_faceMcEvents = LoadBoolEvents(infoDict, FACE_MC_EVENTS_KEY);
				_lookAtMcEvents = LoadBoolEvents(infoDict, LOOK_AT_MC_EVENTS_KEY);
				_goToContactEvents = LoadBoolEvents(infoDict, GO_TO_CONTACT_MOVEMENT_KEY);

				_noDefenseEvents = LoadBoolEvents(infoDict, NO_DEFENSE_EVENTS_KEY);
				_unstoppableEvents = LoadBoolEvents(infoDict, UNSTOPPABLE_EVENTS_KEY);
				_invicibleEvents = LoadBoolEvents(infoDict, INVICIBLE_EVENTS_KEY);
				_guardEvents = LoadBoolEvents(infoDict, GUARD_EVENTS_KEY);

				_preparationEvents = LoadBoolEvents(infoDict, PREPARATION_EVENTS_KEY);
				_recoverEvents = LoadBoolEvents(infoDict, RECOVER_EVENTS_KEY);
				_parryingEvents = LoadBoolEvents(infoDict, PARRYING_EVENTS_KEY);
				_noColliderEvents = LoadBoolEvents(infoDict, NO_COLLIDER_EVENTS_KEY);

				_slashTrailsEvents = LoadBoolEvents(infoDict, SLASH_TRAIL_EVENTS_KEY);

				// add_param defaults to empty and add_iparam to -1. The migration step below reads
				// add_iparam as a warning position.
				_singleEvents = new();
				if (infoDict.ContainsKey(SINGLE_EVENTS_KEY))
				{
					List<object> tmpSingleEvents = (List<object>)infoDict[SINGLE_EVENTS_KEY];
					foreach (object tmpSingleEvent in tmpSingleEvents)
					{
						Dictionary<string, object> tmpSingleEventDict = (Dictionary<string, object>)tmpSingleEvent;
						float time = Helper.GetFloat(tmpSingleEventDict["time"]);
						string eventName = (string)tmpSingleEventDict["event_name"];
						string additionalParam = tmpSingleEventDict.ContainsKey("add_param") ? (string)tmpSingleEventDict["add_param"] : string.Empty;
						int additionalIntParam = tmpSingleEventDict.ContainsKey("add_iparam") ? Helper.GetInt(tmpSingleEventDict["add_iparam"]) : -1;

						_singleEvents.Add(new SingleEvent(time, eventName, additionalParam, additionalIntParam));
					}
				}

				_strongsideEvents = new();
				// A strongside list takes precedence; the weakside list is read only when no
				// strongside key exists.
				if (infoDict.ContainsKey(STRONGSIDE_EVENTS_KEY))
				{
					List<object> tmpStrongsideEvents = (List<object>)infoDict[STRONGSIDE_EVENTS_KEY];
					foreach (object tmpStrongsideEvent in tmpStrongsideEvents)
					{
						Dictionary<string, object> tmpStrongsideEventDict = (Dictionary<string, object>)tmpStrongsideEvent;
						float time = Helper.GetFloat(tmpStrongsideEventDict["time"]);
						int value = Helper.GetInt(tmpStrongsideEventDict["value"]);
						float direction = Helper.GetFloat(tmpStrongsideEventDict["direction"]);
						float angle = Helper.GetFloat(tmpStrongsideEventDict["angle"]);
						// range defaults to -1 when absent.
						float dirRange = tmpStrongsideEventDict.ContainsKey("range") ? Helper.GetFloat(tmpStrongsideEventDict["range"]) : -1;

						_strongsideEvents.Add(new StrongsideEvent(time, value, direction, angle, dirRange));
					}
				}
				else if (infoDict.ContainsKey(WEAKSIDE_EVENTS_KEY))
				{
					// backward compatibility with old system based on weakside
					List<object> tmpWeaksideEvents = (List<object>)infoDict[WEAKSIDE_EVENTS_KEY];
					foreach (object tmpWeaksideEvent in tmpWeaksideEvents)
					{
						Dictionary<string, object> tmpWeaksideEventDict = (Dictionary<string, object>)tmpWeaksideEvent;
						float time = Helper.GetFloat(tmpWeaksideEventDict["time"]);
						int value = Helper.GetInt(tmpWeaksideEventDict["value"]);
						float direction = Helper.GetFloat(tmpWeaksideEventDict["direction"]);
						float angle = Helper.GetFloat(tmpWeaksideEventDict["angle"]);
						float dirRange = tmpWeaksideEventDict.ContainsKey("range") ? Helper.GetFloat(tmpWeaksideEventDict["range"]) : -1;

						// Weakside entries are flipped to strongside: direction moves by 180
						// degrees, and the angle becomes 360 minus itself. Example: direction 30
						// with angle 90 becomes direction 210 with angle 270, and direction 200
						// becomes 20. Serialize writes only the strongside key, so the conversion
						// is permanent after a save.
						_strongsideEvents.Add(new StrongsideEvent(time, value, direction >= 180 ? direction - 180 : direction + 180, 360 - angle, dirRange));
					}
				}

				// The second and third strongside lists have no weakside fallback and are read
				// only from their own keys.
				_strongsideEvents2 = new();
				if (infoDict.ContainsKey(STRONGSIDE_EVENTS_2_KEY))
				{
					List<object> tmpStrongsideEvents2 = (List<object>)infoDict[STRONGSIDE_EVENTS_2_KEY];
					foreach (object tmpStrongsideEvent2 in tmpStrongsideEvents2)
					{
						Dictionary<string, object> tmpStrongsideEventDict2 = (Dictionary<string, object>)tmpStrongsideEvent2;

						float time2 = Helper.GetFloat(tmpStrongsideEventDict2["time"]);
						int value2 = Helper.GetInt(tmpStrongsideEventDict2["value"]);
						float direction2 = Helper.GetFloat(tmpStrongsideEventDict2["direction"]);
						float angle2 = Helper.GetFloat(tmpStrongsideEventDict2["angle"]);
						float dirRange2 = tmpStrongsideEventDict2.ContainsKey("range") ? Helper.GetFloat(tmpStrongsideEventDict2["range"]) : -1;

						_strongsideEvents2.Add(new StrongsideEvent(time2, value2, direction2, angle2, dirRange2));
					}
				}

				_strongsideEvents3 = new();
				if (infoDict.ContainsKey(STRONGSIDE_EVENTS_3_KEY))
				{
					List<object> tmpStrongsideEvents3 = (List<object>)infoDict[STRONGSIDE_EVENTS_3_KEY];
					foreach (object tmpStrongsideEvent3 in tmpStrongsideEvents3)
					{
						Dictionary<string, object> tmpStrongsideEventDict3 = (Dictionary<string, object>)tmpStrongsideEvent3;

						float time3 = Helper.GetFloat(tmpStrongsideEventDict3["time"]);
						int value3 = Helper.GetInt(tmpStrongsideEventDict3["value"]);
						float direction3 = Helper.GetFloat(tmpStrongsideEventDict3["direction"]);
						float angle3 = Helper.GetFloat(tmpStrongsideEventDict3["angle"]);
						float dirRange3 = tmpStrongsideEventDict3.ContainsKey("range") ? Helper.GetFloat(tmpStrongsideEventDict3["range"]) : -1;

						_strongsideEvents3.Add(new StrongsideEvent(time3, value3, direction3, angle3, dirRange3));
					}
				}

				_specialPawnEvents = new();
				if (infoDict.ContainsKey(SPECIAL_PAWN_EVENTS_KEY))
				{
					Dictionary<string, object> tmpSpecialPawnEvents = (Dictionary<string, object>)infoDict[SPECIAL_PAWN_EVENTS_KEY];
					foreach (var tmpSpecialPawnEventsKey in tmpSpecialPawnEvents)
					{
						// Keys are the event type written as a decimal string. int.Parse throws on
						// anything else, which ends the rest of loading through the catch.
						SpecialPawnEvent.ESpecialPawnEventType tmpSpecialPawnEventType = (SpecialPawnEvent.ESpecialPawnEventType)(int.Parse(tmpSpecialPawnEventsKey.Key));
						List<SpecialPawnEvent> tmpSpecialPawnEventsList = new();
						List<object> tmpSpecialPawnEventsInfosList = (List<object>)tmpSpecialPawnEventsKey.Value;
						foreach (object tmpSpecialPawnEventsInfos in tmpSpecialPawnEventsInfosList)
						{
							SpecialPawnEvent tmpSpecialPawnEvent = new SpecialPawnEvent(tmpSpecialPawnEventsInfos, tmpSpecialPawnEventType);
							tmpSpecialPawnEventsList.Add(tmpSpecialPawnEvent);
						}

						// Empty lists are not stored, so after a load every type present in the
						// map has at least one event.
						if (tmpSpecialPawnEventsList.Count > 0)
						{
							_specialPawnEvents.Add((int)tmpSpecialPawnEventType, tmpSpecialPawnEventsList);
						}
					}
				}

				_freeMovementCriteria = new();
				if (infoDict.ContainsKey(FREE_MOVEMENTS_CRITERIA_KEY))
				{
					List<object> tmpFreeMovementsCriteria = (List<object>)infoDict[FREE_MOVEMENTS_CRITERIA_KEY];
					foreach (object tmpFreeMovementsCriteriaValue in tmpFreeMovementsCriteria)
					{
						_freeMovementCriteria.Add(FreeMovementCriterion.GetCriteria(Helper.GetInt(tmpFreeMovementsCriteriaValue)));
					}
				}
				else if (freeMovement)
				{
					// Defaults apply only when the criteria key is absent and freeMovement is set.
					// freeMovement is read only for Medium, so a variant without its own criteria
					// list keeps an empty one.
					_freeMovementCriteria = FreeMovementCriterion.GetDefaultCriterion();
				}

				// Migration step. A StartHitting slash whose warning is still NotDefined takes its
				// warning position from the first VFXSpecialWarning single event that comes
				// strictly before it. That single event is then removed, so it cannot be matched
				// again or saved again. Each single event is used by at most one slash.
				foreach (SlashEvent tmpSlashEvent in _slashEvents)
				{
					// This step needs both _slashEvents and _singleEvents loaded above. Placed
					// earlier, it would find _singleEvents still null.
					if (tmpSlashEvent.warningVFXState == SlashEvent.EWarningVFXState.NotDefined && tmpSlashEvent.eventType == 1)
					{
						// Scans single events in list order and stops at the first earlier
						// VFXSpecialWarning, which need not be the closest in time. Example:
						// warnings at 0.2 and then 0.5 in the list, with a slash at 0.8, give the
						// slash the 0.2 warning.
						for (int i = 0; i < _singleEvents.Count; i++)
						{
							SingleEvent tmpSingleEvent = _singleEvents[i];
							if (tmpSingleEvent.eventType == AExecuteBehaviorPattern.ESingleEvents.VFXSpecialWarning && tmpSingleEvent.eventTime < tmpSlashEvent.eventTime)
							{
								// The slash is changed in place in the list. Assigning fields of a
								// foreach variable compiles only for reference types, so these
								// writes reach the stored element.
								tmpSlashEvent.warningVFXState = SlashEvent.EWarningVFXState.Defined;
								tmpSlashEvent.warningVFXPosition = (VFXSpecialWarning.Position)tmpSingleEvent.additionalIntParam;
								// The removal happens right before break, so the index loop never
								// continues over the shifted list.
								_singleEvents.Remove(tmpSingleEvent);
								break;
							}
						}
						// No earlier warning was found, so NotDefined is resolved to None and the
						// lookup does not run again after the move is saved.
						if (tmpSlashEvent.eventType == 1 && tmpSlashEvent.warningVFXState == SlashEvent.EWarningVFXState.NotDefined)
						{
							tmpSlashEvent.warningVFXState = SlashEvent.EWarningVFXState.None;
						}
					}
				}

				_vfxEvents = new();
				// An explicit VFX list wins, even when it is empty.
				if (infoDict.ContainsKey(VFX_EVENTS_KEY))
				{
					List<object> tmpVFXEvents = (List<object>)infoDict[VFX_EVENTS_KEY];
					foreach (object tmpVfxEvent in tmpVFXEvents)
					{
						Dictionary<string, object> tmpDict = (Dictionary<string, object>)tmpVfxEvent;
						float time = Helper.GetFloat(tmpDict["time"]);
						string eventName = (string)tmpDict["event_name"];
						bool stopIfInterrupted = Helper.GetBool(tmpDict["stop_inter"]);

						_vfxEvents.Add(new MoveVFXEvent(time, eventName, stopIfInterrupted));
					}
				}
				else if (moveDifficulty != GameDifficulty.Medium && defaultDifficultyMove != null && defaultDifficultyMove.vfxEvents != null)
				{
					// A variant without its own list gets fresh copies of the root's VFX events,
					// rebuilt from each event's time, its eventType as a string, and its stop
					// flag. The root's list is read through its vfxEvents property, so it resolves
					// through currentDifficultyMove like any other access.
					for (int i = 0; i < defaultDifficultyMove.vfxEvents.Count; i++)
					{
						MoveVFXEvent tmpVfxEvent = defaultDifficultyMove.vfxEvents[i];
						_vfxEvents.Add(new MoveVFXEvent(tmpVfxEvent.eventTime, tmpVfxEvent.eventType.ToString(), tmpVfxEvent.stopIfInterrupted));
					}
				}

				// Only the root builds variants. It passes itself so each variant can fall back to
				// the root's VFX events and be named in error messages.
				if (moveDifficulty == GameDifficulty.Medium)
				{
					otherDifficultiesMoves = new();
					if (infoDict.ContainsKey(MOVE_DIFFICULTY_SUBMOVES))
					{
						List<object> tmpMoveDifficulties = (List<object>)infoDict[MOVE_DIFFICULTY_SUBMOVES];
						foreach (object tmpMoveDifficulty in tmpMoveDifficulties)
						{
							AIMoveClipInfos tmpMoveDifficultyClipInfo = new AIMoveClipInfos((Dictionary<string, object>)tmpMoveDifficulty, this);
							// Keyed by the variant's own loaded difficulty. Dictionary.Add throws
							// on a repeated difficulty, the catch logs it, and later variants in
							// the list are not loaded. A variant that fails inside its own
							// constructor logs its own error and is still added here in its
							// partial state.
							otherDifficultiesMoves.Add((int)tmpMoveDifficultyClipInfo.moveDifficulty, tmpMoveDifficultyClipInfo);
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			// The built string names the move in the logged error; the partial object is kept.
			string dataInfos = defaultDifficultyMove == null ? moveName : defaultDifficultyMove.moveName + "(" + moveDifficulty.ToString() + ")";
			Debug.LogError("Failed to load move " + dataInfos + ": " + e);
		}
	}

	/// <summary>
	/// parentMoveClipInfos is null when the root is written and is the root when a variant is
	/// written. It only decides whether loop bounds are included.
	/// </summary>
	public Dictionary<string, object> Serialize(AIMoveClipInfos parentMoveClipInfos = null)
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		// The difficulty is always written, so the loader can tell a root from a variant.
		json.Add(MOVE_DIFFICULTY, (int)moveDifficulty);
		// Shared fields and the variant list are written only by the root, matching the
		// Medium-only block in the loader.
		if (moveDifficulty == GameDifficulty.Medium)
		{
			json.Add(MOVE_NAME_KEY, moveName);
			json.Add(ANIM_ID_KEY, animId);
			// Flags and values are mostly written only when they differ from the loader's default,
			// so an omitted entry reloads to the same value.
			if (lastAnimInMove) json.Add(LAST_ANIM_IN_MOVE_KEY, true);
			if (!string.IsNullOrEmpty(customStateClassName)) json.Add(CUSTOM_STATE_CLASS_NAME, customStateClassName);

			if (animSpeed != 1) json.Add(ANIM_SPEED, animSpeed);

			if (audioEvents.Count > 0)
			{
				List<object> tmpAudioEvents = new();
				foreach (MoveAudioEvent audioEvent in audioEvents)
				{
					tmpAudioEvents.Add(audioEvent.Serialize());
				}
				json.Add(AUDIO_EVENTS_KEY, tmpAudioEvents);
			}

			if (hashEvents.Count > 0)
			{
				List<object> tmpHashEvents = new();
				foreach (MoveHashEvent hashEvent in hashEvents)
				{
					tmpHashEvents.Add(hashEvent.Serialize());
				}
				json.Add(HASH_EVENTS_KEY, tmpHashEvents);
			}

			if (freeMovement) json.Add(FREE_MOVEMENT_KEY, freeMovement);
			if (simpleMovement)
			{
				json.Add(SIMPLE_MOVEMENT_KEY, simpleMovement);
				json.Add(SIMPLE_MOVEMENT_DIRECTION_KEY, (int)simpleMovementDirection);
				if (useFreeMovementBlendTree) json.Add(USE_FREE_MOVEMENT_BLEND_TREE, useFreeMovementBlendTree);

			}
			if (gapCloserMovement) json.Add(GAP_CLOSER_MOVEMENT_KEY, gapCloserMovement);
			if (gapCloserStoppingDistance != 0) json.Add(GAP_CLOSER_STOPPING_DISTANCE_KEY, gapCloserStoppingDistance);
			if (!checkMCCollisions) json.Add(CHECK_MC_COLLISIONS_KEY, checkMCCollisions);
			if (!checkEnvCollisions) json.Add(CHECK_ENV_COLLISIONS_KEY, checkEnvCollisions);

			// The four automated movement entries are written unconditionally and must be non-null
			// here.
			json.Add(ROTATIONS_KEY, rotations.Serialize());
			json.Add(ALIGNED_MOVEMENT_KEY, alignedMovements.Serialize());
			json.Add(LATERAL_MOVEMENT_KEY, lateralMovements.Serialize());
			json.Add(FORWARD_MOVEMENT_KEY, forwardMovements.Serialize());

			if (isSlashing) json.Add(IS_SLASHING_KEY, true);
			if (shouldFaceMcAtStart) json.Add(FACE_MC_AT_START_KEY, true);
			if (alwaysFaceMc) json.Add(ALWAYS_FACE_MC_KEY, true);
			if (tryToFaceMC) json.Add(TRY_TO_FACE_MC, tryToFaceMC);
			if (readyToParry) json.Add(READY_TO_PARRY_KEY, readyToParry);
			if (parryCounterVFX) json.Add(PARRY_COUNTER_VFX_KEY, parryCounterVFX);

			if (looping) json.Add(LOOPING, true);
			if (controlLoopWithDuration == false) json.Add(CONTROL_LOOP_WITH_DURATION_KEY, controlLoopWithDuration);
			if (controlLoopWithLoopsAmount) json.Add(CONTROL_LOOP_WITH_LOOPS_AMOUNT_KEY, controlLoopWithLoopsAmount);
			if (keepLoopConditions.Count > 0)
			{
				List<object> tmpConditions = new();
				foreach (KeepLoopCondition condition in keepLoopConditions)
				{
					tmpConditions.Add((int)condition.conditionType);
				}
				json.Add(KEEP_LOOP_CONDITIONS_KEY, tmpConditions);
			}

			if (stopLoopConditions.Count > 0)
			{
				List<object> tmpConditions = new();
				foreach (AIAttackPatternStartCondition condition in stopLoopConditions)
				{
					tmpConditions.Add(condition.Serialize());
				}
				json.Add(STOP_LOOP_CONDITIONS_KEY, tmpConditions);
			}

			if (!string.IsNullOrEmpty(loopEndingTrigger) && looping && !controlLoopWithDuration && !controlLoopWithLoopsAmount)
			{
				json.Add(LOOP_ENDING_TRIGGER_KEY, loopEndingTrigger);
			}


			// Each variant is written with this root as parent, so the variant's loop bounds
			// follow the root's loop mode.
			if (moveDifficulty == GameDifficulty.Medium && otherDifficultiesMoves.Count > 0)
			{
				List<object> tmpOtherDifficultiesMoves = new();
				foreach (KeyValuePair<int, AIMoveClipInfos> otherDifficultiesMove in otherDifficultiesMoves)
				{
					tmpOtherDifficultiesMoves.Add(otherDifficultiesMove.Value.Serialize(this));
				}
				json.Add(MOVE_DIFFICULTY_SUBMOVES, tmpOtherDifficultiesMoves);
			}
		}

		// From here on, the private per-difficulty fields are written directly, so the root writes
		// its Medium values whatever difficulty is selected.
		if (_movementSpeed != AIPawn.GetGenericFloatSpeed(AIPawn.EAIPawnSpeed.Walk)) json.Add(FLOAT_MOVEMENT_SPEED_KEY, _movementSpeed);
		if (_deflect) json.Add(DEFLECT_KEY, _deflect);
		if (!string.IsNullOrEmpty(_deflectSpiName)) json.Add(SUPER_DEFLECT_SHOOT_PATTERN_KEY, _deflectSpiName);

		if (_alwaysFaceMcDelay != 0)
		{
			json.Add(FACE_MC_DELAY_DELAY_KEY, _alwaysFaceMcDelay);
		}
		if (_faceMcRotationSpeed != -1)
		{
			json.Add(FACE_MC_ROTATION_SPEED_KEY, _faceMcRotationSpeed);
		}
		if (_tryToFaceMCRotationSpeed != 0)
		{
			json.Add(TRY_TO_FACE_MC_ROTATION_SPEED, _tryToFaceMCRotationSpeed);
		}
		// A variant never loads controlLoopWithDuration and keeps its default true, so the
		// parent's flag is used for variants. Example: a root with duration control off and
		// loop-count control on writes loops_amount_min and loops_amount_max, for itself and for
		// each variant, and no duration bounds.
		if ((parentMoveClipInfos == null && controlLoopWithDuration) || (parentMoveClipInfos != null && parentMoveClipInfos.controlLoopWithDuration))
		{
			json.Add(LOOP_DURATION_MIN, _loopDurationMin);
			json.Add(LOOP_DURATION_MAX, _loopDurationMax);
		}
		if ((parentMoveClipInfos == null && controlLoopWithLoopsAmount) || (parentMoveClipInfos != null && parentMoveClipInfos.controlLoopWithLoopsAmount))
		{
			json.Add(LOOPS_AMOUNT_MIN, _loopsAmountMin);
			json.Add(LOOPS_AMOUNT_MAX, _loopsAmountMax);
		}

		// These lists are read without null checks, so they must exist before saving; a completed
		// load or the forAI constructor creates them.
		if (_animSpeedEvents.Count > 0)
		{
			List<object> tmpAnimSpeedEvents = new();
			foreach (FloatEvent animSpeedEvent in _animSpeedEvents)
			{
				tmpAnimSpeedEvents.Add(animSpeedEvent.Serialize());
			}
			json.Add(ANIM_SPEED_EVENTS_KEY, tmpAnimSpeedEvents);
		}

		if (_slashEvents.Count > 0)
		{
			List<object> tmpSlashEvents = new();
			foreach (SlashEvent slashEvent in _slashEvents)
			{
				tmpSlashEvents.Add(slashEvent.Serialize());
			}
			json.Add(SLASH_EVENTS_KEY, tmpSlashEvents);
		}

		if (_faceMcEvents.Count > 0)
		{
			List<object> tmpFaceMcEvents = new();
			foreach (BoolEvent faceMcEvent in _faceMcEvents)
			{
				tmpFaceMcEvents.Add(faceMcEvent.Serialize());
			}
			json.Add(FACE_MC_EVENTS_KEY, tmpFaceMcEvents);
		}
		if (_lookAtMcEvents.Count > 0)
		{
			List<object> tmpLookAtMcEvents = new();
			foreach (BoolEvent lookAtMcEvent in _lookAtMcEvents)
			{
				tmpLookAtMcEvents.Add(lookAtMcEvent.Serialize());
			}
			json.Add(LOOK_AT_MC_EVENTS_KEY, tmpLookAtMcEvents);
		}
		if (_goToContactEvents.Count > 0)
		{
			List<object> tmpGoToContactEvents = new();
			foreach (BoolEvent goToContactEvent in _goToContactEvents)
			{
				tmpGoToContactEvents.Add(goToContactEvent.Serialize());
			}
			json.Add(GO_TO_CONTACT_MOVEMENT_KEY, tmpGoToContactEvents);
		}

		if (_noDefenseEvents.Count > 0)
		{
			List<object> tmpNoDefenseEvents = new();
			foreach (BoolEvent noDefenseEvent in _noDefenseEvents)
			{
				tmpNoDefenseEvents.Add(noDefenseEvent.Serialize());
			}
			json.Add(NO_DEFENSE_EVENTS_KEY, tmpNoDefenseEvents);
		}
		if (_unstoppableEvents.Count > 0)
		{
			List<object> tmpUnstoppableEvents = new();
			foreach (BoolEvent unstoppableEvent in _unstoppableEvents)
			{
				tmpUnstoppableEvents.Add(unstoppableEvent.Serialize());
			}
			json.Add(UNSTOPPABLE_EVENTS_KEY, tmpUnstoppableEvents);
		}
		if (_invicibleEvents.Count > 0)
		{
			List<object> tmpInvicibleEvents = new();
			foreach (BoolEvent invicibleEvent in _invicibleEvents)
			{
				tmpInvicibleEvents.Add(invicibleEvent.Serialize());
			}
			json.Add(INVICIBLE_EVENTS_KEY, tmpInvicibleEvents);
		}

		if (_guardEvents.Count > 0)
		{
			List<object> tmpGuardEvents = new();
			foreach (BoolEvent guardEvent in _guardEvents)
			{
				tmpGuardEvents.Add(guardEvent.Serialize());
			}
			json.Add(GUARD_EVENTS_KEY, tmpGuardEvents);
		}
		if (_parryingEvents.Count > 0)
		{
			List<object> tmpParryingEvents = new();
			foreach (BoolEvent parryingEvent in _parryingEvents)
			{
				tmpParryingEvents.Add(parryingEvent.Serialize());
			}
			json.Add(PARRYING_EVENTS_KEY, tmpParryingEvents);
		}

		if (_noColliderEvents.Count > 0)
		{
			List<object> tmpNoColliderEvents = new();
			foreach (BoolEvent noColliderEvent in _noColliderEvents)
			{
				tmpNoColliderEvents.Add(noColliderEvent.Serialize());
			}
			json.Add(NO_COLLIDER_EVENTS_KEY, tmpNoColliderEvents);
		}
		if (_slashTrailsEvents.Count > 0)
		{
			List<object> tmpSlashTrailsEvents = new();
			foreach (BoolEvent slashTrailsEvent in _slashTrailsEvents)
			{
				tmpSlashTrailsEvents.Add(slashTrailsEvent.Serialize());
			}
			json.Add(SLASH_TRAIL_EVENTS_KEY, tmpSlashTrailsEvents);
		}

		if (_singleEvents.Count > 0)
		{
			List<object> tmpSingleEvents = new();
			foreach (SingleEvent singleEvent in _singleEvents)
			{
				tmpSingleEvents.Add(singleEvent.Serialize());
			}
			json.Add(SINGLE_EVENTS_KEY, tmpSingleEvents);
		}

		// Types with empty lists are skipped, but the outer map is written once any type key
		// exists, so it can be saved empty.
		if (_specialPawnEvents.Count > 0)
		{
			Dictionary<string, object> tmpSpecialPawnEventsDict = new();
			foreach (KeyValuePair<int, List<SpecialPawnEvent>> specialPawnEventsKey in _specialPawnEvents)
			{
				if (specialPawnEventsKey.Value.Count > 0)
				{
					List<object> tmpSpecialPawnEvents = new();
					foreach (SpecialPawnEvent specialPawnEvent in specialPawnEventsKey.Value)
					{
						tmpSpecialPawnEvents.Add(specialPawnEvent.Serialize());
					}

					tmpSpecialPawnEventsDict.Add(specialPawnEventsKey.Key.ToString(), tmpSpecialPawnEvents);
				}
			}
			json.Add(SPECIAL_PAWN_EVENTS_KEY, tmpSpecialPawnEventsDict);
		}


		if (_freeMovementCriteria.Count > 0)
		{
			List<object> tmpCriteria = new();
			foreach (FreeMovementCriterion criterion in _freeMovementCriteria)
			{
				// Each criterion is saved through GetCriterionType; the loader reads the value
				// back with Helper.GetInt and FreeMovementCriterion.GetCriteria.
				tmpCriteria.Add(criterion.GetCriterionType());
			}
			json.Add(FREE_MOVEMENTS_CRITERIA_KEY, tmpCriteria);
		}

		if (_strongsideEvents.Count > 0)
		{
			List<object> tmpStrongsideEvents = new();
			foreach (StrongsideEvent strongsideEvent in _strongsideEvents)
			{
				tmpStrongsideEvents.Add(strongsideEvent.Serialize());
			}
			json.Add(STRONGSIDE_EVENTS_KEY, tmpStrongsideEvents);
		}

		if (_strongsideEvents2.Count > 0)
		{
			List<object> tmpStrongsideEvents2 = new();
			foreach (StrongsideEvent strongsideEvent2 in _strongsideEvents2)
			{
				tmpStrongsideEvents2.Add(strongsideEvent2.Serialize());
			}
			json.Add(STRONGSIDE_EVENTS_2_KEY, tmpStrongsideEvents2);
		}

		if (_strongsideEvents3.Count > 0)
		{
			List<object> tmpStrongsideEvents3 = new();
			foreach (StrongsideEvent strongsideEvent3 in _strongsideEvents3)
			{
				tmpStrongsideEvents3.Add(strongsideEvent3.Serialize());
			}
			json.Add(STRONGSIDE_EVENTS_3_KEY, tmpStrongsideEvents3);
		}

		if (_preparationEvents.Count > 0)
		{
			List<object> tmpPreparationEvents = new();
			foreach (BoolEvent preparationEvent in _preparationEvents)
			{
				tmpPreparationEvents.Add(preparationEvent.Serialize());
			}
			json.Add(PREPARATION_EVENTS_KEY, tmpPreparationEvents);
		}
		if (_recoverEvents.Count > 0)
		{
			List<object> tmpRecoverEvents = new();
			foreach (BoolEvent recoverEvent in _recoverEvents)
			{
				tmpRecoverEvents.Add(recoverEvent.Serialize());
			}
			json.Add(RECOVER_EVENTS_KEY, tmpRecoverEvents);
		}

		// Written whenever the list exists, even when empty. A saved variant with no VFX events
		// therefore reloads as empty instead of copying the root's events.
		if (_vfxEvents != null)
		{
			List<object> tmpVfxEvents = new();
			foreach (MoveVFXEvent vfxEvent in _vfxEvents)
			{
				tmpVfxEvents.Add(vfxEvent.Serialize());
			}
			json.Add(VFX_EVENTS_KEY, tmpVfxEvents);
		}

		return json;
	}

	public void SwitchToDifficulty(GameDifficulty difficulty)
	{
		// The static selection changes what every instance's properties resolve to while not
		// playing, not just this move.
		currentEditorSelectedDifficulty = difficulty;

		if (!otherDifficultiesMoves.ContainsKey((int)difficulty))
		{
			// A missing variant starts as a copy of the root. Serialize writes Medium as the
			// difficulty, so the copy loads through the Medium path, and only afterwards is its
			// moveDifficulty changed. Its per-difficulty fields start equal to the root's Medium
			// values.
			AIMoveClipInfos tmpMoveInfos = new AIMoveClipInfos(Serialize(), null);
			tmpMoveInfos.moveDifficulty = difficulty;
			otherDifficultiesMoves.Add((int)difficulty, tmpMoveInfos);
		}
	}

	public void ResetDifficulty(GameDifficulty difficulty)
	{
		// Only an existing non-Medium variant is replaced, with a fresh copy of the root's current
		// Medium values, which discards that variant's edits.
		if (difficulty != GameDifficulty.Medium && otherDifficultiesMoves.ContainsKey((int)difficulty))
		{
			AIMoveClipInfos tmpMoveInfos = new AIMoveClipInfos(Serialize(), null);
			tmpMoveInfos.moveDifficulty = difficulty;
			otherDifficultiesMoves[(int)difficulty] = tmpMoveInfos;
		}
	}

	public void RemoveDifficulty(GameDifficulty difficulty)
	{
		// After removal, the properties fall back to the root for that difficulty.
		if (difficulty != GameDifficulty.Medium && otherDifficultiesMoves.ContainsKey((int)difficulty))
		{
			otherDifficultiesMoves.Remove((int)difficulty);
		}
	}

	public bool AlreadyHasDifficulty(GameDifficulty difficulty)
	{
		// Medium is always present because it is the root itself.
		return difficulty == GameDifficulty.Medium ? true : otherDifficultiesMoves.ContainsKey((int)difficulty);
	}

	#region Utils

	/// <summary>
	/// Builds a fresh list, empty when the key is absent. Each entry needs time and value; the
	/// other keys have defaults.
	/// </summary>
	private List<BoolEvent> LoadBoolEvents(Dictionary<string, object> infoDict, string key)
	{
		List<BoolEvent> boolEvents = new();
		if (infoDict.ContainsKey(key))
		{
			List<object> tmpBoolEvents = (List<object>)infoDict[key];
			foreach (object tmpBoolEvent in tmpBoolEvents)
			{
				Dictionary<string, object> tmpBoolEventDict = (Dictionary<string, object>)tmpBoolEvent;
				float time = Helper.GetFloat(tmpBoolEventDict["time"]);
				// value is read as a float and truncated toward zero by the int cast: 1.0 gives 1,
				// and 0.9 gives 0.
				float value = Helper.GetFloat(tmpBoolEventDict["value"]);
				float additionalFloat = tmpBoolEventDict.ContainsKey("add") ? Helper.GetFloat(tmpBoolEventDict["add"]) : 0.5f; // / !\ ValueStrongSide == 0.5f
				// addI defaults to 65535, add2 to -1 and addS to an empty string when their keys
				// are absent.
				int additionalInt = tmpBoolEventDict.ContainsKey("addI") ? Helper.GetInt(tmpBoolEventDict["addI"]) : 65535;
				float additionalFloat2 = tmpBoolEventDict.ContainsKey("add2") ? Helper.GetFloat(tmpBoolEventDict["add2"]) : -1;
				string additionalString = tmpBoolEventDict.ContainsKey("addS") ? (string)tmpBoolEventDict["addS"] : string.Empty;

				boolEvents.Add(new BoolEvent(time, (int)value, additionalFloat, additionalInt, additionalFloat2, additionalString));
			}
		}

		return boolEvents;
	}

	/// <summary>
	/// Same shape as LoadBoolEvents, with only time and value, both required. Here value stays a
	/// float.
	/// </summary>
	private List<FloatEvent> LoadFloatEvents(Dictionary<string, object> infoDict, string key)
	{
		List<FloatEvent> floatEvents = new();
		if (infoDict.ContainsKey(key))
		{
			List<object> tmpFloatEvents = (List<object>)infoDict[key];
			foreach (object tmpFloatEvent in tmpFloatEvents)
			{
				Dictionary<string, object> tmpFloatEventDict = (Dictionary<string, object>)tmpFloatEvent;
				float time = Helper.GetFloat(tmpFloatEventDict["time"]);
				float value = Helper.GetFloat(tmpFloatEventDict["value"]);

				floatEvents.Add(new FloatEvent(time, value));
			}
		}

		return floatEvents;
	}
	#endregion
}
