/*
 * Orbits the camera around a point above the player. Each Update, CalculateCurrentCamInfo turns
 * aim input into pitch and yaw, reads distance and field of view from curves keyed by pitch, and
 * shortens the distance when the Default layer blocks the view. Update then eases the last pose
 * toward that target, while SetCameraDirectly applies it at once and resets the angles. Because
 * CalculateCurrentCamInfo adds input into the stored angles, each call moves the orbit.
 */
using UnityEngine;

public class ThirdPersonCamera : BaseCamera
{
    public float lerpSpeed = 10;
    
    public AnimationCurve cameraDistanceFromFocusRelativeToPitch;
    public AnimationCurve cameraFOVFromFocusRelativeToPitch;
    public AnimationCurve cameraLerpSpeedRelativeToPitch;


    public float pitchSpeed = 1;
    public float yawSpeed = 1;

	public bool followRotation;
	public float followRotationOffset;

	private float angleAroundY = 0;
	private float angleAroundX = 0;

	public float focusPointOffsetY = 1.0f;

	public float maxLookDownAngle = -25;
	public float maxLookUpAngle = 45;

    public float cameraDistanceFromFocus = 10;

    private float lastFOV { get; set; }

    public override void Start()
    {
        base.Start();		
    }

    void OnDestroy()
    {
        
    }

    public override void SetCameraDirectly()
    {
        Vector3 focusPoint;
        Quaternion rotation;
        float distance;
        float fov;
        CalculateCurrentCamInfo(out focusPoint, out rotation, out distance, out fov);

        lastFocusPoint = focusPoint;
        lastRotation = rotation;
        lastDistance = distance;
        lastFOV = fov;

        cam.transform.position = lastFocusPoint + lastRotation * -Vector3.forward * lastDistance;
        cam.transform.rotation = lastRotation;
        cam.fieldOfView = lastFOV;

        // The pose just applied was computed from the angles before this reset. From the next
        // Update on, the target starts at level pitch and the player's yaw.
        angleAroundX = 0;
        angleAroundY = playerGameObject.transform.rotation.eulerAngles.y;
    }

    protected override void Update()
    {
        base.Update();

        Vector3 focusPoint;
        Quaternion rotation;
        float distance;
        float fov;
        CalculateCurrentCamInfo(out focusPoint, out rotation, out distance, out fov);

        // This local hides the lerpSpeed field. The blend factor is the curve value times frame
        // time: 10 at 0.016 s gives 0.16, so each frame closes 16% of the remaining gap. Lerp and
        // Slerp clamp factors above 1, which snaps the camera.
        float lerpSpeed = cameraLerpSpeedRelativeToPitch.Evaluate(angleAroundX);
        float timedLerpSpeed = lerpSpeed * Time.deltaTime;
        float lerpedDistance = Mathf.Lerp(lastDistance, distance, timedLerpSpeed);

        Vector3 lerpedFocusPoint = Vector3.Lerp(lastFocusPoint, focusPoint, timedLerpSpeed);

        Quaternion lerpedRotation = Quaternion.Slerp(lastRotation, rotation, timedLerpSpeed);

        float lerpedFOV = Mathf.Lerp(lastFOV, fov, timedLerpSpeed);

        // The camera sits lerpedDistance behind the focus, along the back direction of the
        // rotation.
        Vector3 camPosition = lerpedFocusPoint + lerpedRotation * -Vector3.forward * lerpedDistance;
        
        
        {
            cam.transform.position = camPosition;
            cam.transform.rotation = lerpedRotation;

            cam.fieldOfView = lerpedFOV;

            lastFocusPoint = lerpedFocusPoint;
            lastRotation = lerpedRotation;
            lastDistance = lerpedDistance;
            lastFOV = lerpedFOV;
        }
    }

    void CalculateCurrentCamInfo(out Vector3 focusPoint, out Quaternion rotation, out float distance, out float fov)
    {
        Vector3 offsetAmount = Vector3.up * focusPointOffsetY;

        focusPoint = new Vector3(playerGameObject.transform.position.x,
                                 playerGameObject.transform.position.y,
                                 playerGameObject.transform.position.z);

        focusPoint = focusPoint + offsetAmount;

        float horizontalOrbit = UnitySingleton<InputControlManager>.Instance.AimX() * yawSpeed;
        float verticalOrbit = UnitySingleton<InputControlManager>.Instance.AimY() * pitchSpeed;

        if (UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard)
        {
            // Mouse movement is added without yawSpeed or pitchSpeed scaling.
            horizontalOrbit += UnitySingleton<InputControlManager>.Instance.mouseX();
            verticalOrbit += UnitySingleton<InputControlManager>.Instance.mouseY();
        }

        // Vertical input is negated by default, and the invert setting keeps its raw sign.
        if (!Tweakables.instance.mouseKeyboardSettings.invertPitchControls)
        {
            verticalOrbit *= -1;
        }

        angleAroundX += verticalOrbit;
        // Pitch is clamped, so input that would reach 60 gives 45, while yaw accumulates without
        // wrapping.
        angleAroundX = Mathf.Clamp(angleAroundX, maxLookDownAngle, maxLookUpAngle);

        angleAroundY += horizontalOrbit;


        float desiredCamDistance = cameraDistanceFromFocusRelativeToPitch.Evaluate(angleAroundX);
        fov = cameraFOVFromFocusRelativeToPitch.Evaluate(angleAroundX);

        Quaternion camOrbitRotation = Quaternion.Euler(angleAroundX, angleAroundY, 0);

        // Points from the focus to where the camera would sit with nothing in the way.
        Vector3 camOrbitVector = camOrbitRotation * new Vector3(0, 0, -desiredCamDistance);


        float finalDistance = desiredCamDistance;

        RaycastHit hitInfo;
        // Any Default-layer surface between the focus and the camera pulls the camera in to the
        // hit distance, keeping it in front of the obstacle.
        if (Physics.Raycast(focusPoint, camOrbitVector, out hitInfo, desiredCamDistance, 1 << LayerMask.NameToLayer(NORRELIAStrings.layerDefault)))
        {
			finalDistance = hitInfo.distance;
        }
		distance = finalDistance;

        rotation = Quaternion.identity;
        // Looking along the reversed orbit vector turns the camera toward the focus.
        rotation.SetLookRotation(-camOrbitVector);
    }
}
