/*
 * A pooled trigger zone with a particle system, placed by Init, that reports colliders entering
 * and leaving to TrailManager and ignores the shooter's own object. It tracks the colliders it
 * reported in _inTriggerList, so Desactivate can report their exits. A player who enters while
 * dodging is only flagged, and Update reports the entry once the dodge ends. Subscribing in
 * PoolableReset and unsubscribing in Desactivate lets entering close-combat mode turn the zone
 * off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trailed : MonoBehaviour, IPoolable
{
    public float lifeTime;
    private Transform _owner;
    private float _timer;
    private bool _playerDodgingInTrailed;
    GameObject _otherRoot;
    List<Collider> _inTriggerList = new List<Collider>();

    public void Init(Vector3 position, Vector3 localScale, Vector3 forward, float lifeTime, int maxParticles, Transform shootableOwner)
    {
        transform.localScale = localScale;
        transform.position = position;
        transform.forward = forward;
        SetMaxParticles(maxParticles);
        this.lifeTime = lifeTime;
        _timer = 0f;
        _owner = shootableOwner;
        Helper.SetLayers(gameObject, LayerMask.NameToLayer(NORRELIAStrings.layerTrail));
        GetComponent<Collider>().isTrigger = true;
        // Drops colliders tracked during the previous use of this pooled object.
        _inTriggerList.Clear();
        StartCoroutine(WaitAndStopParticles());
    }

    public void SetMaxParticles(int maxParticles)
    {
        // A count of zero or less becomes 1.
        if(maxParticles <=0)
        {
            maxParticles = 1;
        }
        GetComponent<ParticleSystem>().maxParticles = maxParticles;
    }

    IEnumerator WaitAndStopParticles()
    {
        // Particles stop half a second before the zone expires, or at lifeTime itself when it is
        // 0.5 or less. Example: lifeTime 2 stops them at 1.5 s, and Update deactivates at 2 s.
        if (lifeTime > 0)
        {
            yield return Yielders.WaitForSeconds(lifeTime > 0.5f ? lifeTime - 0.5f : lifeTime);
            GetComponent<ParticleSystem>().Stop();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!GetComponent<Collider>().enabled || !gameObject.activeSelf)
        {
            return;
        }
        // A part of a gameplay object counts as its owner root, or as itself when it has no owner.
        _otherRoot = Helper.GetGameplayObjectOwner(other.gameObject);
        if (_otherRoot == null)
        {
            _otherRoot = other.gameObject;
        }
        if (_otherRoot == _owner.gameObject)
        {
            return;
        }
        if (_otherRoot == UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).gameObject && UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsDodging())
        {
            _playerDodgingInTrailed = true;
            return;
        }
        _inTriggerList.Add(other);
        UnitySingleton<TrailManager>.Instance.OnTrailedEnter(other);
    }

    void OnTriggerExit(Collider other)
    {
        if (!GetComponent<Collider>().enabled || !gameObject.activeSelf)
        {
            return;
        }
        _otherRoot = Helper.GetGameplayObjectOwner(other.gameObject);
        if(_otherRoot == null)
        {
            _otherRoot = other.gameObject;
        }
        if (_otherRoot == _owner.gameObject)
        {
            return;
        }
        // A flagged player was never reported on entry, so leaving only clears the flag.
        if (_otherRoot == UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).gameObject && _playerDodgingInTrailed)
        {
            _playerDodgingInTrailed = false;
            return;
        }
        _inTriggerList.Remove(other);
        UnitySingleton<TrailManager>.Instance.OnTrailedExit(other);
    }


    void Update()
    {
        _timer += Time.deltaTime;

        // A lifeTime of zero or less never expires by time.
        if (lifeTime > 0 && _timer >= lifeTime)
        {
            Desactivate();
        }
        // The dodge ended inside the zone, so the held-back entry is reported now and tracked like
        // any other.
        if(_playerDodgingInTrailed && !UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsDodging())
        {
            _inTriggerList.Add(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).GetComponent<Collider>());
            UnitySingleton<TrailManager>.Instance.OnTrailedEnter(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).GetComponent<Collider>());
            _playerDodgingInTrailed = false;
        }
    }

    void OnCloseCombatModeChange(bool boolValue)
    {
        if (boolValue)
        {
            Desactivate();
        }
    }

    #region IPoolable

    public bool readyToUse
    {
        get
        {
            // Free for reuse whenever the object is inactive.
            return !gameObject.activeSelf;
        }
    }

    public void Desactivate()
    {
        // Reports an exit for every collider still tracked before the object goes inactive.
        _inTriggerList.ForEach(UnitySingleton<TrailManager>.Instance.OnTrailedExit);
        StopAllCoroutines();
        gameObject.SetActive(false);
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
    }

    public void PoolableReset()
    {
        gameObject.SetActive(true);
        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
    }
    #endregion
    public void OnGameReset() { }
}
