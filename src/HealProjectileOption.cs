using UnityEngine;

/// <summary>
/// Replaces one shot out of shotsPerHealProjectile with a heal projectile.
/// </summary>
public class HealProjectileOption : ScriptableObject
{
    public GameObject healProjectilePrefab;
    public int shotsPerHealProjectile = 1;
}
