/*
 * Camera that follows the player from a fixed angle and distance. CalculateCurrentCamInfo finds
 * the target focus point: the player position raised by focusPointOffsetY. It also finds a
 * rotation looking along an offset tilted by cameraAngleDegrees about x, turned into the arena
 * reference's frame when one exists. SetCameraDirectly snaps to that target. Update eases the
 * stored last values toward it each frame and places the camera behind the focus point along its
 * view direction.
 */
using UnityEngine;

public class FixedArenaCamera : BaseCamera
{
    public float lerpSpeed = 10.0f;
    public float focusPointOffsetY = 1.0f;
    public float cameraAngleDegrees = 45.0f;
    public float cameraDistanceFromFocus = 10.0f;

    public override void Start()
    {
        base.Start();

    }

    void OnDestroy()
    {
    }

    public override void ProcessCullingMask(bool onActivate)
    {
        if (onActivate)
        {
            // Clears the exclude-from-top-view layer bit so those objects are hidden while this
            // camera is active; the else branch sets the bit again.
            cam.cullingMask &= ~(1 << LayerMask.NameToLayer(NORRELIAStrings.layerRender_ExcludeFromTopView));
        }
        else        //Revert to the default behaviour of the camera
        {
            cam.cullingMask |= 1 << LayerMask.NameToLayer(NORRELIAStrings.layerRender_ExcludeFromTopView);
        }

    }

    public override void SetCameraDirectly()
    {
        Vector3 fp;
        Quaternion rot;
        float cameraDist;
        CalculateCurrentCamInfo(out fp, out rot, out cameraDist);

        lastFocusPoint = fp;
        lastRotation = rot;
        lastDistance = cameraDist;

        //Update the transform component accordingly
        cam.transform.position = lastFocusPoint + lastRotation * -Vector3.forward * lastDistance;
        cam.transform.rotation = lastRotation;
    }

    protected override void Update()
    {
        base.Update();

        //Interpolate the variables over the time
        Vector3 fp;
        Quaternion rot;
        float cameraDist;
        CalculateCurrentCamInfo(out fp, out rot, out cameraDist);

        float speed = lerpSpeed;

        // This code does not clamp t, but Lerp and Slerp clamp it to 1, so at lerpSpeed 10 any
        // frame longer than 0.1 s snaps straight to the target. At 60 fps t is about 0.167, which
        // closes about a sixth of the remaining gap each frame.
        float t = speed * Time.deltaTime;

        //Calculate new variable values
        float newDistance = Mathf.Lerp(lastDistance, cameraDist, t);
        Vector3 newFocusPoint = Vector3.Lerp(lastFocusPoint, fp, t);
        Quaternion newRotation = Quaternion.Slerp(lastRotation, rot, t);
        Vector3 finalCameraPosition = newFocusPoint + newRotation * -Vector3.forward * newDistance;

        //Update the transform component accordingly
        cam.transform.position = finalCameraPosition;
        cam.transform.rotation = newRotation;

        //Save them for the next iteration
        lastFocusPoint = newFocusPoint;
        lastRotation = newRotation;
        lastDistance = newDistance;
    }

    void CalculateCurrentCamInfo(out Vector3 focusPoint, out Quaternion rotation, out float distance)
    {
        Vector3 offset = Vector3.up * focusPointOffsetY;
        Vector3 characterPosition = playerGameObject.transform.position;
        // Rotating (0, 0, -d) by 45 degrees about x gives (0, 0.707d, -0.707d), a point behind and
        // above, so looking along its negation tilts the view down by that angle.
        Vector3 cameraOffset = Quaternion.AngleAxis(cameraAngleDegrees, Vector3.right) * new Vector3(0, 0, -cameraDistanceFromFocus);

        if (UnitySingleton<GameManager>.Instance.cameraArenaReference)
        {
            cameraOffset = UnitySingleton<GameManager>.Instance.cameraArenaReference.TransformDirection(cameraOffset);
        }

        focusPoint = characterPosition;
        focusPoint = focusPoint + offset;
        distance = cameraDistanceFromFocus;
        rotation = Quaternion.identity;
        rotation.SetLookRotation(-cameraOffset);
    }

}
