/*
 * Turns player character events and game events into controller vibration through
 * VibrationManager. OnEnable subscribes to the player pawn's hit, parry and charge events and to
 * GameEventManager; OnDisable unsubscribes the same set. Each charge kind keeps a ratio: -1 means
 * not charging, a charge start sets it to 0, and Update then follows the controller's charge ratio
 * every frame. Sequences and tension mode add a lasting vibration at start and remove it at end;
 * the other events play a single vibration.
 */
using UnityEngine;

public class VibrationsHandler : MonoBehaviour
{
    Pawn _mcPawn;
    GeneralVibrationSettings _vibrationSettings;
    /// <summary>
    /// Also set to -1 by every game state change, which stops all three charge loops.
    /// </summary>
    float dodgeChargeRatio = -1f;
    float swordChargeRatio = -1f;
    float gunChargeRatio = -1f;

    void OnEnable()
    {
        _vibrationSettings = Tweakables.instance.vibrationSettings;
        _mcPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);

        // The pawn is looked up once per enable; with none, only the GameEventManager events are
        // subscribed.
        if ((bool)_mcPawn)
        {
            _mcPawn.ReceiveHit += OnMCReceiveHit;
            _mcPawn.ParrySucess += OnMCParrySuccess;
            _mcPawn.DodgeChargeStart += OnMCDodgeChargeStart;
            _mcPawn.SwordChargeStart += OnMCSlashChargeStart;
            _mcPawn.GunChargeStart += OnMCShootChargeStart;
            _mcPawn.DodgeChargeEnd += OnMCDodgeChargeEnd;
            _mcPawn.SwordChargeEnd += OnMCSlashChargeEnd;
            _mcPawn.GunChargeEnd += OnMCShootChargeEnd;
        }
        GameEventManager.OnHealProjectilePickedup += OnHealProjectilePickedup;
        GameEventManager.OnPerfectParry += OnPerfectParry;
        GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
        GameEventManager.OnInGameSequenceEnd += OnInGameSequenceEnd;
        GameEventManager.OnTensionModeChange += OnTensionModeChanged;
        GameEventManager.OnHit += OnHit;
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnChangeGameState += OnChangeGameState;
    }

    void OnDisable()
    {
        if ((bool)_mcPawn)
        {
            _mcPawn.ReceiveHit -= OnMCReceiveHit;
            _mcPawn.ParrySucess -= OnMCParrySuccess;
            _mcPawn.DodgeChargeStart -= OnMCDodgeChargeStart;
            _mcPawn.SwordChargeStart -= OnMCSlashChargeStart;
            _mcPawn.GunChargeStart -= OnMCShootChargeStart;
            _mcPawn.DodgeChargeEnd -= OnMCDodgeChargeEnd;
            _mcPawn.SwordChargeEnd -= OnMCSlashChargeEnd;
            _mcPawn.GunChargeEnd -= OnMCShootChargeEnd;
        }
        GameEventManager.OnHealProjectilePickedup -= OnHealProjectilePickedup;
        GameEventManager.OnPerfectParry -= OnPerfectParry;
        GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
        GameEventManager.OnInGameSequenceEnd -= OnInGameSequenceEnd;
        GameEventManager.OnTensionModeChange -= OnTensionModeChanged;
        GameEventManager.OnHit -= OnHit;
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    void Update()
    {
        if (dodgeChargeRatio >= 0f)
        {
            // Once a charge has reached 1, the ratio is no longer polled and the fully charged
            // vibration is added on every frame until the charge ends.
            if (dodgeChargeRatio >= 1f)
            {
                UnitySingleton<VibrationManager>.Instance.AddFrameVibration(_vibrationSettings._fullyChargedDodgeVibration);
            }
            else
            {
                float current = _mcPawn.playerPawn.playerPawnController.GetCurrentDodgeRatio();
                // The charged event plays on the frame the ratio first reaches 1; storing that
                // ratio keeps later frames in the branch above, so the event does not repeat.
                if (current >= 1)
                    UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._chargedDodgeEvent);
                else
                    UnitySingleton<VibrationManager>.Instance.AddFrameVibration(_vibrationSettings._chargingDodgeMaxVibration * current);
                dodgeChargeRatio = current;
            }
        }

        // Same three steps as the dodge charge, using the sword charge ratio and slash settings.
        if (swordChargeRatio >= 0f)
        {
            if (swordChargeRatio >= 1f)
            {
                UnitySingleton<VibrationManager>.Instance.AddFrameVibration(_vibrationSettings._fullyChargedSlashVibration);
            }
            else
            {
                float current = _mcPawn.playerPawn.playerPawnController.GetSwordChargeRatio();
                if (current >= 1)
                    UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._chargedSlashEvent);
                else
                    UnitySingleton<VibrationManager>.Instance.AddFrameVibration(_vibrationSettings._chargingSlashMaxVibration * current);
                swordChargeRatio = current;
            }
        }

        // Same three steps again, using the gun charge ratio and gun settings.
        if (gunChargeRatio >= 0f)
        {
            if (gunChargeRatio >= 1f)
            {
                UnitySingleton<VibrationManager>.Instance.AddFrameVibration(_vibrationSettings._fullyChargedGunVibration);
            }
            else
            {
                float current = _mcPawn.playerPawn.playerPawnController.GetGunChargeRatio();
                if (current >= 1)
                    UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._chargedGunEvent);
                else
                    UnitySingleton<VibrationManager>.Instance.AddFrameVibration(_vibrationSettings._chargingGunMaxVibration * current);
                gunChargeRatio = current;
            }

        }
    }

    void OnGameReset()
    {
        UnitySingleton<VibrationManager>.Instance.StopAllVibration();
    }

    void OnMCReceiveHit()
    {
        if (!UnitySingleton<FXManager>.Instance.tensionMode)
        {
            UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._hitsReceived);
        }
        else
        {
            UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._tensionModeHitsReceived);
        }
    }

    void OnMCParrySuccess(HitResolution hitResolution)
    {
        UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._parry);
    }

    void OnHealProjectilePickedup(GameObject go, HitProperties properties)
    {
        // Only pickups by the player pawn's own object count.
        if (_mcPawn != null && _mcPawn.gameObject == go)
        {
            // A pickup with no hit properties gives the heal vibration; one with properties gives
            // the parry vibration.
            if (properties == null)
                UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._healPickedup);
            else
                UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._parry);
        }
    }

    void OnPerfectParry()
    {
        UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._justInTimeParry);
    }

    void OnMCDodgeChargeStart(float value)
    {
        // Zero starts the polling in Update; the value passed in is ignored.
        dodgeChargeRatio = 0f;
    }

    void OnMCDodgeChargeEnd()
    {
        // Setting -1 stops the polling before the release vibration plays.
        dodgeChargeRatio = -1f;
        UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._dodgeEvent);
    }

    void OnMCSlashChargeStart(float value)
    {
        swordChargeRatio = 0f;
    }

    void OnMCSlashChargeEnd()
    {
        swordChargeRatio = -1f;
        UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._slashEvent);
    }

    void OnMCShootChargeStart(float value)
    {
        gunChargeRatio = 0f;
    }

    void OnMCShootChargeEnd()
    {
        gunChargeRatio = -1f;
        UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._shootEvent);
    }

    void OnChangeGameState(GameState arg1, GameState arg2)
    {
        dodgeChargeRatio = -1f;
        swordChargeRatio = -1f;
        gunChargeRatio = -1f;
    }

    void OnInGameSequenceStart(GameSequenceType sequenceType)
    {
        // Only Grab and MeleeAttack have a vibration; the end handler removes the same setting it
        // added here.
        switch (sequenceType)
        {
            case GameSequenceType.Grab:
                UnitySingleton<VibrationManager>.Instance.AddVibration(_vibrationSettings._grab);
                break;
            case GameSequenceType.MeleeAttack:
                UnitySingleton<VibrationManager>.Instance.AddVibration(_vibrationSettings._meleeAttack);
                break;
        }
    }

    void OnInGameSequenceEnd(GameSequenceType sequenceType)
    {
        switch (sequenceType)
        {
            case GameSequenceType.Grab:
                UnitySingleton<VibrationManager>.Instance.RemoveVibration(_vibrationSettings._grab);
                break;
            case GameSequenceType.MeleeAttack:
                UnitySingleton<VibrationManager>.Instance.RemoveVibration(_vibrationSettings._meleeAttack);
                break;
        }
    }

    void OnTensionModeChanged(bool on)
    {
        if (on)
        {
            UnitySingleton<VibrationManager>.Instance.AddVibration(_vibrationSettings._tensionMode);
        }
        else
        {
            UnitySingleton<VibrationManager>.Instance.RemoveVibration(_vibrationSettings._tensionMode);
        }
    }

    void OnHit(HitResolution hit)
    {
        // Damage is cast to int first, so 0.7 becomes 0 and plays nothing; the hit must also land
        // on the player pawn and be a knockdown.
        if ((int)hit.effectiveDamage != 0 && hit.targetPawnOwner == _mcPawn && hit.hitProperties.isKnockdown)
            UnitySingleton<VibrationManager>.Instance.PlayVibration(_vibrationSettings._knockdownMC);
    }
}
