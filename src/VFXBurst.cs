using UnityEngine;

/// <summary>
/// Draws a Burst: a ring slice of the burst's radius between its start and end angles, played by a
/// timeline that lasts the burst's life span.
/// </summary>
public class VFXBurst : MonoBehaviour
{
    public RingShaderController ringController;
    public VFXTimeline vfxTimeline;

    public void Draw(Burst burst)
    {
        if (ringController != null)
        {
            ringController.range = burst.ccmRadiusRatio * Tweakables.instance.ccmSettings.closeCombatRadius;
            ringController.innerMaskRange = 0f;
            ringController.angle = Mathf.Abs(burst.endAngle - burst.startAngle);
            ringController.transform.localEulerAngles = new Vector3(0f, (burst.startAngle + burst.endAngle) * 0.5f, 0f);
        }
        vfxTimeline.duration = burst.lifeSpan;
        vfxTimeline.Play();
    }
}
