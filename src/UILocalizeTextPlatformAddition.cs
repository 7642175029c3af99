/*
 * On the Windows player or Windows editor, with the Windows bit set in its mask, appends a suffix
 * to the sibling UILocalizeText's ID and refreshes that text once in Awake. On other platforms it
 * does nothing.
 */
using UnityEngine;

public class UILocalizeTextPlatformAddition : MonoBehaviour
{
    [BitMask(typeof(PlatformMask))]
    public PlatformMask _platformMask;

    public string _platformAddition;

    UILocalizeText _loc;

    void Awake()
    {
        _loc = GetComponent<UILocalizeText>();

        if (_loc != null && (_platformMask & PlatformMask.Windows) != 0
            && (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor))
        {
            _loc.ChangeID(_loc._id + _platformAddition);
        }
    }
}
