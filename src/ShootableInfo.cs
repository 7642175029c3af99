/*
 * One shootable spawn entry: a prefab placed from a named bone plus offset, a rotation, a
 * lifetime, a spawn sound event and property assets.
 */
using UnityEngine;

public class ShootableInfo : AnimationEventInfo
{
    public GameObject prefab;
    public Vector3 eulerRotation;
    public float lifeTime;
    public string boneName;
    public Vector3 boneOffset;
    public ShootablePropertyInfo[] properties;
    public Vector3 position;

    public bool flattened = true;

    public AkEventReference spawnEvent;

    public bool removeSimpleShoot = false;
}
