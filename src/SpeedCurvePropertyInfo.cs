/*
 * Property holding a speed curve and a start delay, which defaults to zero.
 */
using UnityEngine;

public class SpeedCurvePropertyInfo : ShootablePropertyInfo
{
    public AnimationCurve speedCurve;
    public float startDelayedTime = 0.0f;
}
