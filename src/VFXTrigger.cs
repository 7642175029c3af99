/*
 * Plays, skips the loop of, or stops a visual effect whenever a gameplay event matching
 * vfxTriggerEvent is raised. Start finds the effect driver on the same object: a
 * TimelineFXController, TimelineFXCombiner or VFXTimeline, or else the first child object. It also
 * finds the owning Pawn or GameplayObjectOwner up the hierarchy. RegisterToEvents then subscribes
 * either to the global GameEventManager events (ignorePawn) or to the Pawn's events, and OnDisable
 * undoes the same subscriptions. Each handler funnels into TriggerVfx, SkipVfxLoop or EndVfx,
 * which call whichever driver was found. A game reset also calls EndVfx.
 */
using UnityEngine;

public class VFXTrigger : MonoBehaviour {

    /// <summary>
    /// Unity serializes enum fields by their integer value, so renumbering an entry changes what
    /// already saved components point to. Numbers are grouped in ranges per character or area, with
    /// gaps between them.
    /// </summary>
    public enum VFXTriggerEvent {
        None = 0,
        // player vfx
        ParrySuccess = 1,
        ReceiveHit = 2,
        SwordCharge = 3,
        Repel = 4,
        GunCharge = 5,
        Weak = 6,
        ParrySuccessHealed = 7,
        Regen = 8,
        PlayerSwordAttackChargeFull = 9,
        PlayerSwordAttackChargeNotFull = 10,
        ReceiveHitBullet = 11,
        ReceiveHitSlash = 12,
        DodgeCharge = 13,
        TeleportIn = 14,
        TeleportOut = 15,
        ParryMove = 16,
        ParrySuccessCounterAttack = 17,
        Death = 18,
        PerfectParry = 19,

        ReceiveHitInvincible = 20, //feedback of player being invincible and being hit because he's paddling

        // ennvironment vfx
        MC_Water_Splash = 100,

        // Nemesis - Anubis
        // - stance 1
        Nemesis_Stance1_changePhaseTo2 = 200,
        // - stance 2
        Nemesis_Stance2_scytheSwipeRtoL = 201,
        Nemesis_Stance2_scytheSwipeLtoR = 202,
        Nemesis_Stance2_scytheSlashFront60 = 204,
        Nemesis_Stance2_scytheComboBullets = 205,
        Nemesis_Stance2_scytheComboA = 206,
        Nemesis_Stance2_scytheComboB = 207,
        Nemesis_Stance2_scytheComboC = 208,
        Nemesis_Stance2_scytheComboD = 209,
        Nemesis_Stance2_Repel = 210,
        Nemesis_Stance2_scytheSlash240_Trailed = 211,
        Nemesis_Stance2_scytheSlashLeft60_Trailed = 212,
        Nemesis_Stance2_scytheSlashFrontRight330_Trailed = 213,
        Nemesis_Stance1_BurningGround = 214,
        // - stance 3
        Nemesis_Stance2_changePhaseTo3 = 230,
        Nemesis_Stance2_ParryCounterAtk = 231,

        // Scale 
        Scale_VFX_Splash_1 = 400,
        Scale_VFX_Splash_DiveFuryGapCloser = 401,
        Scale_VFX_OutOfWater = 402,
        Scale_VFX_IdleDeathFromGround = 403,
        Scale_VFX_BreakDiveStart = 404,
        Scale_VFX_HideUnderwater = 405,
        Scale_VFX_Splash_2_small = 406,
        Scale_VFX_Splash_hitKnockdown_Medium = 407,
        Scale_VFX_Splash_hitKnockdown_Big = 408,
        Scale_VFX_Splash_DirFoam_Forward = 409,
        Scale_VFX_Splash_DirFoam_Backward = 410,
        Scale_VFX_ComboSwipeA = 420,
        Scale_VFX_ComboSwipeB = 421,
        Scale_VFX_ComboA = 422,
        Scale_VFX_ComboB = 423,
        Scale_VFX_ComboC = 424,
        Scale_VFX_SwipeSlashB = 426,
        Scale_VFX_SwipeSlashD = 428,

        //The Wing
        TheWing_Stance1_Genkidama = 600,
        TheWing_Stance1_Rainfall = 601,
        TheWing_Stance3_Rainfall = 602,
        TheWing_Stance2_Rainfall = 603,
        TheWing_DiveAttack_Warning = 604,
        TheWing_SpiralAttack_Warning = 605,

        //The Law
        Law_FlyingCircle_FuryStart = 700,
        Law_FlyingCircle_FuryEnd = 701,
        Law_WideSlash_Warning = 702,
        Law_WideSwipeSlash_Warning = 703,
        Law_WideSwipeSlashBig_Warning = 704,

        Law_ChargedAttack_Charge = 705,
        Law_ChargedAttack_ChargeLoop = 706,
        Law_ChargedAttack_ChargeStop = 707,
        Law_ChargedAttack_UnleashLoop = 708,
        Law_ChargedAttack_Slash = 709,

        Law_BeginFight_Start = 710,
        Law_BeginFight_Stop = 711,

        //The Wise
        Wise_FuryStart = 800,
        Wise_FuryEnd = 801,

        //The Challenger
        Challenger_BoostState = 900,
        Challenger_BoostChargeStart = 901,
        Challenger_BoostChargeEnd = 902,
        Challenger_ChargedAttack_ChargeStart = 903,
        Challenger_ChargedAttack_Unleash = 904,
        Challenger_ChargedAttack_Slash = 905,

        Challenger_PaddleComboA = 910,
        Challenger_PaddleComboAFeint = 911,
        Challenger_PaddleComboB = 912,
        Challenger_PaddleComboBFeint = 913,
        Challenger_PaddleComboC = 914,
        Challenger_PaddleComboD = 915,
        Challenger_PaddleComboDFeint = 916,
        Challenger_PaddleAngularWaveA = 917,
        Challenger_PaddleParry4CounterAtkB = 918,
        Challenger_PaddleWave = 919,
        Challenger_PaddleWavesMultiple = 920,
        Challenger_PaddleSwipeSlashA = 921,
        Challenger_PaddleSwipeSlashB = 922,

        MCFS_ChargedSlash = 1000,

        Horn_BeginShield = 1100,
        Horn_StopShield = 1101,
        
        Maze_MaskedShockwave = 1200,
    }

    /// <summary>
    /// Compared against every incoming event type. For the parry, hit and charge values, it also
    /// selects which dedicated Pawn event is subscribed instead of the generic VFX events.
    /// </summary>
    public VFXTriggerEvent vfxTriggerEvent = VFXTriggerEvent.None;

    /// <summary>
    /// At most one of these three drivers is used. TriggerVfx, EndVfx and HardStop check them in
    /// the order controller, combiner, timeline.
    /// </summary>
    private TimelineFXController fxController;
    private TimelineFXCombiner fxCombiner;
    private VFXTimeline fxTimeline;
    [Tooltip("For special case only (ex : Environment VFX sync with pawn VFX)")]
    public bool ignorePawn = false;
    /// <summary>
    /// Only set when none of the three drivers is present. TriggerVfx then restarts it by toggling
    /// it off and on.
    /// </summary>
    private GameObject childVfx { get; set; }
    /// <summary>
    /// Origin for the positioning done in OnParrySuccess; null when ignorePawn is true.
    /// </summary>
    private GameObject owner { get; set; }
    private GameplayObjectOwner gpOwner { get; set; }

    /// <summary>
    /// Gates subscription and unsubscription. It stays false until Start runs, so the first
    /// OnEnable, which Unity calls before Start, registers nothing.
    /// </summary>
    private bool isValid = false;

    /// <summary>
    /// Its callback is set to EndVfx in Start, so any running effect is stopped on game reset.
    /// </summary>
    private GameEventDelegateSubscriber _onGameResetDS = new GameEventDelegateSubscriber();
    

    void Start() {
        fxController = GetComponent<TimelineFXController>();
        fxCombiner = GetComponent<TimelineFXCombiner>();
        fxTimeline = GetComponent<VFXTimeline>();

        // Unity objects convert to false when missing, so this is true if any of the three drivers
        // exists on this object.
        if (fxController || fxCombiner || fxTimeline) {
            isValid = true;
        } else if (transform.childCount > 0) {
            isValid = true;
            childVfx = transform.GetChild(0).gameObject;

        }

        if (!ignorePawn) {
            // The Pawn is looked up first and stored both as owner and as gpOwner. A non-Pawn
            // GameplayObjectOwner passes validation, but RegisterToEvents subscribes it to
            // nothing.
            Pawn pawnOwner = GetComponentInParent<Pawn>();
            if (pawnOwner) {
                owner = pawnOwner.gameObject;
                gpOwner = pawnOwner;
            } else {
                gpOwner = GetComponentInParent<GameplayObjectOwner>();
                if (gpOwner) {
                    owner = gpOwner.gameObject;
                } else {
                    Debug.LogWarning("VFXTriggerEvent on " + this.gameObject + " is not valid because owner is not a pawn");
                    isValid = false;
                }
            }
        }

        _onGameResetDS.Callback = EndVfx;

        // Registers here because the OnEnable call before Start saw isValid as false. Later
        // re-enables register through OnEnable.
        RegisterToEvents();
    }

    void OnEnable() {
        RegisterToEvents();
    }

    void RegisterToEvents() {

        if (isValid) {
            if (ignorePawn) {
                GameEventManager.OnVFXStart += HandleOnVFXStartIgnorePawn;
                GameEventManager.OnVFXSkipLoop += HandleOnVFXSkipLoopIgnorePawn;
                GameEventManager.OnVFXEnd += HandleOnVFXEndIgnorePawn;

                UnitySingleton<DelegateManager>.Instance.SubscribeOnGameReset(_onGameResetDS);
            }
            else if (gpOwner is Pawn) {
                Pawn ownerPawn = gpOwner as Pawn;

                gpOwner.OnGameResetDM.Subscribe(_onGameResetDS);

                // The listed values are wired to their own Pawn events. Every other value uses the
                // generic VFXStart, VFXSkipLoop and VFXEnd events, filtered by value in the
                // handlers.
                if (vfxTriggerEvent == VFXTriggerEvent.ParrySuccess) {
                    ownerPawn.ParrySucess += OnParrySuccess;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ParrySuccessHealed) {
                    ownerPawn.HealProjectilePickedup += OnGameObjectEvent;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ParrySuccessCounterAttack) {
                    ownerPawn.ParrySuccessCounter += OnParrySuccess;
                } else if (vfxTriggerEvent == VFXTriggerEvent.PerfectParry) {
                    ownerPawn.PerfectParry += OnGameObjectEvent;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ReceiveHitInvincible) {
                    ownerPawn.ParryInvincible += OnParrySuccess;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ReceiveHit) {
                    ownerPawn.ReceiveHit += OnGameObjectEvent;
                } else if (vfxTriggerEvent == VFXTriggerEvent.SwordCharge) {
                    // Charge effects are paired: the start event passes the full charge duration
                    // to OnAnyChargeStart, and the end event stops the effect.
                    ownerPawn.SwordChargeStart += OnAnyChargeStart;
                    ownerPawn.SwordChargeEnd += OnGameObjectEventEnd;
                } else if (vfxTriggerEvent == VFXTriggerEvent.GunCharge) {
                    ownerPawn.GunChargeStart += OnAnyChargeStart;
                    ownerPawn.GunChargeEnd += OnGameObjectEventEnd;
                } else if (vfxTriggerEvent == VFXTriggerEvent.DodgeCharge) {
                    ownerPawn.DodgeChargeStart += OnAnyChargeStart;
                    ownerPawn.DodgeChargeEnd += OnGameObjectEventEnd;
                }else {
                    ownerPawn.VFXStart += HandleOnVFXStart;
                    ownerPawn.VFXSkipLoop += HandleOnVFXSkipLoop;
                    ownerPawn.VFXEnd += HandleOnVFXEnd;
                }
            }
        }
    }

    /// <summary>
    /// Takes the same branches as RegisterToEvents so that exactly the handlers added there are
    /// removed. Keep both chains in step when adding an event type.
    /// </summary>
    void OnDisable() {
        if (isValid) {
            if (ignorePawn) {
                GameEventManager.OnVFXStart -= HandleOnVFXStartIgnorePawn;
                GameEventManager.OnVFXSkipLoop -= HandleOnVFXSkipLoopIgnorePawn;
                GameEventManager.OnVFXEnd -= HandleOnVFXEndIgnorePawn;

                // Skips unsubscribing when the DelegateManager singleton is not available.
                if (UnitySingleton<DelegateManager>.IsAvailable()) {
                    UnitySingleton<DelegateManager>.Instance.UnsubscribeOnGameReset(_onGameResetDS);
                }
            }
            else if (gpOwner is Pawn) {
                Pawn ownerPawn = (gpOwner as Pawn);

                gpOwner.OnGameResetDM.Unsubscribe(_onGameResetDS);

                if (vfxTriggerEvent == VFXTriggerEvent.ParrySuccess) {
                    ownerPawn.ParrySucess -= OnParrySuccess;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ParrySuccessHealed) {
                    ownerPawn.HealProjectilePickedup -= OnGameObjectEvent;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ParrySuccessCounterAttack) {
                    ownerPawn.ParrySuccessCounter -= OnParrySuccess;
                }
                else if (vfxTriggerEvent == VFXTriggerEvent.PerfectParry) {
                    ownerPawn.PerfectParry -= OnGameObjectEvent;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ReceiveHitInvincible) {
                    ownerPawn.ParryInvincible -= OnParrySuccess;
                } else if (vfxTriggerEvent == VFXTriggerEvent.ReceiveHit) {
                    ownerPawn.ReceiveHit -= OnGameObjectEvent;
                } else if (vfxTriggerEvent == VFXTriggerEvent.SwordCharge) {
                    ownerPawn.SwordChargeStart -= OnAnyChargeStart;
                    ownerPawn.SwordChargeEnd -= OnGameObjectEventEnd;
                } else if (vfxTriggerEvent == VFXTriggerEvent.GunCharge) {
                    ownerPawn.GunChargeStart -= OnAnyChargeStart;
                    ownerPawn.GunChargeEnd -= OnGameObjectEventEnd;
                } else if (vfxTriggerEvent == VFXTriggerEvent.DodgeCharge) {
                    ownerPawn.DodgeChargeStart -= OnAnyChargeStart;
                    ownerPawn.DodgeChargeEnd -= OnGameObjectEventEnd;
                }else {
                    ownerPawn.VFXStart -= HandleOnVFXStart;
                    ownerPawn.VFXSkipLoop -= HandleOnVFXSkipLoop;
                    ownerPawn.VFXEnd -= HandleOnVFXEnd;
                }
            }
        }
    }

    /// <summary>
    /// Pawns raise these events for every effect type, so each trigger acts only on its own value.
    /// </summary>
    void HandleOnVFXStart(VFXTriggerEvent te) {
        if (te == vfxTriggerEvent) {
            OnGameObjectEvent();
        }
    }

    void HandleOnVFXSkipLoop(VFXTriggerEvent te) {
        if (te == vfxTriggerEvent) {
            OnGameObjectEventSkipLoop();
        }
    }

    void HandleOnVFXEnd(VFXTriggerEvent te) {
        if (te == vfxTriggerEvent) {
            OnGameObjectEventEnd();
        }
    }

    /// <summary>
    /// The sender is ignored, so a matching event from any object fires this effect.
    /// </summary>
    void HandleOnVFXStartIgnorePawn(VFXTriggerEvent te, GameObject sender) {
        if (te == vfxTriggerEvent) {
            OnGameObjectEvent();
        }
    }

    void HandleOnVFXSkipLoopIgnorePawn(VFXTriggerEvent te, GameObject sender) {
        if (te == vfxTriggerEvent) {
            OnGameObjectEventSkipLoop();
        }
    }

    void HandleOnVFXEndIgnorePawn(VFXTriggerEvent te, GameObject sender) {
        if (te == vfxTriggerEvent) {
            OnGameObjectEventEnd();
        }
    }

    /// <summary>
    /// Moves the effect around the owner toward where the hit came from, then plays it. By default
    /// the target point is one unit in front of the owner.
    /// </summary>
    void OnParrySuccess(HitResolution hitResolution) {
        //PositionForOnGameObjectEvent
        var pos = owner.transform.position + owner.transform.forward;
        // For a bullet, the target is one unit from the owner opposite the projectile's forward,
        // which is the side the bullet came from.
        if (hitResolution.instigatorGo != null && hitResolution.hitProperties.type == HitProperties.EHitType.Bullet) {
            var projectile = hitResolution.instigatorGo.GetComponent<Projectile>();
            if (projectile != null) {
                pos = owner.transform.position - projectile.transform.forward;
            }
        }
        else if (hitResolution.instigatorGo != null && hitResolution.hitProperties.type == HitProperties.EHitType.Sword && gpOwner.isPawn && (gpOwner as Pawn).IsEnemy()) {
            pos = PawnManager.Instance.GetCurrentPlayerGameObject().transform.position;
        }

        // Flattening to the owner's height keeps the following direction horizontal.
        pos.y = owner.transform.position.y;
        
        // The effect keeps its horizontal distance from the parent origin and is rotated around
        // the owner. Example: localPosition (0, 1, 2) gives distance 2; with a target 5 units east
        // of the owner, the effect lands at owner + (2, 1, 0).
        var dir = base.transform.localPosition;
        dir.y = 0;

        var distance = dir.magnitude;
        var newPos = (pos - owner.transform.position).normalized * distance;
        newPos.y = base.transform.localPosition.y;
        transform.position = owner.transform.position + newPos;


        // Faces the effect horizontally toward the target point.
        var dirTarget = pos - owner.transform.position;
        dirTarget.y = 0;
        transform.forward = dirTarget;

        OnGameObjectEvent();
    }

    void OnGameObjectEvent() {
        TriggerVfx();
    }


    void OnGameObjectEventSkipLoop() {
        SkipVfxLoop();
    }



    void OnGameObjectEventEnd() {
        EndVfx();
    }


    /// <summary>
    /// Restarts the effect through the first driver found. Reactivating the child makes Unity run
    /// the enable logic of its components again.
    /// </summary>
    public void TriggerVfx() {
        if (fxController) {
            fxController.StartFX();
        } else if (fxCombiner) {
            fxCombiner.StartFX();
        } else if (fxTimeline) {
            fxTimeline.Play(false);
        } else {
            childVfx.SetActive(false);
            childVfx.SetActive(true);
        }
    }

    // for VFX with loop stage
    void SkipVfxLoop() {
        if (fxTimeline) {
            fxTimeline.SkipLoop();
        }
    }

    /// <summary>
    /// The child fallback has no stop call, so a child-based effect is left active.
    /// </summary>
    public void EndVfx() {
        if (fxController) {
            fxController.CancelFX();
        } else if (fxCombiner) {
            fxCombiner.StopFX();
        } else if (fxTimeline) {
            fxTimeline.Stop();
        } 
    }

    /// <summary>
    /// Same dispatch as EndVfx, except that the timeline uses HardStop instead of Stop.
    /// </summary>
    public void HardStop() {
        if (fxController) {
            fxController.CancelFX();
        } else if (fxCombiner) {
            fxCombiner.StopFX();
        } else if (fxTimeline) {
            fxTimeline.HardStop();
        }
    }

    /// <summary>
    /// Stretches the effect to the charge length before starting it. Example: a 1.5 s charge sets
    /// the controller's totalTime to 1.5, or has the timeline run SkipLoopIn with 1.5. A combiner
    /// gets no duration.
    /// </summary>
    void OnAnyChargeStart(float fullChargeDuration) {
        if (fxController) {
            fxController.totalTime = fullChargeDuration;

        } else if (fxTimeline) {
            // The coroutine is started by name on the timeline component, so it is tied to that
            // component's lifetime.
            fxTimeline.StartCoroutine("SkipLoopIn", fullChargeDuration);
        }

        OnGameObjectEvent();
    }
}
