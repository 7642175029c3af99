using System;

// Data structure used to profile poolables
// We need this outside the PoolablePreloader to be able to serialize it (no static variables allowed in a serializable object)
[Serializable]
public struct PoolSceneProfileData
{
    public int maxProjectileCount;
    public PoolablePrefabInfo[] poolables;
    public BehaviourPoolableInfo[] behaviourPoolables;
}
