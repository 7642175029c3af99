/*
 * Data for a projectile rainfall: duration, count, area and AoE radii, AoE duration, prefab, start
 * offset.
 */
using UnityEngine;

public class ProjectilesRainfallInfo : SpecialShootInfo
{
    public float duration;
    public int projectilesNumber;
    public float rainfallAreaRadius;
    public float projectileAoERadius;
    public float projectileAoEDuration;
    public GameObject projectilePrefab;
    public Vector3 startPositionOffset;
}
