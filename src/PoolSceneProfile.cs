/*
 * Scene singleton answering pool sizing queries by character index from its data array. Each
 * getter reads the entry at the given index and, when that entry is empty, falls back to the None
 * entry; for the prefab and behaviour lists it then falls back further to the profile-wide arrays,
 * while projectile counts have no profile-wide fallback.
 */
using UnityEngine;
using System;

/// <summary>
/// Per-scene pool configuration. Indexes match CharacterName values, and the None entry is the
/// shared fallback for variants left empty.
/// </summary>
public class PoolSceneProfile : UnitySingleton<PoolSceneProfile>
{
    public PoolablePrefabInfo[] poolables;

    public BehaviourPoolableInfo[] behaviourPoolables;

    public PoolSceneProfileData[] data;

    /// <summary>
    /// Worked case: if data[index] has 0 and the None entry has 20, returns 20; if None also has 0,
    /// or index is None itself, returns 0. A null data array yields 0, and an index outside data
    /// throws.
    /// </summary>
    public int GetMaxProjectileCount(int index)
    {
        if (data == null)
        {
            return 0;
        }

        int maxProjectileCount = data[index].maxProjectileCount;
        if(maxProjectileCount == 0)
        {
            int emptyCharacterIndex = (int)CharacterName.None;
            int emptyChacterMaxProjectileCount = data[emptyCharacterIndex].maxProjectileCount;
            if (emptyCharacterIndex != index && emptyChacterMaxProjectileCount > 0)
            {
                maxProjectileCount = emptyChacterMaxProjectileCount;
            }
        }

        return maxProjectileCount;
    }

    public PoolablePrefabInfo[] GetPoolables(int index)
    {
        if (data == null)
        {
            return null;
        }

        PoolablePrefabInfo[] myPoolables = data[index].poolables;
        // An empty array counts as unset, just like null.
        if (myPoolables == null || myPoolables.Length == 0)
        {
            int emptyCharacterIndex = (int)CharacterName.None;
            PoolablePrefabInfo[] emptyCharacterPoolables = data[emptyCharacterIndex].poolables;
            // The index check stops the None entry from falling back onto itself, so None goes
            // straight to the profile-wide poolables.
            if(emptyCharacterIndex != index  && emptyCharacterPoolables != null && emptyCharacterPoolables.Length > 0)
            {
                myPoolables = emptyCharacterPoolables;
            }
            else if(poolables != null && poolables.Length > 0)
            {
                myPoolables = poolables;
            }
        }

        // If every source is empty, the entry's own null or empty array is returned as is.
        return myPoolables;
    }

    public BehaviourPoolableInfo[] GetBehaviourPoolables(int index)
    {
        if (data == null)
        {
            return null;
        }

        BehaviourPoolableInfo[] myBehaviourPoolables = data[index].behaviourPoolables;
        // Same fallback order as GetPoolables, applied to behaviour poolables.
        if (myBehaviourPoolables == null || myBehaviourPoolables.Length == 0)
        {
            int emptyCharacterIndex = (int)CharacterName.None;
            BehaviourPoolableInfo[] emptyCharacterBehaviourPoolables = data[emptyCharacterIndex].behaviourPoolables;
            if (emptyCharacterIndex != index && emptyCharacterBehaviourPoolables != null && emptyCharacterBehaviourPoolables.Length > 0)
            {
                myBehaviourPoolables = emptyCharacterBehaviourPoolables;
            }
            else if (behaviourPoolables != null && behaviourPoolables.Length > 0)
            {
                myBehaviourPoolables = behaviourPoolables;
            }
        }

        return myBehaviourPoolables;
    }
    
}

[System.Serializable]
public class PoolablePrefabInfo
{
    public GameObject prefab;
    public int count;

    public PoolablePrefabInfo(GameObject prefab, int count)
    {
        this.prefab = prefab;
        this.count = count;
    }
}

[System.Serializable]
public class BehaviourPoolableInfo
{
    /// <summary>
    /// Stored as the text from Type.ToString, the full type name, because Unity cannot serialize a
    /// System.Type field.
    /// </summary>
    public string type;
    public int count;

    public BehaviourPoolableInfo(Type type, int count)
    {
        this.type = type.ToString();
        this.count = count;
    }
}
