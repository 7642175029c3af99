/*
 * Records the local position, rotation and scale when the state is saved and restores them on game
 * reset, so a save must come first for the restore to mean anything.
 */
using UnityEngine;

public class ResetTransform : ResetComponent
{
    Vector3 			position;
    Quaternion 			rotation;
    Vector3 			scale;

    protected override void OnGameReset()
    {
        transform.localPosition = position;
        transform.localRotation = rotation;
        transform.localScale = scale;
    }

    protected override void OnSaveState()
    {
		position = transform.localPosition;
        rotation = transform.localRotation;
        scale = transform.localScale;
        base.OnSaveState();
    }
}
