/*
 * Asset holding player, boss and camera positions, each with one float rotation, plus a location
 * tag.
 */
using UnityEngine;

public class IngameSequenceProperties : ScriptableObject
{
    public Vector3 playerPosition = Vector3.zero;
    public float playerRotation = 0f;
    public Vector3 bossPosition = Vector3.zero;
    public float bossRotation = 0f;
    public Vector3 cameraPosition = Vector3.zero;
    public float cameraRotation = 0f;
    public string igsLocationTag;
}
