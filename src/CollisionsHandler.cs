/*
 * Tracks the colliders touching this object and hands them to the required HitResolver. Contacts
 * from collision and trigger enter are filtered by ShouldAddCollider and stored, and they are
 * resolved at once only while isActive; exit messages remove them. Setting isActive to true flags
 * the stored list, so the next CHLateUpdate resolves every collider still touching. While enabled,
 * the component registers with CollisionsHandlerManager and subscribes Reset, which empties the
 * list, to the game-reset event.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[RequireComponent(typeof(HitResolver))]
public class CollisionsHandler : MonoBehaviour {
    /// <summary>
    /// Layer indices are cached once for all instances; -1 marks them as not yet looked up.
    /// </summary>
    protected static int _layerProjectile = -1;
    protected static int _layerProjectileMC = -1;

    protected HitResolver _resolver;
    protected GameObject _owner;
    protected bool processTouchingColliders;
    protected ICollisionable _collisionable;

    private GameEventDelegateSubscriber _onGameResetDS = new GameEventDelegateSubscriber();

    private bool isActive_;
    public bool isActive
    {
        get { return isActive_; }
        set
        {
            isActive_ = value;
            if (isActive_)
            {
                processTouchingColliders = true;
            }
        }
    }

    protected List<Collider> _collidingList;
    
    protected virtual void Awake()
    {
        _resolver = GetComponent<HitResolver>();

        _collidingList = new List<Collider>();
        _owner = Helper.GetGameplayObjectOwner(gameObject);
        _collisionable = GetComponent(typeof(ICollisionable)) as ICollisionable;
        // Goes through the isActive setter, so the first CHLateUpdate also processes the list.
        isActive = true;

        _onGameResetDS.Callback = Reset;
        if (_layerProjectile == -1)
        {
            _layerProjectile = LayerMask.NameToLayer(NORRELIAStrings.layerProjectile);
            _layerProjectileMC = LayerMask.NameToLayer(NORRELIAStrings.layerProjectileMC);
        }
    }

    protected virtual void OnEnable()
    {
        UnitySingleton<CollisionsHandlerManager>.Instance.AddElement(this);
        UnitySingleton<DelegateManager>.Instance.SubscribeOnGameReset(_onGameResetDS);
    }

    protected virtual void OnDisable()
    {
        if (UnitySingleton<CollisionsHandlerManager>.IsAvailable())
        {
            UnitySingleton<CollisionsHandlerManager>.Instance.RemoveElement(this);
        }
        if (UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnGameReset(_onGameResetDS);
        }
        Reset();
    }

    public void Reset()
    {
        _collidingList.Clear();
    }

    void OnCollisionEnter(Collision collision)
    {
        ProcessNewCollider(collision.collider);
    }

    void OnCollisionExit(Collision collision)
    {
        _collidingList.Remove(collision.collider);
    }

    void OnTriggerEnter(Collider other)
    {
        ProcessNewCollider(other);
    }

    void OnTriggerExit(Collider other)
    {
        _collidingList.Remove(other);
    }

    /// <summary>
    /// CHUpdate and CHLateUpdate are not Unity messages and run only when called from outside. This
    /// one prunes destroyed, disabled or inactive colliders.
    /// </summary>
    public virtual void CHUpdate()
    {
        _collidingList.RemoveAll(item => item == null || !item.enabled || !item.gameObject.activeInHierarchy);
    }

    public virtual void CHLateUpdate()
    {
        // The flag is set only when isActive becomes true, so each activation resolves the
        // touching colliders again exactly once.
        if (processTouchingColliders)
        {
            ProcessTouchingColliders();
            processTouchingColliders = false;
        }
    }

    private void ProcessTouchingColliders()
    {
        for (int i = 0; i < _collidingList.Count; ++i)
        {
            var other = _collidingList[i];

            _resolver.Process(other);
        }
    }

    public virtual bool ShouldAddCollider(Collider other)
    {
        var otherGo = other.gameObject;
        if (HasSameOwner(otherGo))
        {
            return false;
        }

        if (_collisionable != null)
        {
            var ignoreLayers = _collisionable.GetIgnoreLayerMask();
            // Tests the bit for the other object's layer; for layer 8 the mask is checked against
            // 1 << 8 = 256.
            if ((ignoreLayers.value & (1 << otherGo.layer)) != 0)
            {
                return false;
            }
        }

        // On the two projectile layers, only a collider named projectileHitCollider is rejected,
        // and other projectile colliders pass.
        if (otherGo.layer == _layerProjectile || (otherGo.layer == _layerProjectileMC))
        {
            if (other.name.Equals(NORRELIAStrings.projectileHitCollider))
            {
                return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// Returns true when both sides resolve to the same owner. Each side uses its gameplay owner if
    /// it has one and otherwise its own object, and the four cases compare those.
    /// </summary>
    protected bool HasSameOwner(GameObject other)
    {
        GameObject targetGOO = Helper.GetGameplayObjectOwner(other);
        bool noSameOwner = (_owner != null && targetGOO != null && _owner == targetGOO)
                           || (_owner != null && targetGOO == null && _owner == other)
                           || (_owner == null && targetGOO != null && gameObject == targetGOO)
                           || (_owner == null && targetGOO == null && gameObject == other);

        return noSameOwner;
    }

    void ProcessNewCollider(Collider other)
    {
        if (ShouldAddCollider(other))
        {
            // Stored even while inactive, so a later activation can still resolve it.
            _collidingList.Add(other);

            if (isActive)
            {
                _resolver.Process(other);
            }
        }
    }
}
