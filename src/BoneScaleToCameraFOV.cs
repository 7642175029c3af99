/*
 * Each late frame, sets the camera's field of view from the bone's z scale whenever that scale is
 * not exactly 1, and returns to backupFOV when it is.
 */
using UnityEngine;

public class BoneScaleToCameraFOV : MonoBehaviour
{
    public Transform boneAttached    { get; set; }
    public Camera cam                { get; set; }
    public float backupFOV           { get; set; }

    void LateUpdate()
    {
        // update Camera FOV an according to boss body bone
        if (cam && boneAttached)
        {
            if (boneAttached.transform.localScale.z != 1.0f)
            {
                cam.fieldOfView = boneAttached.transform.localScale.z;
            }
            else
            {
                cam.fieldOfView = backupFOV;
            }
        }
    }
}
