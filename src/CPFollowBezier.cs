/*
 * Moves the main camera along a CameraPath so it tracks the player, using the player's closest
 * parameter on a control Bezier spline to pick the path position. OnEnable restarts any sibling
 * animator and snaps the camera to the player's current parameter. LateUpdate then smooths that
 * parameter and eases the camera toward it, catching up faster when the player is moving.
 */
using UnityEngine;

public class CPFollowBezier : MonoBehaviour
{
    public BezierSpline controlSpline;

    private CameraPath path;
    private Transform player;
    private Transform cam;
    private float lastPercent;
    private bool ignoreNormalise;
    private Vector3 lastPosition;

    void Awake()
    {
        path = GetComponent<CameraPath>();
    }

    void OnEnable()
    {
        CameraPathAnimator anim = gameObject.GetComponent<CameraPathAnimator>();
        if (anim != null)
        {
            anim.Stop();
            if (anim.playOnStart)
            {
                anim.Play();
            }
        }
        // Camera and player are cached once per enable, so a new main camera or player pawn is not
        // picked up until the component is enabled again.
        cam = Camera.main.transform;
        player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState).transform;
        lastPosition = player.position;
        if (controlSpline && path)
        {
            float percent = controlSpline.ClosestTimeOnBezier(player.position);
            lastPercent = percent;
            Vector3 pos = path.GetPathPosition(percent);
            cam.position = pos;
            cam.rotation = path.GetPathRotation(percent, ignoreNormalise);
        }
    }
    void LateUpdate()
    {
        if (controlSpline && path && Time.deltaTime > 0)
        {
            Vector3 newPosition = player.position;
            Vector3 deltaPosition = lastPosition - newPosition;
            float velocityPlayer = deltaPosition.magnitude / Time.deltaTime;
            lastPosition = newPosition;

            float percent = controlSpline.ClosestTimeOnBezier(player.position);

            // A jump of more than half the curve is treated as a wrap across the 0/1 seam: with
            // lastPercent 0.95 and percent 0.05 the delta is -0.9, so lastPercent becomes -0.05
            // and the lerp moves forward through 0 instead of back across the whole curve.
            float deltaPercent = percent - lastPercent;
            if (deltaPercent > 0.5f)
            {
                lastPercent++;
            }
            else if (deltaPercent < -0.5f)
            {
                lastPercent += -1;
            }
            // Mathf.Lerp clamps its factor, so at 30 fps or slower (deltaTime of 1/30 or more) the
            // parameter jumps straight to the target.
            float deltaTime = 30.0f * Time.deltaTime;
            float lerpPercent = Mathf.Lerp(lastPercent, percent, deltaTime);
            lastPercent = lerpPercent;
            Vector3 pos = path.GetPathPosition(lerpPercent, ignoreNormalise);
            Vector3 dir = -path.GetPathDirection(lerpPercent, !ignoreNormalise);
            float speed = 0;
            // velocityPlayer is in world units per second, and below 1 the slow catch-up speed is
            // used.
            if (velocityPlayer < 1)
            {
                speed = Tweakables.instance.pathSettings.camera.cameraSlowCatchupSpeed;
            }
            else
            {
                speed = Tweakables.instance.pathSettings.camera.cameraNormalCatchupSpeed;
            }


            speed = Mathf.Min(speed * Time.deltaTime, 1);
            cam.position = Vector3.Lerp(cam.position, pos + dir, speed);
            cam.rotation = path.GetPathRotation(lerpPercent, ignoreNormalise);
        }
    }
}
