/*
 * Lets callers subscribe to enable, disable and destroy transitions of individual colliders
 * without adding components to them. Each watched collider maps to a ColliderEvents entry taken
 * from a pool of 1000 that Init fills. Every Update polls all entries, and each entry compares its
 * collider's enabled-and-active state with the last one and fires the matching handlers. Entries
 * leave the map only inside Update, either after their last handler is removed or once their
 * collider is destroyed, and then return to the pool with their handlers cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollidersManager : UnitySingleton<CollidersManager>
{
    private const int _maxColliders = 1000;

    private Dictionary<Collider, ColliderEvents> _colliders = new Dictionary<Collider, ColliderEvents>(_maxColliders);
    private Stack<ColliderEvents> _pools = new Stack<ColliderEvents>(_maxColliders);
    private List<Collider> _toRemoveTmp = new List<Collider>(_maxColliders);

    public override void Init()
    {
        base.Init();
        for (int i = 0; i < _maxColliders; ++i)
        {
            _pools.Push(new ColliderEvents());
        }
        hideFlags = HideFlags.HideInHierarchy;
    }

    public void AddListener(Collider collider, System.Action<Collider> disableCallback, System.Action destroyCallback = null, System.Action<Collider> enableCallback = null)
    {
        ColliderEvents item;
        if (!_colliders.TryGetValue(collider, out item))
        {
            // Pop throws InvalidOperationException when all 1000 pooled entries are in use.
            // Assigning Collider clears the enable and disable handlers left from the entry's
            // previous collider and records the new collider's state.
            item = _pools.Pop();
            item.Collider = collider;
            _colliders.Add(collider, item);
        }
        
        // Adding a null callback leaves the delegate unchanged, so omitted optional callbacks
        // register nothing.
        item.OnDisable += disableCallback;
        item.OnEnable += enableCallback;
        item.OnDestroy += destroyCallback;
    }

    public void RemoveListener(Collider collider, System.Action<Collider> disableCallback, System.Action destroyCallback = null, System.Action<Collider> enableCallback = null)
    {
        ColliderEvents item;
        if (_colliders.TryGetValue(collider, out item))
        {
            item.OnDisable -= disableCallback;
            item.OnEnable -= enableCallback;
            item.OnDestroy -= destroyCallback;
            // Once no handlers are left, the key is queued. Update removes it from the map and returns
            // the entry to the pool so the dictionary is never changed while it is enumerated.
            if (item.OnDisable == null && item.OnEnable == null && item.OnDestroy == null)
            {
                _toRemoveTmp.Add(collider);
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < _toRemoveTmp.Count; ++i)
        {
            var key = _toRemoveTmp[i];
            ColliderEvents item;
            // A queued key is dropped only if it is destroyed or still has no handlers, since
            // AddListener may have registered it again after RemoveListener queued it. Duplicate
            // queue entries fail TryGetValue after the first removal.
            if (_colliders.TryGetValue(key, out item) &&
                (key == null || (item.OnDisable == null && item.OnEnable == null && item.OnDestroy == null)))
            {
                _colliders.Remove(key);
                item.OnDisable = null;
                item.OnEnable = null;
                item.OnDestroy = null;
                _pools.Push(item);
            }
        }
        _toRemoveTmp.Clear();
        
        foreach (var kvp in _colliders)
        {
            kvp.Value.Update();
            // A destroyed collider equals null through Unity's operator. Its entry has just fired
            // OnDestroy and is removed at the start of the next Update, so OnDestroy fires once.
            if (kvp.Key == null)
            {
                _toRemoveTmp.Add(kvp.Key);
            }
        }
    }
}

/// <summary>
/// Fires handlers only on state edges: a collider that is disabled raises OnDisable once, and
/// staying disabled raises nothing more.
/// </summary>
public class ColliderEvents
{
    public System.Action<Collider> OnDisable;
    public System.Action<Collider> OnEnable;
    public System.Action OnDestroy;
    public Collider Collider
    {
        get { return _collider; }
        set
        {
            if (_collider != value)
            {
                OnDisable = null;
                OnEnable = null;
                _collider = value;
                _lastState = _collider.enabled && _collider.gameObject.activeInHierarchy;
            }
        }
    }
    private Collider _collider;
    private bool _lastState;

    public void Update()
    {
        if (_collider == null)
        {
            if (OnDestroy != null)
            {
                OnDestroy();
            }
            return;
        }
        var current = _collider.enabled && _collider.gameObject.activeInHierarchy;
        if (current != _lastState)
        {
            if (current)
            {
                if (OnEnable != null)
                {
                    OnEnable(_collider);
                }
            }
            else
            {
                if (OnDisable != null)
                {
                    OnDisable(_collider);
                }
            }
        }
        _lastState = current;
    }
}
