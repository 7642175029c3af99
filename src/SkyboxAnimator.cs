/*
 * Exposes a blend value in 0–1 and a target skybox material, with private fields for a source
 * material and an instance.
 */
using UnityEngine;

public class SkyboxAnimator : MonoBehaviour {

    [Range(0f, 1f)]
    public float lerp;

    public Material lerpToSkybox;
    private Material lerpFromSkybox;

    private Material skyboxInstance;

    private bool instanceMaterialIsCreated;

    public SkyboxAnimator()
    {
    }

    void OnEnable()
    {
    }

    void Update()
    {
    }
}
