/*
 * Forwards inspector values to a VFXLaserFlare each frame: beam length and end size always, colour
 * and phase only in play mode. In edit mode, Awake replaces the beam's shared material with a
 * copy, and disabling resets the phase to zero.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXLaserFlareAnimator : MonoBehaviour
{
    public VFXLaserFlare vfxLaserFlare;

    public float beamLength;
    public float beamEndSize;
    public Color color;
    [Range(0f, 1f)]
    public float phase;

    private Material refMat;
    private Material clonedMat;



    private void InstanceMaterialForEditMode()
    {
        // Runs only once per instance, because an existing copy returns early.
        if (clonedMat)
            return;

        refMat = vfxLaserFlare.beam.renderer.sharedMaterial;
        clonedMat = new Material(refMat);
        clonedMat.name = refMat.name + "_clone";
        // Later changes through sharedMaterial now reach the copy rather than the referenced
        // material.
        vfxLaserFlare.beam.renderer.sharedMaterial = clonedMat;
    }


    void Awake()
    {
        if (!Application.isPlaying && vfxLaserFlare)
            InstanceMaterialForEditMode();
    }

    void OnDisable()
    {
        if (!vfxLaserFlare)
            return;

        vfxLaserFlare.SetPhase(0f);
    }

    void Update()
    {
        if (!vfxLaserFlare)
            return;

        vfxLaserFlare.SetBeamLength(beamLength);
        vfxLaserFlare.SetBeamEndSize(beamEndSize);

        if (Application.isPlaying)
        {
            vfxLaserFlare.SetColor(color);
            vfxLaserFlare.SetPhase(phase);
        }
    }
}
