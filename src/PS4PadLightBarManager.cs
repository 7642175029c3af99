/*
 * Defines an integer RGB struct with a readable ToString, plus a memberless light-bar singleton.
 */
using UnityEngine;


public struct IntColor
{
    public int r;
    public int g;
    public int b;

    public override string ToString()
    {
        return "Color r:" + r + " g:" + g + " b:" + b;
    }
}


public class PS4PadLightBarManager : UnitySingleton<PS4PadLightBarManager>
{
}
