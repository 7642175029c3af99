/*
 * Copies one local scale or local position component of a bone into a float property on one of a
 * renderer's materials. The bone is resolved once, then the value is read and written every frame.
 * With no bone assigned, the component's own transform is used.
 */
using UnityEngine;

public class BoneToMaterialProperty : MonoBehaviour
{
    public enum PropertyController
    {
        ScaleX, ScaleY, ScaleZ,
        LocalPosX, LocalPosY, LocalPosZ
    }
    [Tooltip("if null, use this.transform")]
    public Transform bone;
    private Transform _bone;
    public PropertyController propertyController;

    public Renderer _renderer;
    public int      _materialID;
    public string   propertyName = "_MyFloatValue";

    void Awake()
    {
        // The bone is chosen only here, so assigning the bone field after Awake has no effect on
        // which transform is read.
        _bone = bone == null ? base.transform : bone.transform;
    }

    void LateUpdate()
    {
        if (_renderer == null) return;

        // This runs in LateUpdate, after Update and animation, so it uses this frame's bone pose;
        // _materialID must be a valid index into the renderer's materials array.
        _renderer.materials[_materialID].SetFloat(propertyName, GetControllerValue());
    }

    public float GetControllerValue()
    {
        // _bone is only null before Awake has run or if the transform was destroyed; in that case
        // 0 is returned.
        if( _bone == null ) return 0;

        switch (propertyController)
        {
            default: return 0;

            case PropertyController.ScaleX: return _bone.localScale.x;
            case PropertyController.ScaleY: return _bone.localScale.y;
            case PropertyController.ScaleZ: return _bone.localScale.z;
            case PropertyController.LocalPosX: return _bone.localPosition.x;
            case PropertyController.LocalPosY: return _bone.localPosition.y;
            case PropertyController.LocalPosZ: return _bone.localPosition.z;
        }
    }   
}
