/*
 * Each execution steps the render texture resolution up one stage through p540, p720, p900, p1080,
 * custom, none and back to p540, in the game or the main menu.
 */
using UnityEngine;

public class Increase3DResolution : DebugCommand
{
    public Increase3DResolution() : base(4000 /* Prio */, KeyCode.Keypad1 /*Key*/) { }

    public override string GetDisplayName()
    {
        return string.Format("Increase 3D Resolution");
    }

    public override void Execute()
    {
        RenderTextureManager.Resolution = GetNextResolution();
    }

    private RenderTextureResolution GetNextResolution()
    {
        switch (RenderTextureManager.Resolution)
        {
            case RenderTextureResolution.p540: return RenderTextureResolution.p720;
            case RenderTextureResolution.p720: return RenderTextureResolution.p900;
            case RenderTextureResolution.p900: return RenderTextureResolution.p1080;
            case RenderTextureResolution.p1080: return RenderTextureResolution.custom;
            case RenderTextureResolution.custom: return RenderTextureResolution.none;
            case RenderTextureResolution.none: return RenderTextureResolution.p540;
        }

        // Any value outside the listed cases restarts the cycle at p540. For example, from p1080
        // one execution gives custom, and a second gives none.
        return RenderTextureResolution.p540;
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
