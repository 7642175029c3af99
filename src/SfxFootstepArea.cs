using UnityEngine;

public class SfxFootstepArea : MonoBehaviour
{
    public AkSwitchReference _surface;
    /// <summary>
    /// Counts overlapping colliders, so an owner with several colliders enters on the first and
    /// exits on the last.
    /// </summary>
    int _count;

    void OnTriggerEnter(Collider enter)
    {
        if (_count == 0)
        {
            GameObject gameObjOwner = Helper.GetGameplayObjectOwner(enter.gameObject);
            UnitySingleton<SfxFootstepAreaManager>.Instance.EnterArea(gameObjOwner, this);
        }
        _count++;
    }

    void OnTriggerExit(Collider exit)
    {
        _count--;
        if (_count == 0)
        {
            GameObject gameObjOwner = Helper.GetGameplayObjectOwner(exit.gameObject);
            UnitySingleton<SfxFootstepAreaManager>.Instance.ExitArea(gameObjOwner, this);
        }
    }
}
