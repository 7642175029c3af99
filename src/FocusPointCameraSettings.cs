/*
 * Serializable tuning values with defaults that extend CameraSettings for a focus-point camera; it
 * holds data only and has no behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FocusPointCameraSettings : CameraSettings
{
    public float angleAroundY = 0;
    public float transitionToduration = 0.4f;
    public float freezeTime = 3.0f;
    public float angleAroundX = 30.0f;
    public float zoomDistanceCloseCombat = 3.0f;
    public float zoomDistanceArena = 3.0f;
    public bool focusBossOnly = true;
    public bool angleRelativeToBossForward = true;
}
