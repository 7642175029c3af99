// Stand-in for the Standard Assets water (the parts not copied into the game): the water's shared material and the
// reflection that tiles ask for while they are drawn; nothing is rendered here.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
    public Material sharedMaterial;

    /// <summary>Called by each tile about to be drawn by the camera.</summary>
    public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
}

public class PlanarReflection : MonoBehaviour
{
    /// <summary>Called by each tile about to be drawn by the camera; the reflection would be rendered for it.</summary>
    public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
}
