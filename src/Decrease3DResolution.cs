/*
 * Each execution steps the render texture resolution down one stage through the cycle custom,
 * p1080, p900, p720, p540, none and back to custom, in the game or the main menu. This is the same
 * cycle Increase3DResolution walks, in reverse.
 */
using UnityEngine;

public class Decrease3DResolution : DebugCommand
{
    public Decrease3DResolution() : base(4000 /* Prio */, KeyCode.Keypad2 /*Key*/) { }

    public override string GetDisplayName()
    {
        return string.Format("Decrease 3D Resolution");

    }

    public override void Execute()
    {
        RenderTextureManager.Resolution = GetNextResolution();
    }

    private RenderTextureResolution GetNextResolution()
    {
        switch (RenderTextureManager.Resolution)
        {
            case RenderTextureResolution.p540: return RenderTextureResolution.none;
            case RenderTextureResolution.p720: return RenderTextureResolution.p540;
            case RenderTextureResolution.p900: return RenderTextureResolution.p720;
            case RenderTextureResolution.p1080: return RenderTextureResolution.p900;
            case RenderTextureResolution.custom: return RenderTextureResolution.p1080;
            case RenderTextureResolution.none: return RenderTextureResolution.custom;
        }

        // Any value outside the listed cases falls back to custom. For example, from p720 one
        // execution gives p540, and a second gives none.
        return RenderTextureResolution.custom;
    }

    public override bool Bindable()
    {
        return true;
    }

    public override DebugState AvailableState()
    {
        return DebugState.InGame | DebugState.MainMenu;
    }
}
