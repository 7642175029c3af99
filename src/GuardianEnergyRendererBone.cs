/*
 * Drives a GuardianEnergyRenderer on the same object from one number read off a bone transform
 * each frame. LateUpdate reads the chosen scale or local-position axis through GetControllerValue
 * and ignores negative readings. Otherwise it raises alpha to 1 if it is lower and passes the
 * reading to SetPhase.
 */
using UnityEngine;

public class GuardianEnergyRendererBone : MonoBehaviour
{
    public Transform bone = null;
    public BoneController boneController;

    private GuardianEnergyRenderer energyRenderer = null;

    void Start()
    {
        this.energyRenderer = GetComponent<GuardianEnergyRenderer>();
    }

    /// <summary>
    /// Runs in LateUpdate, so the bone value read is the one left after this frame's updates, such
    /// as animation, have been applied.
    /// </summary>
    void LateUpdate()
    {
        if (this.energyRenderer == null || this.bone == null)
            return;

        float controllerValue = GetControllerValue();

        // A negative reading leaves the renderer untouched, so a value keyed below zero acts as an
        // off switch, while zero still passes through and sets phase 0.
        if (controllerValue < 0f)
            return;

        if (this.energyRenderer.GetAlpha() < 1f)
            this.energyRenderer.SetAlpha(1f);

        this.energyRenderer.SetPhase(controllerValue);
    }

    /// <summary>
    /// get value..
    /// </summary>
    public float GetControllerValue()
    {
        // With no bone the method returns 0, which LateUpdate would pass on, but LateUpdate
        // already returns early when bone is null.
        if (this.bone == null)
            return 0f;

        switch (boneController)
        {
            case BoneController.ScaleX: return (this.bone.localScale.x);
            case BoneController.ScaleY: return (this.bone.localScale.y);
            case BoneController.ScaleZ: return (this.bone.localScale.z);

            case BoneController.LocalPosX: return (this.bone.localPosition.x);
            case BoneController.LocalPosY: return (this.bone.localPosition.y);
            case BoneController.LocalPosZ: return (this.bone.localPosition.z);

            default: return (0f);
        }
    }

    #region internal enums

    public enum BoneController
    {
        ScaleX,
        ScaleY,
        ScaleZ,
        LocalPosX,
        LocalPosY,
        LocalPosZ
    }

    #endregion
}
