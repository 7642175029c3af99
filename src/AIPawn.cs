using UnityEngine;

/// <summary>
/// AI component on a pawn.
/// </summary>
public class AIPawn : Pawn 
{
	#region Member Public

	public enum EAIPawnSpeed
	{
		Walk,
		Run,
		Jump,
		Dash,
		Strafe,
		ChargedSwordAttackDash,
		Immobile,
		NemesisRollSpeed,
		NemesisRollSpeedFlee,
		NemesusRush
	}

	[Header("Guard")]
	public float guardMinDuration = 0.5f;
	public float guardMaxDuration = 1.5f;
	public float guardAngle = 60;
	public float guardImpactDelay = 0.05f;
		
	[Header("Sword charged attack")]
	public float swordChargeAttackMinTriggerDistance = 3;
	public float autoAimingSwordChargeStopDistance = 6;
	public float swordChargeAttackMaxDistance = 25;

	public float swordChargeAttackMinFeintInterval = 0.5f;
	public float swordChargeAttackMaxFeintInterval = 4;

	[Header("Go to contact")]
	public float goToContactFinalDistanceFromPlayer = 1; // distance to attain after reaching contact
	public float goToContactCorrectedDistance = 2;

	[Header("Go to contact Arena mode")]
	public float goToContactMaxDistance = 6;
	public float goToContactInterruptDistance = 10;

	[Header("Go to contact CCM")]
	public float ccmGoToContactMaxDistance = 6;
	public float ccmGoToContactInterruptDistance = 10;
	
	[Header("Go to contact max distance Easy difficulty")]
	public float goToContactMaxDistanceWalk = -1; // if < 0 uses the value from the Arena
	public float ccmGoToContactMaxDistanceWalk = -1; // if < 0 uses the value from the Ccm

	[Header("Go to contact max distance Hard difficulty")]
	public float goToContactMaxDistanceFurier = -1; // if < 0 uses the value from the Arena
	public float ccmGoToContactMaxDistanceFurier = -1; // if < 0 uses the value from the Ccm

	[Header("Recover hits amount")]
	public float easyMaxRecover4Hits = -1;
	public float easyMaxRecover3Hits = -1;
	public float easyMaxRecover2Hits = -1;
	public float normalMaxRecover4Hits = -1;
	public float normalMaxRecover3Hits = -1;
	public float normalMaxRecover2Hits = -1;
	public float hardMaxRecover4Hits = -1;
	public float hardMaxRecover3Hits = -1;
	public float hardMaxRecover2Hits = -1;

	[Space(10)]
	public float headLookFieldAngle = 60;

	[Space(10)]
	public float specialWarningVFXDelay = 0.4f; // We wait for this delay before launching the special warning VFX

	[Header("Specific fields")]
	public float hiddenMinDuration = 7; // Goat Hidden
	public float hiddenMaxDuration = 15; // Goat Hidden
	#endregion
	
	#region MonoBehaviour
	
	public override void Awake()
	{
		base.Awake();
		aiPawn = this;
		aiPawnController = GetComponent<AIPawnController>();
		if (aiPawnController == null)
		{
			Debug.LogError(this + " can't find attached compoment AIPawnController");
		}
		
		sideColliders = GetComponentInChildren<AIPawnSideColliders>();
		guardianRenderer = GetComponentInChildren<GuardianRenderer>();


		// Store AI Collider
		int npcLayer = LayerMask.NameToLayer(NORRELIAStrings.layerNPC);

		for(var i = 0 ; i < transform.childCount ; ++i)
		{
			if (transform.GetChild(i).gameObject.layer == npcLayer)
			{
				aiPawnCollider = transform.GetChild(i).gameObject;
				break;
			}
		}
	}

	#if UNITY_EDITOR
	void OnValidate()
	{		
		Awake();
	}
	#endif
	
	public override void Start()
	{
		base.Start();
	}
	#endregion

	#region Pawn
	public override bool IsEnemy()
	{
		return true;
	}
	#endregion

	#region Properties
	public float goToContactGlobalMaxDistance
	{
		get
		{
			float fromVariant = aiPawnController.GetSpecificGoToContactGlobalMaxDistance();
			if (fromVariant > 0)
				return fromVariant;

			switch(UnitySingleton<GameManager>.Instance.CurrentDifficulty)
			{
				case GameDifficulty.Hard:
					if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)// Close combat mode
					{
						if (ccmGoToContactMaxDistanceFurier > 0)
							return ccmGoToContactMaxDistanceFurier;
						else
							return ccmGoToContactMaxDistance;
					}
					else
					{
						if (goToContactMaxDistanceFurier > 0)
							return goToContactMaxDistanceFurier;
						else
							return goToContactMaxDistance;
					}
					
					
				case GameDifficulty.Easy:
					if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)// Close combat mode
					{
						if (ccmGoToContactMaxDistanceWalk > 0)
							return ccmGoToContactMaxDistanceWalk;
						else
							return ccmGoToContactMaxDistance;
					}
					else
					{
						if (goToContactMaxDistanceWalk > 0)
							return goToContactMaxDistanceWalk;
						else
							return goToContactMaxDistance;
					}
					
					
				default:
					if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)// Close combat mode
						return ccmGoToContactMaxDistance;
					else
						return goToContactMaxDistance;
			}
		}
	}
	
	public float goToContactGlobalInterruptDistance
	{
		get
		{
			if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)// Close combat mode
				return ccmGoToContactInterruptDistance;
			else
				return goToContactInterruptDistance;
		}
	}

	public float maxRecover4Hits
	{
		get
		{
			switch(UnitySingleton<GameManager>.Instance.CurrentDifficulty)
			{
				case GameDifficulty.Hard:
					return hardMaxRecover4Hits > 0 ? hardMaxRecover4Hits : Tweakables.instance.npcSettings.hardMaxRecover4Hits;
				case GameDifficulty.Easy:
					return easyMaxRecover4Hits > 0 ? easyMaxRecover4Hits : Tweakables.instance.npcSettings.easyMaxRecover4Hits;
				default:
					return normalMaxRecover4Hits > 0 ? normalMaxRecover4Hits : Tweakables.instance.npcSettings.maxRecover4Hits;
			}
		}
	}
	
	public float maxRecover3Hits
	{
		get
		{
			switch(UnitySingleton<GameManager>.Instance.CurrentDifficulty)
			{
				case GameDifficulty.Hard:
					return hardMaxRecover3Hits > 0 ? hardMaxRecover3Hits : Tweakables.instance.npcSettings.hardMaxRecover3Hits;
				case GameDifficulty.Easy:
					return easyMaxRecover3Hits > 0 ? easyMaxRecover3Hits : Tweakables.instance.npcSettings.easyMaxRecover3Hits;
				default:
					return normalMaxRecover3Hits > 0 ? normalMaxRecover3Hits : Tweakables.instance.npcSettings.maxRecover3Hits;
			}
		}
	}
	
	public float maxRecover2Hits
	{
		get
		{
			switch(UnitySingleton<GameManager>.Instance.CurrentDifficulty)
			{
				case GameDifficulty.Hard:
					return hardMaxRecover2Hits > 0 ? hardMaxRecover2Hits : Tweakables.instance.npcSettings.hardMaxRecover2Hits;
				case GameDifficulty.Easy:
					return easyMaxRecover2Hits > 0 ? easyMaxRecover2Hits : Tweakables.instance.npcSettings.easyMaxRecover2Hits;
				default:
					return normalMaxRecover2Hits > 0 ? normalMaxRecover2Hits : Tweakables.instance.npcSettings.maxRecover2Hits;
			}
		}
	}

	public AIPawnSideColliders sideColliders
	{
		get; set;
	}

	public AIPawnController aiPawnController
	{
		get; set;
	}

	public GuardianRenderer guardianRenderer
	{
		get; set;
	}

	public GameObject aiPawnCollider
	{
		get; set;
	}
	#endregion

	#region Static

	public static float GetGenericFloatSpeed(EAIPawnSpeed speed)
	{
		switch(speed)
		{
			case EAIPawnSpeed.ChargedSwordAttackDash:
				return 50;
			case EAIPawnSpeed.Dash:
				return 30;
			case EAIPawnSpeed.Jump:
				return 30;
			case EAIPawnSpeed.Run:
				return 18;
			case EAIPawnSpeed.Strafe:
				return 15;
			case EAIPawnSpeed.Walk:
				return 8;
			case EAIPawnSpeed.Immobile:
				return 0;
			case EAIPawnSpeed.NemesisRollSpeed:
				return 12;
			case EAIPawnSpeed.NemesisRollSpeedFlee:
				return 20;
			case EAIPawnSpeed.NemesusRush:
				return 17;
			default:
				return 0;

		}
	}

	#endregion
}
