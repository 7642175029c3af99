/*
 * Pins the camera to an animated bone in LateUpdate, after animation has posed it. Init finds the
 * bone by tag and hands it to an optional FOV component. While the camera is active, an event can
 * swap the bone, and Desactivate restores the original. Update also keeps lastFocusPoint,
 * lastRotation and lastDistance current, so a camera activated afterwards can ease from this pose.
 */
using UnityEngine;

public class BoneAttachedCamera : BaseCamera
{
    public Transform boneAttached;
    
    /// <summary>
    /// Squared radius around the player-boss midpoint within which a focus intersection is
    /// accepted; 100 means 10 units until Init overwrites it.
    /// </summary>
    float focusDistanceBufferSqr = 100;

    Transform originalBoneAttached { get; set; }
    BoneScaleToCameraFOV boneScaleToCameraFov { get; set; }

    public override void Init()
    {
        base.Init();

        // Try to fill boneAttached if it's not filled
        if (boneAttached == null)
        {
            // Try to get bone with IGS tag, with same arenaIndex
            GameObject go = Helper.GetGameObjectWithingGameStateWithTag(NORRELIAStrings.tagIGSCameraBone, gameState);

            if (go == null)
            {
                // Try to get a random bone with sequence tag (for debug!)
                go = GameObject.FindWithTag(NORRELIAStrings.tagGameSequenceCameraBone);
            }

            if (go)
            {
                boneAttached = go.transform;
            }
            else
            {
                Debug.LogError("Can't find gameobject with tag " + NORRELIAStrings.tagGameSequenceCameraBone + " for BoneAttachedCamera", null);
            }
        }

        if (boneAttached)
        {
	        boneScaleToCameraFov = GetComponent<BoneScaleToCameraFOV>();
            if (boneScaleToCameraFov)
            {
                boneScaleToCameraFov.boneAttached = boneAttached;
            }
        }

        originalBoneAttached = boneAttached;
        // The buffer is twice the level radius, squared: a radius of 5 gives 10, then 100.
        float sqrDistance = 2 * UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.igsFreeSpaceRadius;
        focusDistanceBufferSqr = sqrDistance * sqrDistance;
    }

    void OnCameraOverrideBoneAtttached(Transform newBone)
    {
        boneAttached = newBone;
    }

    public override void Activate(Vector3 lastFocusPoint_, Quaternion lastRotation_, float lastDistance_, CameraSettings parameters)
    {
        base.Activate(lastFocusPoint_, lastRotation_, lastDistance_, parameters);
	    if(boneScaleToCameraFov)
	    {
		    boneScaleToCameraFov.cam = cam;
		    boneScaleToCameraFov.backupFOV = cam.fieldOfView;
	    }

        // The override event is subscribed here and removed in Desactivate, so overrides only
        // apply while the camera is active.
        GameEventManager.OnCameraOverrideBoneAtttached += OnCameraOverrideBoneAtttached;
    }

    public override void Desactivate()
    {
        base.Desactivate();
        // Reverts any override to the bone chosen in Init.
        boneAttached = originalBoneAttached;

	    if(boneScaleToCameraFov)
	    {
		    boneScaleToCameraFov.cam = null;
		    // Restores the field of view saved at Activate.
		    cam.fieldOfView = boneScaleToCameraFov.backupFOV;
	    }

        GameEventManager.OnCameraOverrideBoneAtttached -= OnCameraOverrideBoneAtttached;
    }

    public override void SetCameraDirectly()
    {
        // just copy bone values to camera
        cam.transform.position = boneAttached.position;
        cam.transform.rotation = boneAttached.rotation;
    }

    protected override void Update()
    {
        // prevent bone to be null if not animated from animator
        if (boneAttached == null)
        {
            return;
        }

        // The early returns also skip base.Update, so see-through processing stops when the pawns
        // are missing.
        if (playerGameObject == null || bossGameObject == null)
        {
            return;
        }

        base.Update();

        // Try to raycast on plane orthogonal to player-boss line, passing through player-boss midpoint
        lastFocusPoint = (playerGameObject.transform.position + bossGameObject.transform.position) / 2;

        Vector3 originRaycast = cam.transform.position;
        Vector3 directionRaycast = cam.transform.forward;

        // The normal is perpendicular to both the player-boss line and up. The plane therefore
        // contains that line and the vertical through the midpoint.
        Vector3 normal = Vector3.Cross(playerGameObject.transform.position - bossGameObject.transform.position, Vector3.up);
        Vector3 point = lastFocusPoint;

        Vector3 intersection;
        bool hitSomething = false;

        if (Helper.LinePlaneIntersection(out intersection, originRaycast, directionRaycast, normal, point))
        {
            // The hit on the view ray counts only if it lies within the buffer of the midpoint;
            // otherwise the midpoint is raised by 1 unit.
            if ((lastFocusPoint - intersection).sqrMagnitude < focusDistanceBufferSqr)
            {
                hitSomething = true;
                lastFocusPoint = intersection;                
            }
        }

        if (!hitSomething)
        {
            lastFocusPoint += new Vector3(0, 1f, 0);
        }

        lastRotation = boneAttached.rotation;
        lastDistance = (boneAttached.position - lastFocusPoint).magnitude;
    }

    void LateUpdate()
    {
        // prevent bone to be null if not animated from animator
        if (boneAttached == null)
        {
            return;
        }

        // Runs in LateUpdate so the copy happens after the animation has moved the bone this
        // frame.
        cam.transform.position = boneAttached.position;
        cam.transform.rotation = boneAttached.rotation;
    }
}
