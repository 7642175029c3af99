/*
 * Player pawn holding tuning values for sword, dodge and gun actions, plus a credit count bounded
 * by a difficulty-dependent maximum. Awake fills credits to that maximum and subscribes to game
 * state and nav mesh area changes, and to phase changes when the pawn is owned by the Arena state;
 * OnDestroy removes the same subscriptions. Setting CurrentCredits broadcasts the change and
 * starts a game over path when credits drop, while an arena phase change restores HP and adds a
 * credit. Charged sword hit properties come from the pawn controller's effective version of the
 * configured assets.
 */
using UnityEngine;

[RequireComponent(typeof(Damageable))]
public class PlayerPawn : Pawn
{
    /// <summary>
    /// Backing field for CurrentCredits; Awake writes it directly, so no change event fires at
    /// startup.
    /// </summary>
    int currentCredits;

    public MoveSettings swordChargeMoveNotFull, swordChargeMoveFull;

    public ScriptableHitProperties chargeNotFullHitProperties;

    public ScriptableHitProperties chargeFullHitProperties;

    public float maxSwordChargeSpeed = 3f;

    public float maxSwordCloseCombatSpeed = 3f;

    public float closeCombatDodgeChargeTimeMin = 0.1f;

    public float closeCombatDodgeChargeDistanceMin = 6f;

    public float closeCombatDodgeChargeTimeMax = 0.8f;

    public float closeCombatDodgeChargeDistanceMax = 16f;    

    public int swordSlashFirstComboImpulse = 200;

    public int swordSlashLastComboImpulse = 400;

    public float swordSlashTargetMaxDistanceArenaMode = 5f;

    public float swordSlashTargetMaxDistanceCloseCombatMode = 5f;
    

    public float shootChargeTimeMax = 1f;

    public float dodgeChargeTimeMin = 0.1f;

    public float dodgeChargeDistanceMin = 3f;

    public float dodgeChargeTimeMax = 0.8f;

    public float dodgeChargeDistanceMax = 16f;

    public float dodgeSpeed = 100f;

    public float dodgeCloseCombatSideAngle = 60f;

    public float dodgeChargeNotFullCloseCombatSideAngle = 90f;

    public float dodgeChargeFullCloseCombatSideAngle = 150f;

    [Tooltip("Dodge destination in ccm will be this min distance from boss")]
    public float dodgeCloseCombatDestinationMinDistance = 3f;

    public float parryTime = 0.3f;

    public float thirdPersonRotationSpeed = 180f;

    public float residentEvilRotationSpeed = 180f;

    public float residentEvilStrafeAfterShootBuffer = 0.3f;

    public float gunSnapThresholdAngleDegrees = 10f;
    public float swordSnapThresholdAngleDegrees = 45f;

    [Tooltip("The gun snap is only valid if stick is less than this threshold in X")]
    public float thirdPersonStickAssistedAimThreshold = 0.5f;

    [Tooltip("Time for grill receive hit animation to play when receiving that kind of hit")]
    public float grillHitTime = 1f;

    public float struggleStandUpLength = 5f;

    #region Properties

    public PlayerPawnController playerPawnController { get; set; }

    /// <summary>
    /// Captured in Awake from the inspector value of maxWalkSpeed.
    /// </summary>
    float initialMaxWalkSpeed { get; set; }

    /// <summary>
    /// Read from Tweakables on every access, so the cap follows the current difficulty; any
    /// difficulty other than Easy or Hard uses the normal value.
    /// </summary>
    public int maxCredits
    {
        get
        {
            switch (UnitySingleton<GameManager>.Instance.CurrentDifficulty)
            {
                case GameDifficulty.Easy:
                    return Tweakables.instance.mcSettings.easyDifficultyCredits;
                case GameDifficulty.Hard:
                    return Tweakables.instance.mcSettings.hardDifficultyCredits;
                default:
                    return Tweakables.instance.mcSettings.normalDifficultyCredits;
            }
        }
    }

    public int CurrentCredits
    {
        get
        {
            return currentCredits;
        }
        set
        {
            // A value equal to the current one, or outside 0 to maxCredits, is ignored without
            // clamping; for example, with a cap of 3, setting 4 leaves credits unchanged and
            // raises no event.
            if (currentCredits != value)
            {
                if (value >= 0 && value <= maxCredits)
                {
                    int lastCredits = currentCredits;

                    currentCredits = value;
                    GameEventManager.PlayerCreditsChanged(lastCredits, currentCredits);

                    // Reaching zero raises only the ultimate game over, after the change event has
                    // already been broadcast.
                    if (currentCredits == 0)
                    {
                        GameEventManager.UltimateGameOver();
                    }
                    // trigger normal game over if we lost a life.
                    else if (currentCredits < lastCredits)
                    {
                        // A drop raises the close combat game over or the other one depending on
                        // the controller's mode; a gain in credits raises neither.
                        if (playerPawnController.closeCombatModeOn)
                        {
                            GameEventManager.TriggerGameOver();
                        }
                        else
                        {
                            GameEventManager.GameOverNotCCM();
                        }
                    }
                }
            }
        }
    }

    #endregion

    public virtual bool isFlyingSuit
    {
        get
        {
            return false;
        }
    }

    #region Unity Functions

    public override void Awake()
    {
        base.Awake();

        playerPawn = this;

        playerPawnController = GetComponent<PlayerPawnController>();

        // Subscribed in Awake and removed in OnDestroy, so these handlers also run while the pawn
        // is disabled.
        GameEventManager.OnChangeGameState += OnChangeGameState;

        GameEventManager.OnNavMeshAllowedAreasChanged += OnNavMeshAllowedAreasChanged;

        // Whether the phase handler is attached depends on gameStateOwner at Awake; OnDestroy
        // checks the same value to detach it, so the value must stay the same in between.
        if (gameStateOwner == GameState.Arena)
        {
            GameEventManager.OnTriggerPhaseChange += OnChangePhaseEnd;
        }
        
        if (playerPawnController == null)
        {
            Debug.LogError(this + " can't find attached compoment PlayerPawnController");
        }

        initialMaxWalkSpeed = maxWalkSpeed;

        // Credits start at the cap for the difficulty active at Awake.
        currentCredits = maxCredits;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        GameEventManager.OnChangeGameState -= OnChangeGameState;

        GameEventManager.OnNavMeshAllowedAreasChanged -= OnNavMeshAllowedAreasChanged;

        if (gameStateOwner == GameState.Arena)
        {
            GameEventManager.OnTriggerPhaseChange -= OnChangePhaseEnd;
        }
    }
    #endregion

    #region Functions

    public override bool IsEnemy()
    {
        return false;
    }

    #region Event Handlers

    /// <summary>
    /// Credits are refilled before the base reset; since the setter raises game over only on a
    /// decrease, this refill never does.
    /// </summary>
    protected override void HandleOnGameReset()
    {
        CurrentCredits = maxCredits;

        base.HandleOnGameReset();
    }

    void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        // Only the state being entered decides the area mask.
        UpdateNavMeshAgentAreaMask(nextGameState);
    }

    void OnNavMeshAllowedAreasChanged()
    {
        // This event carries no state, so the current game state is read from GameManager.
        var gameState = UnitySingleton<GameManager>.Instance.gameState;
        UpdateNavMeshAgentAreaMask(gameState);
    }

    void UpdateNavMeshAgentAreaMask(GameState gameState)
    {
        if (navMeshAgent != null)
        {
            // If game state is Arena
            if (gameState == GameState.Arena)
            {
                // Arena uses its own walkable layers; every other state gets the free world
                // layers.
                navMeshAgent.areaMask = UnitySingleton<NavMeshManager>.Instance.walkableArenaMCNavMeshLayers;
            }
            // If game state is FreeWorld
            else
            {
                navMeshAgent.areaMask = UnitySingleton<NavMeshManager>.Instance.walkableMCNavMeshLayers;
            }
        }
    }

    #endregion

    #region Hit properties

    public override HitProperties GetChargeFullHitProperties()
    {
        HitProperties hitProperties = null;

        if (chargeFullHitProperties)
        {
            // The controller may return a different asset for the Full charge state; its
            // hitProperties are returned, and an unassigned chargeFullHitProperties yields null.
            ScriptableHitProperties scriptableHitProperties = pawnController.GetEffectiveScriptableHitProperties(chargeFullHitProperties, (int)ChargeState.Full);
            hitProperties = scriptableHitProperties.hitProperties;
        }

        return hitProperties;
    }

    public override HitProperties GetChargeNotFullHitProperties()
    {
        HitProperties hitProperties = null;

        if (chargeNotFullHitProperties)
        {
            // Same lookup as above, for the NotFull charge state.
            ScriptableHitProperties scriptableHitProperties = pawnController.GetEffectiveScriptableHitProperties(chargeNotFullHitProperties, (int)ChargeState.NotFull);
            hitProperties = scriptableHitProperties.hitProperties;
        }

        return hitProperties;
    }

    #endregion

    #endregion

    /// <summary>
    /// Each phase change triggers a full HP regen and one extra credit; at the cap the setter
    /// rejects the increment, so credits stay at the cap.
    /// </summary>
    private void OnChangePhaseEnd()
    {
        GameEventManager.RegenFullHP(0f);
        CurrentCredits++;
    }
}
