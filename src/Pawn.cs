/*
 * Abstract base for game characters. Awake caches sibling components (controller, animator found
 * through Helper, root motion, character controller, state controller, impulse receiver, nav mesh
 * agent and obstacle) and then hands the pawn to the state controller. Start resets flags and
 * records the layer of each renderer under the pawn, so SetVisible can hide the pawn by moving
 * those objects to the invisible layer and later restore the saved layers. While enabled, the pawn
 * subscribes to global GameEventManager events and re-raises them through its own C# events,
 * mostly only when the event names its own GameObject, playing parry sounds where relevant. It
 * also stamps itself as instigator or target on hit resolutions.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Pawn : GameplayObjectOwner
{
    public string pawnName;

    [Space(10)]
    public GameObject model;

    /**
     * For future use. Might store the MovingPlatform on top of which the character is positioned and moving.
     */
    public MovingPlatform currentPlatform;

    /// <summary>
    /// Maps each recorded GameObject to the layer it had when first recorded; stays null until
    /// PopulateVisibilityGameObject runs, which also looks up dynamicBone.
    /// </summary>
    private Dictionary<GameObject, int> visibilityGameObject = null;
    /// <summary>
    /// First DynamicBone under the pawn, inactive children included; SetVisible turns it off and on
    /// together with the layers.
    /// </summary>
    private DynamicBone dynamicBone = null;


    /// <summary>
    /// Subclasses decide the side; IsPlayer is just its negation, so every pawn is either player or
    /// enemy.
    /// </summary>
    public abstract bool IsEnemy();

    #region Pawn Observer Pattern

    /// <summary>
    /// Per-pawn events raised by the private handlers below, which filter the global
    /// GameEventManager events down to this pawn's GameObject; PerfectParry is the exception and is
    /// raised for any perfect parry.
    /// </summary>
    public event System.Action    SwordChargeEnd,
                                  GunChargeEnd,
                                  DodgeChargeEnd,
                                  HealProjectilePickedup,
                                  ReceiveHit,
                                  PerfectParry;
    public event System.Action<HitResolution>    ParrySucess,
                                                ParrySuccessCounter,
                                                ParryInvincible;
    /// <summary>
    /// Charge start events pass on the float value supplied by the matching global event.
    /// </summary>
    public event System.Action<float> SwordChargeStart,
                                        GunChargeStart,
                                        DodgeChargeStart;
    public event System.Action<VFXTrigger.VFXTriggerEvent>    VFXStart,
                                                              VFXSkipLoop,
                                                              VFXEnd;
    #endregion


    #region Properties

    public CharacterController characterController { get; set; }



    public Animator animator { get; set; }



    public PawnRootMotionController rootMotionController { get; set; }



    public PawnController pawnController { get; set; }


    [Header("Speeds")]
    public float maxWalkSpeed = 2.5f;


    [Tooltip("On the path, MC max walk speed when holding down X button")]
    public float maxWalkSpeedFast = 3f;
    public float maxRunSpeed = 18.0f;
    public float freeworldPart2WalkRunBlendSpeed = 10.0f;

    public float rotationSpeed = 60.0f;

    public float maxAimWalkSpeed = 5f;
    public float maxAimChargeWalkSpeed = 4f;

    [Header("Sword variables")]
    public float swordChargeTimeMin = 0.2f;
    public float swordChargeTimeMax = 0.8f;
    public int swordSlashImpulse = 300;

    public PawnStateController pawnStateController { get; set; }



    public ImpulseReceiver impulseReceiver { get; set; }



    public NavMeshAgent navMeshAgent { get; set; }



    public NavMeshObstacle navMeshObstacle { get; set; }



    /// <summary>
    /// Set true by Start and by a game reset through ResetVariables, and by Revive; only Die clears
    /// it.
    /// </summary>
    public bool isAlive { get; set; }



    public bool godMode { get; set; }



    public bool ignoreHitsMode { get; set; }

    /// <summary>
    /// Set to 1 in Start together with the godMode and ignoreHitsMode defaults.
    /// </summary>
    public float damageModifier { get; set; }

    public float parrySwordHpRegenValue = 0.5f;
    public float parryProjectileHpRegen = 0.5f;

    [Space(10)]
    public float groundIdleTime = 2.0f;

    public PlayerPawn playerPawn { get; set; }



    public AIPawn aiPawn { get; set; }


    #endregion


    #region Unity Functions

    public override void Awake()
    {
        base.Awake();

        pawnController = GetComponent<PawnController>();

        // Try to get the animator.
        animator = Helper.GetPawnAnimator(gameObject);
        if (animator)
        {
            // AlwaysAnimate keeps the animator updating even when no renderer of the pawn is
            // visible.
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        }

        // A pawn without an animator leaves rootMotionController null.
        rootMotionController = animator ? animator.GetComponent<PawnRootMotionController>() : null;

        characterController = GetComponent<CharacterController>();

        pawnStateController = GetComponent<PawnStateController>();
        impulseReceiver = GetComponent<ImpulseReceiver>();

        navMeshAgent = GetComponent<NavMeshAgent>();
        navMeshObstacle = GetComponent<NavMeshObstacle>();

        if(navMeshAgent)
        {
            // We don't want the navmeshagent to update rotation. We'll make it smoothly ourselves.
            navMeshAgent.updateRotation = false;
        }

        // Init receives the pawn only after every component above is cached, so it can read any of
        // them.
        if (pawnStateController != null)
        {
            pawnStateController.Init(this);
        }

        Helper.AddAkGameObjIfNecessary(model);
    }

    public virtual void Start ()
    {
        // Only Start sets these defaults; a game reset restores isAlive alone and leaves these
        // flags as they are.
        godMode = false;
        ignoreHitsMode = false;
        damageModifier = 1f;

        // Populate visibilityGameObject list.
        PopulateVisibilityGameObject();

        ResetVariables();
    }

    private void PopulateVisibilityGameObject()
    {
        // Runs once: later calls return early so the saved layers are never overwritten, for
        // example with the invisible layer after SetVisible(false).
        if (visibilityGameObject != null)
        {
            return;
        }

        visibilityGameObject = new Dictionary<GameObject, int>();

        // Passing true includes inactive children, so renderers that are switched on later are
        // still hidden and restored.
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
        foreach (var currentRenderer in renderers)
        {
            GameObject go = currentRenderer.gameObject;
            int layer = currentRenderer.gameObject.layer;

            // Indexer assignment instead of Add, because several renderers on one GameObject would
            // otherwise throw on the duplicate key.
            visibilityGameObject[go] = layer;
        }

        dynamicBone = gameObject.GetComponentInChildren<DynamicBone>(true);
    }

    /// <summary>
    /// Registers an extra object for hiding. Its current layer is what SetVisible(true) will
    /// restore, so call it while the object is on its normal layer; an object already in the map
    /// keeps its first recorded layer.
    /// </summary>
    public void AddVisibilityGameObject(GameObject go)
    {
        PopulateVisibilityGameObject();

        if (!visibilityGameObject.ContainsKey(go))
        {
            visibilityGameObject.Add(go, go.layer);
        }
    }

    /// <summary>
    /// Hiding moves every recorded object to the invisible layer; showing writes back the layer
    /// saved at recording time, so any layer change made to those objects in between is lost on
    /// show.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (visibilityGameObject == null)
        {
            PopulateVisibilityGameObject();
        }

        foreach (KeyValuePair<GameObject, int> pair in visibilityGameObject)
        {
            if (visible)
            {
                pair.Key.layer = pair.Value;
            }
            else
            {
                pair.Key.layer = LayerMask.NameToLayer(NORRELIAStrings.layerInvisible);
            }
        }

        // Dynamic bone simulation is stopped while hidden and resumed when shown.
        if (dynamicBone)
        {
            dynamicBone.enabled = visible;
        }
    }

    /// <summary>
    /// Paired with OnDisable, so a disabled pawn neither receives nor forwards any of these events;
    /// the base call runs after subscribing.
    /// </summary>
    public override void OnEnable()
    {
        GameEventManager.OnHealProjectilePickedup  += OnHealProjectilePickedup;
        GameEventManager.OnReceiveHit              += OnReceiveHit;
        GameEventManager.OnParrySuccess            += OnParrySucess;
        GameEventManager.OnParrySuccessCounter     += OnParrySuccessCounter;
        GameEventManager.OnParryInvincible         += OnParryInvincible;
        GameEventManager.OnPerfectParry            += OnPerfectParry;
        GameEventManager.OnSwordChargeStart        += OnSwordChargeStart;
        GameEventManager.OnSwordChargeEnd          += OnSwordChargeEnd;
        GameEventManager.OnGunChargeStart          += OnGunChargeStart;
        GameEventManager.OnGunChargeEnd            += OnGunChargeEnd;
        GameEventManager.OnDodgeChargeStart        += OnDodgeChargeStart;
        GameEventManager.OnDodgeChargeEnd          += OnDodgeChargeEnd;

        GameEventManager.OnVFXStart                += OnVFXStart;
        GameEventManager.OnVFXEnd                  += OnVFXEnd;
        GameEventManager.OnVFXSkipLoop             += OnVFXSkipLoop;

        base.OnEnable();
    }

    public override void OnDisable()
    {
        GameEventManager.OnHealProjectilePickedup -= OnHealProjectilePickedup;
        GameEventManager.OnReceiveHit             -= OnReceiveHit;
        GameEventManager.OnParrySuccess           -= OnParrySucess;
        GameEventManager.OnParrySuccessCounter    -= OnParrySuccessCounter;
        GameEventManager.OnParryInvincible        -= OnParryInvincible;
        GameEventManager.OnPerfectParry           -= OnPerfectParry;
        GameEventManager.OnSwordChargeStart       -= OnSwordChargeStart;
        GameEventManager.OnSwordChargeEnd         -= OnSwordChargeEnd;
        GameEventManager.OnGunChargeStart         -= OnGunChargeStart;
        GameEventManager.OnGunChargeEnd           -= OnGunChargeEnd;
        GameEventManager.OnDodgeChargeStart       -= OnDodgeChargeStart;
        GameEventManager.OnDodgeChargeEnd         -= OnDodgeChargeEnd;


        GameEventManager.OnVFXStart               -= OnVFXStart;
        GameEventManager.OnVFXEnd                 -= OnVFXEnd;
        GameEventManager.OnVFXSkipLoop            -= OnVFXSkipLoop;


        base.OnDisable();
    }

    /// <summary>
    /// Only defers to the base; the global subscriptions are already removed by OnDisable, which
    /// Unity calls before OnDestroy when an enabled object is destroyed.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    #endregion

    #region Functions

    public bool IsPlayer()
    {
        return !IsEnemy();
    }
    
    /// <summary>
    /// Base pawns return no charged hit properties; PlayerPawn overrides both to resolve them
    /// through its pawn controller.
    /// </summary>
    public virtual HitProperties GetChargeFullHitProperties()
    {
        return null;
    }

    public virtual HitProperties GetChargeNotFullHitProperties()
    {
        return null;
    }

    // Reset
    void ResetVariables()
    {
        // Shared by Start and HandleOnGameReset, so a game reset brings a dead pawn back to alive.
        isAlive = true;             
    }

    protected override void HandleOnGameReset()
    {
        base.HandleOnGameReset();

        ResetVariables();
    }

    // Die
    public virtual void Die()
    {
        // The flag is cleared before DeadPawn is broadcast, so listeners that check isAlive
        // already see the pawn as dead.
        isAlive = false;

        GameEventManager.DeadPawn(this);
    }

    public virtual void Revive()
    {
        // Only sets the flag back; unlike Die it broadcasts no event.
        isAlive = true;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
    
    /// <summary>
    /// Fires the per-pawn event before playing the sound event. Sword hits play ParryContact;
    /// every other hit type plays ParryRange.
    /// </summary>
    private void OnParrySucess(GameObject go, HitResolution hitResolution)
    {
        // The global event fires for every pawn; the GameObject comparison keeps both the
        // forwarding and the sound to the pawn that parried.
        if (go == gameObject)
        {
            if (ParrySucess != null)
            {
                ParrySucess(hitResolution);
            }
           
            if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
            {
                PlayEvent(EventHash.Pawn.ParryContact);
            }
            else
            {
                PlayEvent(EventHash.Pawn.ParryRange);
            }
        }
    }

    /// <summary>
    /// Same flow as OnParrySucess for counter parries: forward the event, then choose the contact
    /// or ranged sound from the hit type.
    /// </summary>
    private void OnParrySuccessCounter(GameObject go, HitResolution hitResolution)
    {
        if (go == gameObject)
        {
            if (ParrySuccessCounter != null)
            {
                ParrySuccessCounter(hitResolution);
            }

            if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
            {
                PlayEvent(EventHash.Pawn.ParryContact);
            }
            else
            {
                PlayEvent(EventHash.Pawn.ParryRange);
            }
        }
    }

    /// <summary>
    /// Forwards only; no sound is played for an invincible parry.
    /// </summary>
    private void OnParryInvincible(GameObject go, HitResolution hitResolution)
    {
        if (go == gameObject)
        {
            if (ParryInvincible != null)
            {
                ParryInvincible(hitResolution);
            }
        }
    }

    /// <summary>
    /// Takes no GameObject, so every enabled pawn with subscribers raises PerfectParry for each
    /// global perfect parry.
    /// </summary>
    private void OnPerfectParry()
    {
        if (PerfectParry != null)
        {
            PerfectParry();
        }
    }

    private void OnReceiveHit(GameObject go)
    {
        if (ReceiveHit != null)
        {
            if (go == this.gameObject)
            {
                ReceiveHit();
            }
        }
    }

    /// <summary>
    /// The sound step sits outside the subscriber check, so it plays even when nobody listens to
    /// HealProjectilePickedup; a null properties skips only the sound.
    /// </summary>
    private void OnHealProjectilePickedup(GameObject go, HitProperties properties)
    {
        if (HealProjectilePickedup != null)
        {
            if (go == this.gameObject)
            {
                HealProjectilePickedup();
            }
        }

        if (go == this.gameObject && properties != null)
        {
            // For example, a pickup whose properties have the Sword type plays ParryContact, and
            // any other type plays ParryRange.
            if (properties.type == HitProperties.EHitType.Sword)
            {
                PlayEvent(EventHash.Pawn.ParryContact);
            }
            else
            {
                PlayEvent(EventHash.Pawn.ParryRange);
            }
        }
    }

    /// <summary>
    /// The charge and VFX handlers below share one pattern: raise the per-pawn event only when it
    /// has subscribers and the GameObject argument is this pawn's.
    /// </summary>
    private void OnDodgeChargeEnd(GameObject go)
    {
        if (DodgeChargeEnd != null)
        {
            if (go == this.gameObject)
            {
                DodgeChargeEnd();
            }
        }
    }

    /// <summary>
    /// The float value is passed on unchanged to DodgeChargeStart listeners.
    /// </summary>
    private void OnDodgeChargeStart(GameObject go, float floatValue)
    {
        if (DodgeChargeStart != null)
        {
            if (go == this.gameObject)
            {
                DodgeChargeStart(floatValue);
            }
        }
    }

    private void OnGunChargeEnd(GameObject go)
    {
        if (GunChargeEnd != null)
        {
            if (go == this.gameObject)
            {
                GunChargeEnd();
            }
        }
    }

    private void OnGunChargeStart(GameObject go, float floatValue)
    {
        if (GunChargeStart != null)
        {
            if (go == this.gameObject)
            {
                GunChargeStart(floatValue);
            }
        }
    }

    private void OnSwordChargeEnd(GameObject go)
    {
        if (SwordChargeEnd != null)
        {
            if (go == this.gameObject)
            {
                SwordChargeEnd();
            }
        }
    }

    private void OnSwordChargeStart(GameObject go, float floatValue)
    {
        if (SwordChargeStart != null)
        {
            if (go == this.gameObject)
            {
                SwordChargeStart(floatValue);
            }
        }
    }

    /// <summary>
    /// VFX handlers take the trigger first and the sender second, the reverse of the argument order
    /// in the charge handlers.
    /// </summary>
    private void OnVFXStart(VFXTrigger.VFXTriggerEvent trigger, GameObject sender)
    {
        if (VFXStart != null)
        {
            if (sender == this.gameObject)
            {
                VFXStart(trigger);
            }
        }
    }

    private void OnVFXEnd(VFXTrigger.VFXTriggerEvent trigger, GameObject sender)
    {
        if (VFXEnd != null)
        {
            if (sender == this.gameObject)
            {
                VFXEnd(trigger);
            }
        }
    }

    private void OnVFXSkipLoop(VFXTrigger.VFXTriggerEvent trigger, GameObject sender)
    {
        if (VFXSkipLoop != null)
        {
            if (sender == this.gameObject)
            {
                VFXSkipLoop(trigger);
            }
        }
    }

    #endregion

    #region HitResultion params

    /// <summary>
    /// The base fills its own instigator fields first; the pawn reference is then added so hit code
    /// can reach the attacking pawn.
    /// </summary>
    public override void FillHitResolutionInstigatorInfo(ref HitResolution hitResolution)
    {
        base.FillHitResolutionInstigatorInfo(ref hitResolution);

        hitResolution.instigatorPawnOwner = this;
    }

    /// <summary>
    /// Mirror of the instigator case, recording this pawn as the one being hit.
    /// </summary>
    public override void FillHitResolutionTargetInfo(ref HitResolution hitResolution)
    {
        base.FillHitResolutionTargetInfo(ref hitResolution);

        hitResolution.targetPawnOwner = this;
    }
    #endregion
}

/// <summary>
/// Serializable speed and distance pair; PlayerPawn holds two of them for not-full and full sword
/// charge moves.
/// </summary>
[System.Serializable]
public class MoveSettings
{
    public float speed = 10f;
    public float distance = 10f;
}
