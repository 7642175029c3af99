/*
 * Data for a laser shot: width, length, model-laser choice, optional custom hit properties and
 * colour.
 */
using UnityEngine;

public class LaserInfo : ShootableInfo
{
    public float width = 1f;
    public float length;
    public bool useModelLaser;
    public bool useCustomHitProperties;
    public HitProperties hitProperties;
    public bool useCustomColor;
    public Color customColor;
}
