/*
 * Calls the VFX handler's Activate only when the activate flag changes, and Awake seeds the last
 * value so the starting state does not fire it.
 */
using UnityEngine;

public class DodgeCutsceneAnimator : MonoBehaviour
{
    public DodgeVfxHandler vfx;
    public bool activate;
    bool lastActivate;

    void Awake()
    {
        lastActivate = activate;
    }

    void Update()
    {
        if (lastActivate != activate)
        {
            vfx.Activate(activate);
            lastActivate = activate;
        }
    }
}
