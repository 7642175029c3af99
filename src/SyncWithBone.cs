/*
 * Keeps this object rigidly following another transform without parenting it. On enable, it
 * records this object's position and rotation relative to the bone. Each LateUpdate, it reapplies
 * that offset using the bone's current pose. If alignRotation is set, it first turns the object so
 * a chosen forward/up pair of its own axes lines up with a chosen pair on the bone. Two lookup
 * helpers turn each axis choice into a signed world direction.
 */
using UnityEngine;

public class SyncWithBone : MonoBehaviour
{
    public enum EAxis
    {
        X,
        Y,
        Z,
        Xm,
        Ym,
        Zm
    };

    public Transform boneToSyncWith;
    public bool alignRotation;
    public EAxis boneToSyncWithForward;
    public EAxis boneForward;
    public EAxis boneToSyncWithUp;
    public EAxis boneUp;

    Vector3 offsetToBoneToSynWith;
    Quaternion rotationOffset;

    void OnEnable()
    {
        offsetToBoneToSynWith = transform.position - boneToSyncWith.position;
        // Rotating by the inverse of the bone's rotation stores the offset in the bone's local
        // frame, so later bone rotation swings the object around the bone.
        offsetToBoneToSynWith = Quaternion.Inverse(boneToSyncWith.rotation) * offsetToBoneToSynWith;

        if (alignRotation)
        {
            Quaternion boneToSyncWithRot = Quaternion.identity;
            boneToSyncWithRot.SetLookRotation(
                GetBoneToSyncWithWorldAxis(boneToSyncWithForward),
                GetBoneToSyncWithWorldAxis(boneToSyncWithUp));

            Quaternion boneRot = Quaternion.identity;
            boneRot.SetLookRotation(
                GetWorldAxis(boneForward),
                GetWorldAxis(boneUp));

            // Expresses this object's current rotation relative to the chosen forward/up frame.
            Quaternion boneRotInverse = Quaternion.Inverse(boneRot) * transform.rotation;

            // Puts the object's chosen axes onto the bone's chosen axes while keeping its rotation
            // relative to that frame. For example, boneForward Y with boneToSyncWithForward Z
            // makes the object's up face the bone's forward.
            transform.rotation = boneToSyncWithRot * boneRotInverse;
        }

        // This is taken after alignment, so the stored offset includes the snapped rotation.
        rotationOffset = Quaternion.Inverse(boneToSyncWith.rotation) * transform.rotation;
    }

    void LateUpdate()
    {
        // Running in LateUpdate reads the bone's pose after the frame's Update calls have moved
        // it.
        transform.position = boneToSyncWith.position
            + boneToSyncWith.rotation * offsetToBoneToSynWith;
        transform.rotation = boneToSyncWith.rotation * rotationOffset;
    }

    /// <summary>
    /// Values ending in m return the negated direction of the same axis.
    /// </summary>
    Vector3 GetWorldAxis(EAxis axis)
    {
        switch (axis)
        {
            case EAxis.X: return transform.right;
            case EAxis.Xm: return -transform.right;
            case EAxis.Y: return transform.up;
            case EAxis.Ym: return -transform.up;
            case EAxis.Z: return transform.forward;
            case EAxis.Zm: return -transform.forward;
            default: return Vector3.zero;
        }
    }

    Vector3 GetBoneToSyncWithWorldAxis(EAxis axis)
    {
        switch (axis)
        {
            case EAxis.X: return boneToSyncWith.right;
            case EAxis.Xm: return -boneToSyncWith.right;
            case EAxis.Y: return boneToSyncWith.up;
            case EAxis.Ym: return -boneToSyncWith.up;
            case EAxis.Z: return boneToSyncWith.forward;
            case EAxis.Zm: return -boneToSyncWith.forward;
            default: return Vector3.zero;
        }
    }
}
