/*
 * Keeps one list of instances per prefab and one list of components per behaviour type. Init must
 * run first, as it sets the container and the holder object that new components go on, and hooks
 * the game-reset event that OnDestroy unhooks. A GameObject counts as free through its IPoolable's
 * readyToUse, or, when it has none, by being inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled instances: a prefab's copies and behaviour components are reused once they
/// report readyToUse, and new ones are made when none is free. Every instance is woken with
/// PoolableReset before it is handed out, and reset with the game.
/// </summary>
public class PoolManager : UnitySingleton<PoolManager>
{
    public Transform container { get; private set; }

    /// <summary>
    /// Keyed by the prefab asset itself, so each prefab has its own list even when two prefabs
    /// share a name.
    /// </summary>
    readonly Dictionary<GameObject, List<GameObject>> objectPools = new Dictionary<GameObject, List<GameObject>>();
    readonly Dictionary<Type, List<MonoBehaviour>> behaviourPools = new Dictionary<Type, List<MonoBehaviour>>();
    GameObject behaviourHolder;

    public override void Init()
    {
        container = transform;
        behaviourHolder = new GameObject("Behaviours");
        behaviourHolder.transform.parent = container;
        GameEventManager.OnGameReset += OnGameReset;
        base.Init();
    }

    void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    public T GetNewGameObject<T>(GameObject prefab) where T : Component
    {
        List<GameObject> pool;
        if (!objectPools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            objectPools[prefab] = pool;
        }
        GameObject instance = null;
        for (int i = 0; i < pool.Count && instance == null; i++)
        {
            // Destroyed instances compare equal to null and are dropped; i-- keeps the loop on the
            // element that moved into this index, e.g. removing index 1 of 3 next checks the old
            // index 2, now at 1.
            if (pool[i] == null)
                pool.RemoveAt(i--);
            else if (IsFree(pool[i]))
                instance = pool[i];
        }
        if (instance == null)
        {
            instance = (GameObject)Instantiate(prefab, container);
            // Instantiate names a copy with (Clone) appended; this gives it the prefab's exact
            // name instead.
            instance.name = prefab.name;
            pool.Add(instance);
        }
        IPoolable poolable = instance.GetComponent(typeof(IPoolable)) as IPoolable;
        if (poolable != null)
            poolable.PoolableReset();
        else
            instance.SetActive(true);
        // If the prefab has no component of type T, the instance is still pooled and woken but
        // null is returned.
        return instance.GetComponent<T>();
    }

    public T GetNewBehaviour<T>() where T : MonoBehaviour
    {
        return (T)GetNewBehaviour(typeof(T));
    }

    public MonoBehaviour GetNewBehaviour(Type type)
    {
        List<MonoBehaviour> pool;
        if (!behaviourPools.TryGetValue(type, out pool))
        {
            pool = new List<MonoBehaviour>();
            behaviourPools[type] = pool;
        }
        for (int i = 0; i < pool.Count; i++)
        {
            // Only components implementing IPoolable are ever reused; any other type gets a new
            // component on each call.
            IPoolable poolable = pool[i] as IPoolable;
            if (poolable != null && poolable.readyToUse)
            {
                poolable.PoolableReset();
                return pool[i];
            }
        }
        // All pooled components live on the one Behaviours object under the container.
        MonoBehaviour behaviour = (MonoBehaviour)behaviourHolder.AddComponent(type);
        pool.Add(behaviour);
        return behaviour;
    }

    static bool IsFree(GameObject instance)
    {
        IPoolable poolable = instance.GetComponent(typeof(IPoolable)) as IPoolable;
        return poolable != null ? poolable.readyToUse : !instance.activeSelf;
    }

    void OnGameReset()
    {
        foreach (List<GameObject> pool in objectPools.Values)
            foreach (GameObject instance in pool)
            {
                IPoolable poolable = instance != null ? instance.GetComponent(typeof(IPoolable)) as IPoolable : null;
                if (poolable != null)
                    poolable.OnGameReset();
            }
        foreach (List<MonoBehaviour> pool in behaviourPools.Values)
            foreach (MonoBehaviour behaviour in pool)
                if (behaviour is IPoolable)
                    ((IPoolable)behaviour).OnGameReset();
    }
}
