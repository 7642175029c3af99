/*
 * Keeps the camera at a fixed offset from the target, facing it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SimpleOffsetCamera : MonoBehaviour
{
    public Transform target;

    public Vector3 offset;

    private void Update()
    {
        // The camera turns toward the target from its old position, then moves, so the facing lags
        // the move by one frame.
        transform.LookAt(target);

        transform.position = target.position + offset;
    }
}
