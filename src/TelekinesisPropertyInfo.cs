/*
 * Telekinesis property defining regions as lists of bounds and spheres, with a magnet time and a
 * minimum distance to MC.
 */
using UnityEngine;
using System.Collections.Generic;

public class TelekinesisPropertyInfo : ShootablePropertyInfo
{
    public bool boundsOnMC = false;

    public List<Bounds> bounds = new List<Bounds>();

    /// <summary>
    /// Serializable lets SphereInfo entries in the spheres list be saved; each entry's radius
    /// defaults to 1.
    /// </summary>
    [System.Serializable]
    public class SphereInfo
    {
        public Vector3 position;
        public float radius = 1.0F;
    }
    public List<SphereInfo> spheres = new List<SphereInfo>();

    public float magnetTime;

    public float minDistanceToMC;
}
