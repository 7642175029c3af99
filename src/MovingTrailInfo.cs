/*
 * Data for a moving trail: origin emission, lifetime, width, FX prefab, bone path.
 */
using UnityEngine;

public class MovingTrailInfo : SpecialShootInfo
{
    public bool emitAtOrigin;
    public float lifeTime;
    public float width;
    public GameObject FXPrefab;
    public string bonePath;
}
