/*
 * Spawns the contents of a ShootPatternInfo from a fire position and direction.
 * PlayShootPatternAsSimpleProjectileWave chooses which arrays to use from the current difficulty.
 * It and PlayShootPatternTimeGroups dispatch each shootable by runtime type to FireProjectile or
 * FireLaser, and specials go to FireSpecial. Projectiles and specials come from PoolManager and
 * lasers are instantiated; each gets fresh property behaviours from the pool for each entry's
 * SPEType before Trigger starts it. SetShootPatternProjectilesProperties writes speed and lifetime
 * into the pattern's projectile entries in place, so later fires of that data use the new values.
 */
using UnityEngine;

public static class ShootPatternHelper
{
    public static void SetShootPatternProjectilesProperties(ShootPatternInfo info, float speed, float lifeTime)
    {
        // Only shootables and shootablesGroup are updated; walkShootablesGroup and
        // furierShootablesGroup keep their values. Entries that are not ProjectileInfo are
        // skipped.
        if (info.shootables != null)
        {
            for (int i = 0; i < info.shootables.Length; i++)
            {
                ProjectileInfo pData = info.shootables[i] as ProjectileInfo;
                if (pData != null)
                {
                    pData.speed = speed;
                    pData.lifeTime = lifeTime;
                }
            }
        }

        if (info.shootablesGroup != null)
        {
            foreach (ShootPatternTimeGroup group in info.shootablesGroup)
            {
                if (group.shootables != null)
                {
                    foreach (ShootableInfo shootable in group.shootables)
                    {
                        ProjectileInfo pData = shootable as ProjectileInfo;
                        if (pData != null)
                        {
                            pData.speed = speed;
                            pData.lifeTime = lifeTime;
                        }
                    }
                }
            }
        }
    }

    public static void PlayShootPatternAsSimpleProjectileWave(ShootPatternInfo info, Vector3 firePosition, Vector3 fireForward, GameplayObjectOwner owner, float invincibilityTime = 0)
    {
        if (info == null)
        {
            Debug.LogWarning("[PlayShootPatternAsSimpleProjectileWave] shoot pattern data is null. End of function.");
            return;
        }

        // Medium always fires the main set: shootables, specials and shootablesGroup. Easy and
        // Hard fire the main set only when their own group array is null or empty; otherwise they
        // fire only walkShootablesGroup or furierShootablesGroup. Example: Hard with two furier
        // groups fires just those two groups. Any other difficulty value fires nothing.
        if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Medium ||
            (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy && (info.walkShootablesGroup == null || info.walkShootablesGroup.Length <= 0)) ||
            (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard && (info.furierShootablesGroup == null || info.furierShootablesGroup.Length <= 0)))
        {
            // This path expects shootables and specials to be non-null arrays; only the time-group
            // path checks for null.
            for (int i = 0; i < info.shootables.Length; i++)
            {
                if (info.shootables[i] is ProjectileInfo)
                {
                    FireProjectile(info.shootables[i] as ProjectileInfo, firePosition, fireForward, owner, invincibilityTime);
                }
                else if (info.shootables[i] is LaserInfo)
                {
                    FireLaser(info.shootables[i] as LaserInfo, firePosition, fireForward, owner);
                }
                else
                {
                    // Shootables of unsupported types are only logged and skipped.
                    Debug.LogWarning("Shootables of type " + info.shootables[i].GetType() + " are not supported yet.");
                }
            }

            for (int i = 0; i < info.specials.Length; i++)
            {
                FireSpecial(info.specials[i], firePosition, fireForward, owner);
            }

            // All groups are fired within this same call, with no per-group timing applied here.
            PlayShootPatternTimeGroups(info.shootablesGroup, firePosition, fireForward, owner, invincibilityTime);
        }
        else if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard)
        {
            PlayShootPatternTimeGroups(info.furierShootablesGroup, firePosition, fireForward, owner, invincibilityTime);
        }
        else if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy)
        {
             PlayShootPatternTimeGroups(info.walkShootablesGroup, firePosition, fireForward, owner, invincibilityTime);
        }
    }

    public static void PlayShootPatternTimeGroups(ShootPatternTimeGroup[] groups, Vector3 firePosition, Vector3 fireForward, GameplayObjectOwner owner, float invincibilityTime)
    {
        // A null groups array does nothing, and a null shootables or specials array inside a group
        // is skipped.
        if (groups != null)
        {
            for (int i = 0; i < groups.Length; i++)
            {
                if (groups[i].shootables != null)
                {
                    for (int j = 0; j < groups[i].shootables.Length; j++)
                    {
                        if (groups[i].shootables[j] is ProjectileInfo)
                        {
                            FireProjectile(groups[i].shootables[j] as ProjectileInfo, firePosition, fireForward, owner, invincibilityTime);
                        }
                        else if (groups[i].shootables[j] is LaserInfo)
                        {
                            FireLaser(groups[i].shootables[j] as LaserInfo, firePosition, fireForward, owner);
                        }
                        else
                        {
                            Debug.LogWarning("Shootables of type " + groups[i].shootables[j].GetType() + " are not supported yet.");
                        }
                    }
                }

                if (groups[i].specials != null)
                {
                    for (int s = 0; s < groups[i].specials.Length; s++)
                    {
                        FireSpecial(groups[i].specials[s], firePosition, fireForward, owner);
                    }
                }
            }
        }
    }

    public static void FireProjectile(ProjectileInfo data, Vector3 firePosition, Vector3 fireForward, GameplayObjectOwner owner, float invincibilityTime)
    {
        Projectile newProjectile = null;

        // NewShot is called for every heal option, even after one has returned true. Only the
        // first option returning true supplies the prefab and marks the projectile
        // replacedByHealOption.
        if (data.healProjectileOptions != null)
        {
            for (int i = 0; i < data.healProjectileOptions.Length; i++)
            {
                if (UnitySingleton<HealProjectileOptionsManager>.Instance.NewShot(data.healProjectileOptions[i]))
                {
                    if (newProjectile == null)
                    {
                        newProjectile = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(data.healProjectileOptions[i].healProjectilePrefab);
                        newProjectile.replacedByHealOption = true;
                    }
                }
            }
        }

        // When no heal option succeeded, the regular prefab is used.
        if (newProjectile == null)
        {
            newProjectile = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(data.prefab);
        }
        
        // Rotation is the entry's euler offset plus either the facing of fireForward or the
        // direction to the player; flattened keeps only yaw. Example: an offset of (0, 15, 0) with
        // fireForward along world +X gives a yaw of 90 + 15 = 105.
        Vector3 eulerRotation = data.eulerRotation;
        if (!data.faceMCAtStart) { eulerRotation += Quaternion.LookRotation(fireForward).eulerAngles; }
        else { eulerRotation += ToPlayerEulerRotation(firePosition); }
        if (data.flattened) { eulerRotation.x = eulerRotation.z = 0f; }

        // Overlap settings are copied before Init.
        newProjectile.useOverlapTimeMethod = data.useOverlapTimeMethod;
        newProjectile.overlapTimeFirstBatch = data.overlapTimeFirstBatch;
        newProjectile.overlapTimeAngle = data.overlapTimeAngle;

        newProjectile.Init(owner, firePosition, eulerRotation, data.speed, data.lifeTime, true);

        // Regular projectiles get one new pooled behaviour per entry after the list is cleared.
        // When data.properties is null, the list is left as the projectile from PoolManager had
        // it.
        if (!newProjectile.replacedByHealOption)
        {
            if (data.properties != null)
            { 
                newProjectile.properties.Clear();
                // Capacity is raised once up front, so the adds below do not regrow the list.
                if (newProjectile.properties.Capacity < data.properties.Length)
                {
                    newProjectile.properties.Capacity = data.properties.Length;
                }
                for (int j = 0; j < data.properties.Length; j++)
                {
                    ProjectileProperty newProp = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(data.properties[j].type)) as ProjectileProperty;
                    newProp.Init(data.properties[j], newProjectile, data.properties[j].type);
                    newProjectile.properties.Add(newProp);
                }
            }
        }
        else
        {
            // A heal replacement keeps at most one property: the first circular or speed one.
            newProjectile.properties.Clear();
            for (int i = 0; data.properties != null && i < data.properties.Length; i++)
            {
                if (data.properties[i].type == SPEType.CircularProjectileProperty || data.properties[i].type == SPEType.SpeedProjectileProperty)
                {
                    newProjectile.properties.Clear();
                    ProjectileProperty newProp = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(data.properties[i].type)) as ProjectileProperty;
                    newProp.Init(data.properties[i], newProjectile, data.properties[i].type);
                    newProjectile.properties.Add(newProp);
                    break;
                }
            }
        }

        // A positive invincibilityTime is passed to DisableProjectileCollision; the default of 0
        // skips the call.
        if (invincibilityTime > 0) { newProjectile.DisableProjectileCollision(invincibilityTime); }

        // Trigger comes last, after rotation, Init and properties are set.
        newProjectile.Trigger();
    }

    public static void FireSpecial(SpecialShootInfo data, Vector3 firePosition, Vector3 fireForward, GameplayObjectOwner owner)
    {
        // The transform is placed before Init, hit properties are chosen after it, and Trigger
        // comes last.
        SpecialShoot newSpe = UnitySingleton<PoolManager>.Instance.GetNewGameObject<SpecialShoot>(data.prefab);
        newSpe.transform.position = firePosition;
        newSpe.transform.forward = fireForward;
        newSpe.Init(data, owner);
        // Custom hit properties are applied when the entry asks for them; otherwise
        // ResetHitProperties is called.
        if (data.useCustomHitProperties)
        {
            newSpe.SetHitProperties(data.customProperties);
        }
        else
        {
            newSpe.ResetHitProperties();
        }
        newSpe.Trigger();
    }

    public static void FireLaser(LaserInfo data, Vector3 firePosition, Vector3 fireForward, GameplayObjectOwner owner)
    {
        // Lasers are instantiated on every shot rather than taken from PoolManager, and the prefab
        // must carry a Laser component.
        Laser laser = GameObject.Instantiate(data.prefab).GetComponent<Laser>();
        laser.transform.position = firePosition;
        laser.transform.forward = fireForward;
        // Hit properties are passed only when useCustomHitProperties is set; otherwise null is
        // passed.
        laser.Init(data.width, data.length, data.lifeTime, data.flattened, owner, data.useCustomHitProperties ? data.hitProperties : null, data.useCustomColor, data.customColor);
        if (data.properties != null)
        {
            // Property behaviours are rebuilt the same way as for projectiles.
            laser.properties.Clear();
            if (laser.properties.Capacity < data.properties.Length)
            {
                laser.properties.Capacity = data.properties.Length;
            }
            for (int i = 0; i < data.properties.Length; i++)
            {
                LaserProperty newProp = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(data.properties[i].type)) as LaserProperty;
                newProp.Init(data.properties[i], laser, data.properties[i].type);
                laser.properties.Add(newProp);
            }
        }
        laser.Trigger();
    }

    private static Vector3 ToPlayerEulerRotation(Vector3 worldPosition)
    {
        // Aims at the current position of the Arena player pawn. FireProjectile adds the returned
        // angles to the entry's offset.
        Vector3 playerPosition = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
        Vector3 toPlayerVector = playerPosition - worldPosition;
        return Quaternion.LookRotation(toPlayerVector).eulerAngles;
    }
}
