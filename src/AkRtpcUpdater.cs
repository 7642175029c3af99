/*
 * Drives a Wwise RTPC on this object from an owner's update channel, chosen by eventID, and
 * subscribes only while enabled.
 */
using UnityEngine;

public class AkRtpcUpdater : MonoBehaviour
{
    public GameplayObjectOwner owner;
    public int eventID;
    public AkRTPCReference rtpc;
    public float min = 0;
    public float max = 1;

	void OnEnable()
    {
        if (owner != null && eventID != 0)
        {
            owner.SubscribeToUpdate(eventID, UpdateRTPC);
        }
	}

    void OnDisable()
    {
        if (owner != null && eventID != 0)
        {
            owner.UnsubscribeToUpdate(eventID, UpdateRTPC);
        }
    }

    /// <summary>
    /// Mathf.Lerp clamps value to 0..1, so with min 10 and max 50 an input of 0.5 sends 30 and an
    /// input of 2 sends 50.
    /// </summary>
    public void UpdateRTPC(float value)
    {
        UnitySingleton<SoundManager>.Instance.SetRTPC(rtpc.ID, Mathf.Lerp(min, max, value), gameObject, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
    }
}
