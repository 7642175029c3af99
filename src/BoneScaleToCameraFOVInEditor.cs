/*
 * Runs in the editor too, driving this camera's field of view from its parent's z scale. It
 * restores the FOV captured on enable when the scale is exactly 1. It disables itself when the
 * camera or parent is missing.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class BoneScaleToCameraFOVInEditor : MonoBehaviour
{
    Transform mFovTransform;
    Camera cam;
    float defaultFov;

    void OnEnable()
    {
        // Keeps this editor helper out of built players.
        hideFlags = HideFlags.DontSaveInBuild;

        if (!GetRefs())
        {
            enabled = false;
        }
    }

    void LateUpdate()
    {
        // update Camera FOV an according to boss body bone
        if (cam != null && mFovTransform != null)
        {
            if (mFovTransform.localScale.z != 1.0f)
            {
                cam.fieldOfView = mFovTransform.localScale.z;
            }
            else
            {
                cam.fieldOfView = defaultFov;
            }
        }
        else
        {
            enabled = false;
        }
    }

    bool GetRefs()
    {
        cam = GetComponent<Camera>();
        if (cam == null)
        {
            return false;
        }

        // Captured on enable, so the FOV it restores is whatever the camera had at that moment.
        defaultFov = cam.fieldOfView;

        if (transform.parent == null)
        {
            return false;
        }

        mFovTransform = transform.parent;
        if (mFovTransform == null)
        {
            return false;
        }

        return true;
    }
}
