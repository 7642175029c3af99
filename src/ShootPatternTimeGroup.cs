/*
 * Time group that reports "FireGroup" as its function name and bundles shootables and specials.
 */
using UnityEngine;

public class ShootPatternTimeGroup : AnimationEventInfo
{

    public ShootableInfo[] shootables;
    public SpecialShootInfo[] specials;

    public override string GetFunctionName()
    {
        return "FireGroup";
    }
}
