/*
 * Carries a pawn along with a platform it stands on. A downward collision with an upward-facing
 * surface records that platform. ResetCurrentPlatformData stores the pawn's pose both in
 * platform-local and world terms after the move. Next frame, GetCurrentPlatformMoveModifier
 * converts the local pose back to world to get the displacement, and applies the platform's yaw
 * change to the pawn. It then clears activePlatform, so the platform must be detected again each
 * frame.
 */
using UnityEngine;

public class PawnPlatformController : MonoBehaviour
{
    public Vector3 normal;
    public Transform activePlatform;

    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Quaternion activeLocalPlatformRotation;
    private Quaternion activeGlobalPlatformRotation;

    public Vector3 GetCurrentPlatformMoveModifier()
    {
        Vector3 moveModifier = Vector3.zero;
        if (activePlatform != null)
        {
            Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);

            moveModifier = (newGlobalPlatformPoint - activeGlobalPlatformPoint);

            Quaternion newGlobalPlatformRotation = activePlatform.rotation * activeLocalPlatformRotation;

            Quaternion rotateModifier = newGlobalPlatformRotation *
                Quaternion.Inverse(activeGlobalPlatformRotation);


            // Removes any tilt so only rotation about the pawn's up axis is applied.
            rotateModifier = Quaternion.FromToRotation(rotateModifier * transform.up, transform.up) * rotateModifier;
            transform.rotation = rotateModifier * transform.rotation;

            GameEventManager.PawnPlatformOn(gameObject);
        }
        else
        {
            GameEventManager.PawnPlatformOff(gameObject);
        }

        activePlatform = null;
        return moveModifier;
    }

    public void ResetCurrentPlatformData()
    {
        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
            activeGlobalPlatformRotation = transform.rotation;
            activeLocalPlatformRotation = Quaternion.Inverse(activePlatform.rotation) * transform.rotation;
        }
    }

    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Requires moving mostly downward and a surface normal within 60 degrees of up.
        if (hit.moveDirection.y < -0.9)
        {
            if (hit.normal.y > 0.5)
            {
                activePlatform = hit.collider.transform;
            }
        }
    }
}
