/*
 * Posts the grab-success or grab-fail sound event on this object through SoundManager.
 */
using UnityEngine;

public class GrabSFXHandler : MonoBehaviour
{
    public AkEventReference _grabSuccessSFX;
    public AkEventReference _grabFailSFX;

    public void OnGrabSuccess() {
        UnitySingleton<SoundManager>.Instance.PostEvent(_grabSuccessSFX, gameObject);
    }

    public void OnGrabFail() {
        UnitySingleton<SoundManager>.Instance.PostEvent(_grabFailSFX, gameObject);
    }
}
