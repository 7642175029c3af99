/*
 * Data for a laser area shot: radius, delay, lifetime, speed curve, inner laser speed, and bone
 * attachment with offset and rotation.
 */
using UnityEngine;

public class LaserAoEInfo : SpecialShootInfo
{
    public float radius;
    public float delay;
    public float maxLifeTime;
    public float maxSpeed;
    public AnimationCurve velocityOverLifeTime;
    public float laserInsideSpeed;
    public string attachedBonePath;
    public Vector3 boneOffset;
    public Vector3 eulerRotation;
}
