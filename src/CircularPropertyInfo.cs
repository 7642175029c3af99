/*
 * Settings for a circular property: count, direction, rotation speed, radius and widening, a heal
 * flag array and two prefabs.
 */
using UnityEngine;

public class CircularPropertyInfo : ShootablePropertyInfo
{
    public bool clockwise;
    public int nbrProj;
    public float rotationSpeed;
    public float radius;
    public float widenDuration;
    public float widenSpeed;
    public bool[] activeHealProjectiles;
    public GameObject projectilePrefab;
    public GameObject healProjectilePrefab;
}
