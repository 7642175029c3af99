using UnityEngine;

/// <summary>
/// Draws a BurningGround: a full ring between its start and end radii, played by a timeline that
/// lasts the charge and burn durations.
/// </summary>
public class VFXBurningGround : MonoBehaviour
{
    public RingShaderController ringController;
    public VFXTimeline vfxTimeline;

    public void Draw(BurningGround burningGround)
    {
        if (ringController != null)
        {
            ringController.range = burningGround.endRadius;
            ringController.innerMaskRange = burningGround.startRadius;
            ringController.angle = 360f;
        }
        if (vfxTimeline != null)
        {
            vfxTimeline.duration = burningGround.chargeDuration + burningGround.burnDuration;
            vfxTimeline.Play();
        }
    }
}
