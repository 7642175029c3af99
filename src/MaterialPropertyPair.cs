/*
 * A serializable entry naming one shader property, its value type and a value slot for each
 * supported type. The slot that gets used is chosen by type.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialPropertyPair
{
    public enum Type
    {
        Float,
        Color,
        Vector,
        Texture
    }

    [HideInInspector]
    public int      nameID;
    public Type     type;
    public string   name = "_PropertyName";

    public float    floatValue;
    public Color    colorValue;
    /// <summary>
    /// Unity does not serialize properties, so the vector is kept in the four float fields below,
    /// and this property converts to and from them.
    /// </summary>
    public Vector4  vectorValue 
    {  
        get { return new Vector4(vectorValueX, vectorValueY, vectorValueZ, vectorValueW); }
        set 
        {
            vectorValueX = value.x;
            vectorValueY = value.y;
            vectorValueZ = value.z;
            vectorValueW = value.w;
        }
    }
    public Texture  textureValue;

    public float vectorValueX, vectorValueY, vectorValueZ, vectorValueW;

    /// <summary>
    /// Only type, name and floatValue are set; color, vector and texture keep their default values.
    /// </summary>
    public MaterialPropertyPair(
        Type _type,
        string _name,
        float _floatValue)
    {
        type    = _type;
        name    = _name;
        floatValue = _floatValue;
    }
}
