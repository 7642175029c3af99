using UnityEngine;

/// <summary>
/// Camera depth of field: focus on focalTransform, blur set by aperture (focalSign picks the side of
/// the focal plane that blurs), up to maxBlurSize.
/// </summary>
public class DepthOfFieldDuels : MonoBehaviour
{
    public Transform focalTransform;
    public float aperture = 0.5f;
    public float focalSign = 1f;
    public float maxBlurSize = 2f;
}
