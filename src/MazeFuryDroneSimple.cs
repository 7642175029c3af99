/*
 * Drives boss drones through a static broadcast. MazeFuryDroneOrder calls every subscribed drone.
 * Each drone keeps the order only if the part matches and the id matches or is negative, and then
 * maps it to Spawn, PlayChargeVFX, Shoot or Die. Drones subscribe in Start and then deactivate
 * themselves; because the subscription is not tied to OnEnable, inactive drones still hear orders,
 * and Spawn reactivates them. The charge VFX is a countdown in chargeVFXTimer that shrinks from 1
 * to 0 over chargeDuration, with -1 meaning idle. isLive lets the death effects play once. The
 * object hides at the end of the death animation through OnDeathAnimEnd, or at once on game reset.
 */
using System;
using UnityEngine;


public class MazeFuryDroneSimple : MonoBehaviour
{
    public enum EMazeFuryDronePart
    {
        /// <summary>
        /// Part3 follows as 3.
        /// </summary>
        Part2 = 2,
        Part3,
    }

    public enum EMazeFuryDroneOrder
    {
        /// <summary>
        /// The following orders take 2, 3 and 4.
        /// </summary>
        Spawn = 1,
        Charge,
        ShootAnim,
        Die,

    }
    public EMazeFuryDronePart part;
    public int droneId;

    public Animator animator;

    public VFXWeaponCharge attackChargeVFX;
    public float chargeDuration = 1f;
    float chargeVFXTimer;

    bool isLive;

    #region static fonctions
    /// <summary>
    /// Static delegate shared by every drone instance.
    /// </summary>
    static Action<EMazeFuryDroneOrder, EMazeFuryDronePart, int> OnMazeFuryDroneOrder;
    public static void MazeFuryDroneOrder(EMazeFuryDroneOrder _order, EMazeFuryDronePart _part, int _droneId)
    {
        if (OnMazeFuryDroneOrder != null)
        {
            OnMazeFuryDroneOrder(_order, _part, _droneId);
        }
    }
    #endregion

    #region MonoBehaviour fonctions

    protected virtual void Start()
    {
        GameEventManager.OnGameReset += OnGameReset;
        OnMazeFuryDroneOrder += OnOrderReceive;
        GameEventManager.OnRegenFullHP += OnRegenFullHP;

        // Deactivation does not undo the subscriptions made just above.
        gameObject.SetActive(false);
    }


    protected virtual void OnDestroy()
    {
        OnMazeFuryDroneOrder -= OnOrderReceive;
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnRegenFullHP -= OnRegenFullHP;
    }

    #endregion

    #region class fonctions

    protected virtual void OnOrderReceive(EMazeFuryDroneOrder _order, EMazeFuryDronePart _part, int _droneId)
    {
        if (_part == part)
        {
            // For example, droneId -1 with Part2 reaches every Part2 drone, while droneId 4
            // reaches only drone 4 of that part.
            if (_droneId < 0 || _droneId == droneId)
            {
                switch (_order)
                {
                    case EMazeFuryDroneOrder.Spawn: Spawn(); break;
                    case EMazeFuryDroneOrder.Charge:
                        PlayChargeVFX();
                        break;
                    case EMazeFuryDroneOrder.ShootAnim:
                        Shoot();
                        break;
                    case EMazeFuryDroneOrder.Die:
                        Die();
                        break;

                }
            }
        }
    }

    protected virtual void Update()
    {
        if (chargeVFXTimer > 0)
        {
            chargeVFXTimer -= Time.deltaTime;

            if (chargeVFXTimer <= 0)
            {
                // -1 marks the charge VFX as idle so this block stops running.
                chargeVFXTimer = -1;
                attackChargeVFX.SetWidth(0);
                attackChargeVFX.SetChargePhase(0);
            }
            else
            {
                // Remaining fraction of the charge: with chargeDuration 1 and 0.25 s left, width
                // and phase are both 0.25.
                attackChargeVFX.SetWidth(chargeVFXTimer / chargeDuration);
                attackChargeVFX.SetChargePhase(chargeVFXTimer / chargeDuration);
            }
        }
    }

    protected virtual void OnGameReset()
    {
        // Clears the VFX only if a charge was in progress.
        if (chargeVFXTimer > 0)
        {
            attackChargeVFX.SetWidth(0);
            attackChargeVFX.SetChargePhase(0);
            chargeVFXTimer = -1;
        }

        isLive = false;

        gameObject.SetActive(false);
    }

    private void OnRegenFullHP(float floatValue)
    {
        // A full HP regen kills every drone; Die ignores drones that are already dead.
        Die();
    }

    #endregion

    #region public functions

    public virtual void Spawn()
    {
        // Activated before the trigger is set, since an inactive object's Animator does not run.
        gameObject.SetActive(true);
        animator.SetTrigger(UnitySingleton<HashManager>.Instance.TMinionSpawn);
        isLive = true;
    }

    public virtual void Die()
    {
        // Guards against repeated orders, so the death trigger and death VFX fire once for each
        // spawn.
        if (isLive)
        {
            isLive = false;
            if (chargeVFXTimer > 0)
            {
                attackChargeVFX.SetWidth(0);
                attackChargeVFX.SetChargePhase(0);
                chargeVFXTimer = -1;
            }

            animator.SetTrigger(UnitySingleton<HashManager>.Instance.TMinionDie);
            GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Death, gameObject);
        }
    }

    public virtual void PlayChargeVFX()
    {
        attackChargeVFX.SetWidth(1);
        attackChargeVFX.SetChargePhase(1);
        chargeVFXTimer = chargeDuration;
    }

    public virtual void Shoot()
    {
        animator.SetTrigger(UnitySingleton<HashManager>.Instance.TMinionAttack);
    }
    public virtual void OnDeathAnimEnd()
    {
        // Die leaves the object active; it is hidden here once the death animation has ended.
        gameObject.SetActive(false);
    }
    #endregion
}
