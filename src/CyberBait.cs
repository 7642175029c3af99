/*
 * Turns an object into a damageable decoy that takes hits only while it is on screen and only from
 * projectiles owned by a player pawn, and that sounds a timed alarm whenever positive damage
 * lands. The whole alarm state is the single coroutine handle alarmEnumerator. StartAlarm ignores
 * calls while an alarm runs. StopAlarm is reached on timeout, at zero health, on game reset and on
 * any close-combat mode change, and it fires AlarmStopped and GameEventManager.CyberBaitStop only
 * if an alarm was actually running. The static event subscription is paired across Awake and
 * OnDestroy, and the health subscription across OnEnable and OnDisable.
 */
using System;
using System.Collections;
using UnityEngine;


public class CyberBait : DontDestroyOnKillDamageable
{
    public GameObject modele;

    public event Action AlarmStarted;
    public event Action AlarmStopped;

    public event Action Destroyed;
    public event Action Reseted;

    public float alarmDuration = 20f;

    /// <summary>
    /// Handle of the running alarm coroutine, or null when no alarm runs; it is also the guard that
    /// stops StartAlarm restarting and stops StopAlarm notifying twice.
    /// </summary>
    IEnumerator alarmEnumerator = null;

    public override void Awake()
    {
        base.Awake();

        // Subscribed to a static event, so it must be removed in OnDestroy or the manager keeps
        // calling a destroyed component.
        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
    }

    public override void OnDestroy()
    {
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;

        base.OnDestroy();
    }

    public override void OnEnable()
    {
        OnHealthChanged += OnHPChanged;

        base.OnEnable();
    }

    public override void OnDisable()
    {
        OnHealthChanged -= OnHPChanged;
        base.OnDisable();
    }

    public override EDamage ApplyDamage(ref HitResolution hitResolution)
    {
        // A hit counts only if the bait is visible and the instigator is a projectile whose owner
        // is a player pawn; any other hit returns EDamage.None and leaves health untouched.
        if (Helper.CanTransformBeSeen(transform, 0.5f))
        {
            Projectile proj = hitResolution.instigatorGo.GetComponent<Projectile>();
            if (proj != null && proj.owner.isPawn && proj.owner.pawn.IsPlayer())
            {
                return ApplyDamageDirect(hitResolution.hitProperties.hitDamage, Helper.GetFloatDamageModifier(hitResolution), hitResolution);
            }
        }
        return EDamage.None;
    }

    public override void ApplyDamageDirect(float damage, HitResolution hitResolution)
    {
        // A null hitResolution skips the visibility test, so damage applied without a hit always
        // goes through.
        if (hitResolution == null || Helper.CanTransformBeSeen(transform, 0.5f))
        {
            if (damage > 0)
            {
                // Only positive damage raises the alarm. Zero or negative amounts still reach the
                // base class, and hits during a running alarm do not extend it.
                StartAlarm();
            }

            base.ApplyDamageDirect(damage, hitResolution);
        }
    }

    protected override void OnGameReset()
    {
        base.OnGameReset();

        StopAlarm();

        // Shows the model again for the new round.
        modele.SetActive(true);

        if (Reseted != null)
        {
            Reseted();
        }
    }

    void OnHPChanged(float hp)
    {
        // Exact zero comparison, so it relies on health landing on 0 when the bait is destroyed.
        if (hp == 0)
        {
            StopAlarm();

            if (Destroyed != null)
            {
                Destroyed();
            }
        }
    }

    void OnCloseCombatModeChange(bool boolValue)
    {
        StopAlarm();
    }

    void StartAlarm()
    {
        if (alarmEnumerator == null)
        {
            // Keeps the enumerator itself so StopCoroutine can end this exact instance.
            alarmEnumerator = AlarmCoroutine();
            StartCoroutine(alarmEnumerator);
        }
    }

    void StopAlarm()
    {
        if (alarmEnumerator != null)
        {
            StopCoroutine(alarmEnumerator);
            // Cleared before the notifications, so an AlarmStopped handler that calls StartAlarm
            // gets a fresh alarm.
            alarmEnumerator = null;

            if (AlarmStopped != null)
            {
                AlarmStopped();
            }

            GameEventManager.CyberBaitStop(gameObject);
        }
    }

    IEnumerator AlarmCoroutine()
    {
        if (AlarmStarted != null)
        {
            AlarmStarted();
        }

        GameEventManager.CyberBaitStart(gameObject);
        yield return Yielders.WaitForSeconds(alarmDuration);
        // The timeout ends through StopAlarm, so listeners see the same stop events as for any
        // other stop.
        StopAlarm();
    }
}
