using UnityEngine;

/// <summary>
/// Angular wave ring (a VFXWave of type AngularWave) whose colour can be set per shot.
/// </summary>
public class VFXAngularWave : VFXWave
{
    public Color defaultColor = Color.white;

    public void SetColor(Color color)
    {
        ringController.quad.sharedMaterial.SetColor("_Color", color);
    }
}
