/*
 * Holds a MaterialPropertyBlock that writes the main color, the ground color and the ground
 * gradient range onto a renderer without changing its shared material.
 */
using System;
using UnityEngine;

[Serializable]
public class GateMPB
{
    private MaterialPropertyBlock _mpb;

    private int mainColorNameID;
    private int groundColorNameID;
    private int groundMinNameID;
    private int groundMaxNameID;

    public GateMPB()
    {
    }

    /// <summary>
    /// Reads the renderer's current block and then clears it, so earlier per-renderer overrides are
    /// dropped and only these four values remain; the block object is created once and reused on
    /// later calls.
    /// </summary>
    public void Init(Renderer renderer, Color mainColor, Color groundColor, float groundMin, float groundMax)
    {
        if (_mpb == null)
        {
            _mpb = new MaterialPropertyBlock();
        }

        renderer.GetPropertyBlock(_mpb);

        GetPropertiesID();

        _mpb.Clear();

        _mpb.SetColor(mainColorNameID, mainColor);
        _mpb.SetColor(groundColorNameID, groundColor);
        _mpb.SetFloat(groundMinNameID, groundMin);
        _mpb.SetFloat(groundMaxNameID, groundMax);

        renderer.SetPropertyBlock(_mpb);
    }

    /// <summary>
    /// Name lookups run again on every Init, which yields the same IDs each time.
    /// </summary>
    private void GetPropertiesID()
    {
        mainColorNameID = Shader.PropertyToID("_Color");
        groundColorNameID = Shader.PropertyToID("_GroundColor");
        groundMinNameID = Shader.PropertyToID("_GroundMin");
        groundMaxNameID = Shader.PropertyToID("_GroundMax");
    }
}
