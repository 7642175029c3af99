using System.Collections.Generic;

/// <summary>
/// Counts the shots of each heal option over the level.
/// </summary>
public class HealProjectileOptionsManager : UnitySingleton<HealProjectileOptionsManager>
{
    readonly Dictionary<HealProjectileOption, int> shotCounts = new Dictionary<HealProjectileOption, int>();

    /// <summary>
    /// Counts a shot for the option; true when this shot is the one to become a heal projectile.
    /// </summary>
    public bool NewShot(HealProjectileOption option)
    {
        if (option == null || option.healProjectilePrefab == null)
            return false;
        int count;
        shotCounts.TryGetValue(option, out count);
        count++;
        bool heal = count >= option.shotsPerHealProjectile;
        shotCounts[option] = heal ? 0 : count;
        return heal;
    }
}
