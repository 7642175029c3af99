/*
 * Wraps a MaterialPropertyBlock for this object's renderer so other components can write values
 * into it by property ID and then apply it. Callers resolve IDs with GetPropertyID, fill the block
 * through the Set methods, and finish with Apply.
 */
using UnityEngine;

[AddComponentMenu("Materials Properties/MaterialPropertyBlock Instance")]
public class MaterialPropertyBlockInstance : MonoBehaviour
{
    [HideInInspector]
    public MaterialPropertyBlock _mpb;
    [HideInInspector]
    public Renderer _renderer;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Reset runs when the component is added or reset in the editor, so the renderer and block are
    /// filled in before play mode.
    /// </summary>
    void Reset()
    {
        Init();
    }

    public void Init()
    {
        _renderer = GetComponent<Renderer>();
        _mpb = new MaterialPropertyBlock();
    }

    public int GetPropertyID(string name, MonoBehaviour mb)
    {
        // When a lookup fails, -1000 is returned and the calling component passed as the second
        // argument is switched off, so one bad name disables that whole component.
        if (_renderer == null)
        {
            Debug.LogWarning("Can't find renderer of " + GetType(), gameObject);
            mb.enabled = false;
            return -1000;
        }

        // Only sharedMaterial, the renderer's first material, is checked; a property that exists
        // only on other material slots is reported as missing.
        if (_renderer.sharedMaterial.HasProperty(name) == false)
        {
            Debug.LogWarning("Can't find material property : "+ name +". Disable component "+mb.GetType(), mb.gameObject);
            mb.enabled = false;
            return -1000;
        }

        return Shader.PropertyToID(name);
    }

    public void Clear()
    {
        // Awake does not run in edit mode for this class, so an editor caller may reach here with
        // no block yet; one is created on demand.
        if (_mpb == null)
        {
            _mpb = new MaterialPropertyBlock();
        }
        _mpb.Clear();
    }

    public void SetFloat(int nameID, float value)
    {
        _mpb.SetFloat(nameID, value);
    }
    public void SetColor(int nameID, Color value)
    {
        _mpb.SetColor(nameID, value);
    }
    public void SetVector(int nameID, Vector4 value)
    {
        _mpb.SetVector(nameID, value);
    }
    public void SetTexture(int nameID, Texture value)
    {
        _mpb.SetTexture(nameID, value);
    }
    public void SetMatrix(int nameID, Matrix4x4 value)
    {
        _mpb.SetMatrix(nameID, value);
    }

    public void Apply()
    {
        _renderer.SetPropertyBlock(_mpb);
    }
}
