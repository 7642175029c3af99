/*
 * ScriptableObject asset that stores one HitProperties value for sharing.
 */
using UnityEngine;

public class ScriptableHitProperties : ScriptableObject {

    public HitProperties hitProperties;
}
