/*
 * Trigger volume that tells SfxFootstepAreaManager when a gameplay owner enters or leaves its
 * surface. It counts colliders per owner so that an owner with several colliders enters and exits
 * only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SfxFootstepArea : MonoBehaviour
{
    public AkSwitchReference _surface;
    int _count;
    readonly Dictionary<GameObject, int> _ownerCounts = new Dictionary<GameObject, int>();

    void OnTriggerEnter(Collider enter)
    {
        GameObject gameObjOwner = Helper.GetGameplayObjectOwner(enter.gameObject);
        int ownerCount;
        _ownerCounts.TryGetValue(gameObjOwner, out ownerCount);
        // Example: two colliders of one owner enter, and the first calls EnterArea and raises the
        // count to 1, the second to 2. Leaving brings the count to 1 and then to 0, when ExitArea
        // runs and the entry is removed.
        if (ownerCount == 0)
        {
            UnitySingleton<SfxFootstepAreaManager>.Instance.EnterArea(gameObjOwner, this);
        }
        _ownerCounts[gameObjOwner] = ownerCount + 1;
        _count++;
    }

    void OnTriggerExit(Collider exit)
    {
        _count--;
        GameObject gameObjOwner = Helper.GetGameplayObjectOwner(exit.gameObject);
        int ownerCount;
        _ownerCounts.TryGetValue(gameObjOwner, out ownerCount);
        ownerCount--;
        if (ownerCount == 0)
        {
            _ownerCounts.Remove(gameObjOwner);
            UnitySingleton<SfxFootstepAreaManager>.Instance.ExitArea(gameObjOwner, this);
        }
        else
        {
            _ownerCounts[gameObjOwner] = ownerCount;
        }
    }
}
