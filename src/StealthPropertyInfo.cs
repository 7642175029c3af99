/*
 * Stealth property holding a hide time and an unhide distance.
 */
using UnityEngine;

public class StealthPropertyInfo : ShootablePropertyInfo
{
    public float hideTime;
    public float unhideDistance;

}
