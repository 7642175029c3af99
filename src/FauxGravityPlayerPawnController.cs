/*
 * Moves and orients the player pawn over tilted surfaces without the CharacterController. Input
 * directions are given in the frame of the current control reference and rotated so that its up
 * axis matches the pawn's up. ExecuteMove predicts the next position and moves only if a navmesh
 * sample succeeds. LateUpdate then casts a ray along the pawn's down axis from the pending
 * position, snaps to the surface it hits, stores that surface and its normal as the active
 * platform, and turns the pawn a bounded step toward the rotation that OrientTowards computed from
 * that normal.
 */
using UnityEngine;

public class FauxGravityPlayerPawnController : PlayerPawnController
{
    /// <summary>
    /// Measured in degrees per second. LateUpdate uses rotationSpeed * deltaTime / angle as the
    /// Slerp factor, so with 90, a 0.02 s frame and 45 degrees left to turn, the factor is 0.04 and
    /// the pawn turns 1.8 degrees.
    /// </summary>
    public float rotationSpeed = 90f;
    public static readonly float raycastStartHeight = 2f;
    private bool _updateRotation = false;
    private Quaternion _targetRotation;

    public override void Start()
    {
        base.Start();
        // With the controller off, the position is written directly to the transform in
        // LateUpdate.
        characterController.enabled = false;
    }

    protected override bool CheckControlReference()
    {
        return true;
    }

    private Vector3 GetVectorUp()
    {
        return currentControlReferenceGO.transform.up;
    }

    public override void OrientTowards(Vector3 direction)
    {
        orientVector = direction;
        _updateRotation = true;

        forwardToDraw = transform.forward;

        // Maps the control reference's up onto the pawn's current up. The pawn faces the rotated
        // direction at once, while a second mapping onto the platform normal sets the target that
        // LateUpdate eases toward.
        Quaternion adaptRotationToVector = Quaternion.FromToRotation(GetVectorUp(), transform.up);
        quatt = adaptRotationToVector;

        transform.rotation = Quaternion.LookRotation(adaptRotationToVector * direction, transform.up);

        adaptRotationToVector = Quaternion.FromToRotation(GetVectorUp(), platformController.normal);
        _targetRotation = Quaternion.LookRotation(adaptRotationToVector * direction, platformController.normal);
    }
    private Vector3 forwardToDraw;
    private Vector3 orientVector;
    private Vector3 moveVectorToDraw;
    private Vector3 startRay;
    private Vector3 endRay;

    public override void ExecuteMove(Vector3 moveDirection, float speed)
    {
        moveDirectionToDraw = moveDirection;
        Quaternion adaptRotationToVector = Quaternion.FromToRotation(GetVectorUp(), transform.up);
        Vector3 end = adaptRotationToVector * moveDirection;

        end *= speed;
        moveVectorToDraw = end;

        Vector3 estimatedFuturePosition = transform.position + end * Time.deltaTime;
        NavMeshHit hit;
        // Looks one frame ahead. If the sample fails, nothing moves this frame and
        // lastPositionIsValid stays false, as LateUpdate left it.
        if (MovingPlatformManager.SamplePosition(estimatedFuturePosition,out hit, pawn, 1f))
        {
            lastPositionIsValid = true;
            Vector3 futurePositionSample = hit.position;

            // Moves by the offset to the sampled point, not by the raw predicted step.
            Vector3 moveVector = (futurePositionSample - transform.position);
            ExecuteMove(moveVector);
        }

        // Ratio updates are skipped only when the agent has a path and the speed is 0.1 or less,
        // for example speed 0.05 along a path.
        if(navMeshAgent == null || !navMeshAgent.hasPath || speed > 0.1f)
            UpdateWalkRunAndAimRatios(end, speed);
    }
    private Vector3 moveDirectionToDraw;

    private Quaternion quatt;

    public override void LateUpdate()
    {
        Vector3 previousMove = GetEffectiveTranslateVector(frameMovementToExecute);
        startRay = transform.position + previousMove + transform.up * raycastStartHeight;
        endRay = startRay - transform.up * 5;

        RaycastHit hit;
        // The ray starts raycastStartHeight above the predicted position, points along -up, has no
        // distance limit and uses layer mask 1 (layer 0 only). startRay and endRay feed only the
        // gizmos. A hit whose point TransformColliderManager contains counts as a miss.
        if (Physics.Raycast(transform.position + previousMove + transform.up * raycastStartHeight, -transform.up, out hit, Mathf.Infinity, 1)
            && !UnitySingleton<TransformColliderManager>.Instance.Contains(hit.point))
        {
            platformController.activePlatform = hit.transform;
            platformController.normal = hit.normal;
            platformController.ResetCurrentPlatformData();
            transform.position = hit.point;
        }
        else if ((Tweakables.instance.loggerSettings.logFilter & ELogType.MovingPlatformManager ) != 0)
        {
            UnitySingleton<GizmosHelper>.Instance.DrawPersistentLine(transform.position + previousMove + transform.up * (raycastStartHeight + 1), transform.position - transform.up * 50, Color.red);
        }

        if (_updateRotation)
        {
            float angle = Quaternion.Angle(transform.rotation, _targetRotation);
            if (angle > 0)
                transform.rotation = Quaternion.Slerp(transform.rotation, _targetRotation, rotationSpeed * Time.deltaTime / angle);

            _updateRotation = false;
        }
        // Clears the per-frame movement and validity so the next frame starts from zero.
        frameMovementToExecute = Vector3.zero;
        lastPositionIsValid = false;
    }

    /// <summary>
    /// Editor debug lines showing the last values stored by OrientTowards, ExecuteMove and
    /// LateUpdate.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + (moveVectorToDraw * 10));

        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(transform.position, transform.position + orientVector);


        if (platformController != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, transform.position + (platformController.normal * 15));
        }

        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position, transform.position + (forwardToDraw * 1.5f));

        Gizmos.color = Color.white;
        Gizmos.DrawLine(transform.position, transform.position + (quatt) * orientVector);

        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + (moveDirectionToDraw * 2));

        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(startRay, .1f);

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(endRay, .1f);

        Gizmos.color = Color.green;
        Gizmos.DrawLine(startRay, endRay);
    }
}
