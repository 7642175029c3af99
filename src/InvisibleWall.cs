/*
 * Wall whose active state is switched by the ArenaBoundariesManager; it ends any Projectile that
 * enters its trigger.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class InvisibleWall : MonoBehaviour
{
    void Start()
    {
        // The manager may be absent, so both registration and removal check IsAvailable first.
        if (UnitySingleton<ArenaBoundariesManager>.IsAvailable())
        {
            UnitySingleton<ArenaBoundariesManager>.Instance.Register(this);
        }
    }

    void OnDestroy()
    {
        if (UnitySingleton<ArenaBoundariesManager>.IsAvailable())
        {
            UnitySingleton<ArenaBoundariesManager>.Instance.Unregister(this);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Projectile projectile = other.GetComponent<Projectile>();
        if (projectile != null)
        {
            projectile.OnProjectecileNoLongerValid();
        }
    }
}
