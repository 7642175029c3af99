/*
 * Each frame, through the base Update, writes inspector values to the projector's material: two
 * colors, two masks in 0–1 and a boost in 1–4, each only when its use flag is on.
 */
using UnityEngine;

public class ProjectorMaterialDissolveAnimator : ProjectorMaterialAnimator
{
    public bool useColorR = false;
    public bool useColorG = false;

    public bool useMaskIn = false;
    public bool useMaskOut = false;

    public bool useBoost = false;

    public Color colorR;
    public Color colorG;

    [Range(0f, 1f)]
    public float maskIn;
    [Range(0f, 1f)]
    public float maskOut;

    [Range(1f, 4f)]
    public float boost;

    /// <summary>
    /// A property whose flag is off keeps whatever value the material already holds; it is not
    /// reset.
    /// </summary>
    public override void Apply()
    {
        if (useColorR)
        {
            proj.material.SetColor("_ColorR", colorR);
        }

        if (useColorG)
        {
            proj.material.SetColor("_ColorG", colorG);
        }

        if (useMaskIn)
        {
            proj.material.SetFloat("_MaskIn", maskIn);
        }

        if (useMaskOut)
        {
            proj.material.SetFloat("_MaskOut", maskOut);
        }

        if (useBoost)
        {
            proj.material.SetFloat("_Boost", boost);
        }
    }
}
