/*
 * Cutscene event that sets the main camera's near and far clip planes, in play mode only. With no
 * camera state name given, it applies them at once. Otherwise it waits for the first LateUpdate in
 * which that state is current on layer 0 of the actor's animator.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Camera Clipping Planes", CinemaGlobalSettings.NotPlayable)]
public class CameraClippingPlanesAnimStateEvent : AnimStateEvent
{
    public float near = 0.3f;
    public float far = 1000.0f;

    public string waitForCameraAnimState;

    /// <summary>
    /// TriggerForUs sets this and ApplyNearFarClipping clears it; LateUpdate polls it every frame.
    /// </summary>
    private bool waitForPlay = false;
    private Animator cameraAnimator;

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public override void TriggerForUs(GameObject actor)
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (waitForCameraAnimState == null || waitForCameraAnimState == string.Empty)
        {
            ApplyNearFarClipping();
        }
        else
        {
            cameraAnimator = Helper.GetIGSActorAnimator(ActorTrackGroup.Actor.gameObject);

            if (cameraAnimator != null)
            {
                waitForPlay = true;
            }
        }
    }

    void LateUpdate()
    {
        if (waitForPlay)
        {
            if (cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(waitForCameraAnimState))
            {
                ApplyNearFarClipping();
                waitForPlay = false;
            }
        }
    }

    private void ApplyNearFarClipping()
    {
        // A value of zero or less leaves that plane unchanged; for example, far = 0 keeps the
        // camera's current far plane.
        if (near > 0.0f)
        {
            Camera.main.nearClipPlane = near;
        }

        if (far > 0.0f)
        {
            Camera.main.farClipPlane = far;
        }
    }
}
