/*
 * Pushes a list of float, color, vector and texture values into the MaterialPropertyBlockInstance
 * on the same object, and runs in the editor as well. Start builds the block once. With
 * runtimeUpdate set, Update rebuilds it every frame, so edits to the array show up live.
 */
using UnityEngine;

[RequireComponent(typeof(MaterialPropertyBlockInstance))]
[ExecuteInEditMode]
[AddComponentMenu("Materials Properties/Material Properties Tweaker")]
public class MaterialPropertiesTweaker : MonoBehaviour
{
    private MaterialPropertyBlockInstance _mpbi;
    public bool runtimeUpdate; 
    public MaterialPropertyPair[] properties;

    /// <summary>
    /// The order matters: IDs are resolved first because SetProperties writes by nameID; Clear
    /// removes values for entries no longer in the array; Apply then hands the block to the
    /// renderer.
    /// </summary>
    void Init()
    {
        _mpbi = GetComponent<MaterialPropertyBlockInstance>();

        GetPropertiesID();

        _mpbi.Clear();
        SetProperties();
        _mpbi.Apply();
    }
    void GetPropertiesID()
    {
        if (properties == null || properties.Length < 1) return;

        for (int i = 0; i < properties.Length; i++)
        {
            // if the property can't be found, its id is -1000 and this component gets disabled
            properties[i].nameID = _mpbi.GetPropertyID(properties[i].name, this);
        }
    }
    void SetProperties()
    {
        if (properties == null || properties.Length < 1) return;

        for (int i = 0; i < properties.Length; i++)
        {
            // An entry whose name was not found keeps the -1000 ID, but the loop still writes it;
            // the component has already been disabled by the ID lookup.
            switch (properties[i].type)
            {
                case MaterialPropertyPair.Type.Float:
                    _mpbi.SetFloat(properties[i].nameID, properties[i].floatValue);
                    break;

                case MaterialPropertyPair.Type.Color:
                    _mpbi.SetColor(properties[i].nameID, properties[i].colorValue);
                    break;

                case MaterialPropertyPair.Type.Vector:
                    _mpbi.SetVector(properties[i].nameID, properties[i].vectorValue);
                    break;
                
                case MaterialPropertyPair.Type.Texture:
                    _mpbi.SetTexture(properties[i].nameID, properties[i].textureValue);
                    break;
            }
        }
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
        // Each frame repeats the full Init, including the GetComponent call and the material
        // property checks.
        if (runtimeUpdate) Init();
    }

    void OnDisable() { }
}
