/*
 * Base for components that drive a Projector's material. In play mode, Awake gives the projector a
 * new material copied from its current one, and Update calls the overridable Apply each frame
 * while a projector is set.
 */
using UnityEngine;

public abstract class ProjectorMaterialAnimator : MonoBehaviour
{
    public Projector proj;
    [HideInInspector]
    public Material sharedMaterial;

    void Awake()
    {
        if (!Application.isPlaying ) return;

        // Initialize the shared material
        if (sharedMaterial == null && proj != null) 
        {
            sharedMaterial = new Material(proj.material);
            sharedMaterial.CopyPropertiesFromMaterial(proj.material);

            if ( proj != null ) proj.material = sharedMaterial;
        }
    }

    void Update()
    {
        if (!Application.isPlaying ) return;

        if (!proj)
            return;

        Apply();

    }

    virtual public void Apply()
    {

    }
}
