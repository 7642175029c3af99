/*
 * Trail property holding an FX prefab, its lifetime and its width.
 */
using UnityEngine;

public class TrailedPropertyInfo : ShootablePropertyInfo {
    public float lifeTime;
    public GameObject FXPrefab;
    public float width;
}
