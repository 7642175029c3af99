/*
 * Holds a level diorama's scene name, skybox and lighting settings, with inspector ranges on the
 * intensities and bounce count, plus per-console render texture resolutions.
 */
using UnityEngine;

public class LevelDioramaData : ScriptableObject
{
    public string           dioramaScene;
    public Material         _skybox;
    [Range(0,8)]
    public float            _ambiantIntensity = 1f;
    [Range(0f, 1f)]
    public float            _reflectionIntensity = 1f;
    [Range(1,5)]
    public int              _reflectionBounces = 1;

    // Resolutions for each platform
    public RenderTextureResolution resolutionPs4;
    public RenderTextureResolution resolutionXboxOne;
}
