/*
 * Drives a camera's field of view from its parent's local z scale. Any value other than 1 is used
 * directly as the FOV in degrees, and exactly 1 restores the FOV read in Awake. In game scenes the
 * object disables itself instead.
 */
using UnityEngine;

public class CutsceneCameraWork : MonoBehaviour
{
    Transform boneAttached;
    Camera cam;
    float backupFOV = 60f;

    void Awake()
    {
        if (Helper.IsInGameScene(this.transform))
        {
            this.gameObject.SetActive(false);
            return;
        }

        cam = GetComponent<Camera>();
        if (cam)
            backupFOV = cam.fieldOfView;
        if (transform.parent)
            boneAttached = transform.parent;
    }

    void LateUpdate()
    {
        if (cam && boneAttached)
        {
            if (boneAttached.transform.localScale.z != 1)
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
