/*
 * Makes this object follow a target Transform every LateUpdate, copying its world position, world
 * rotation and local scale as each flag allows, and doing nothing while no target is set. With
 * InitialIsOffset, the local position, Euler angles and scale captured in Awake, or later by
 * ApplyOffset, are layered on top of the copied values.
 */
using UnityEngine;

namespace Altatia.VFX {
public class LinkToBoneVirtual : MonoBehaviour {

    public Transform linkTo;
    public bool AffectPosition;
    public bool AffectRotation;
    public bool AffectScale;

    [Tooltip("If true, the initial Transform values of this object will act as an offset of the position/rotation/scale relative to the target object")]
    public bool InitialIsOffset;

    private Vector3 mPosOffset;
    private Vector3 mRotOffset;
    private Vector3 mScaleOffset;

    void Awake() {
        if (InitialIsOffset) {
            mPosOffset = this.transform.localPosition;
            mRotOffset = this.transform.localEulerAngles;
            mScaleOffset = this.transform.localScale;
        }
    }

    public void ApplyOffset() {
        InitialIsOffset = true;
        mPosOffset = this.transform.localPosition;
        mRotOffset = this.transform.localEulerAngles;
        mScaleOffset = this.transform.localScale;
    }

    void LateUpdate() {
        if (linkTo == null) return;

        if (AffectPosition) {
            this.transform.position = linkTo.position;
        }

        if (AffectRotation) {
            this.transform.rotation = linkTo.rotation;
        }

        if (AffectScale) {
            this.transform.localScale = linkTo.localScale;
        }

        // Offsets act only after the copy: translation and rotation use this object's own axes,
        // which already match the target when rotation is copied, and a scale offset of (2,1,1)
        // turns a target scale of 1 into (2,1,1).
        if (InitialIsOffset) {
            if (AffectPosition)
                this.transform.Translate(mPosOffset, Space.Self);
            if (AffectRotation)
                this.transform.Rotate(mRotOffset, Space.Self);
            if (AffectScale)
                this.transform.localScale = Vector3.Scale(linkTo.localScale, mScaleOffset);
        }
    }
}

}
