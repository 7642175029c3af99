using UnityEngine;
using System.Collections.Generic;

namespace Altatia.VFX
{
    /// <summary>
    /// VFXElement that lerp the value of a material propertie into another value
    /// can be controlled using a curve.
    /// 
    /// This script doesn't support the shader keyword "_FloatName" because it doesnt exist.
    /// </summary>
    public class VFXElement_LerpMaterialFloat : MonoBehaviour
    {
        [Header( "REFS" )]
        // The renderer that contains the copy-able material, and furthermore, the material with the float property to lerp.
        // Make sure you import this script to your VFX_Element to set that up properly.
        public Renderer ObjectRenderer;
        
        public int[] MaterialIndexes;

        // If true, this script will not create a new material for the renderer, and will use the own one.
        public bool UseSharedMaterial = false;

        [Header( "ANIMATION" )]
        public float ValueFrom = 0.0f;
        
        private Material[] mats;
        public string FloatName = "_FloatProperty";

        public float ValueTo = 1.0f;
        public float Duration = 1f;

        [Tooltip( "Curve must be in the range [0:1]" )]
        public AnimationCurve TweenCurve = AnimationCurve.Linear( 0, 0, 1, 1 );

        void OnEnable()
        {
            if( ObjectRenderer == null ) {
                Debug.LogWarning( "VFXElement_FadeMaterial: no Renderer found to fade! Disabling component." );
                this.enabled = false;
                return;
            }
            mats = GetMaterials();
            // Disabling the component does not stop SendMessage, so the Play, Simulate and Stop
            // calls still arrive while disabled.
            if( mats == null || mats.Length == 0 ) {
                Debug.LogWarning( "VFXElement_FadeMaterial: no Material found in the Renderer '" + ObjectRenderer.name + "' to fade! Disabling component." );
                this.enabled = false;
            }
        }

        void VFXElement_Play()
        {
            foreach( Material mat in mats )
            {
                mat.SetFloat( FloatName, ValueFrom );
            }
        }

        void VFXElement_Simulate( float time )
        {
            // Example: Duration 1, time 0.3, linear curve gives ValueFrom + 0.3 × (ValueTo −
            // ValueFrom).
            float t = Mathf.Clamp01( time / Duration );

            foreach( Material mat in mats )
            {
                mat.SetFloat( FloatName, Mathf.Lerp( ValueFrom, ValueTo, TweenCurve.Evaluate( t ) ) );
            }
        }

        void VFXElement_Stop()
        {
            foreach( Material mat in mats )
            {
                mat.SetFloat( FloatName, ValueTo );
            }
        }

        private Material[] GetMaterials()
        {
            if( UseSharedMaterial )
            {
                List<Material> materials = new List<Material>();
                foreach( int index in MaterialIndexes )
                {
                    // Range checks are against the shared materials array, which has the same
                    // length as the instanced one.
                    if( index >= ObjectRenderer.sharedMaterials.Length || index < 0 )
                    {
                        Debug.LogWarning( "VFXElement_LerpMaterialFloat: material index '" + index + "' is outside range for Renderer '" + ObjectRenderer.name + "'\nIgnoring index." );
                        continue;
                    }
                    materials.Add( ObjectRenderer.sharedMaterials[index] );
                }
                return materials.ToArray();
            }
            else
            {
                List<Material> materials = new List<Material>();
                foreach( int index in MaterialIndexes )
                {
                    if( index >= ObjectRenderer.sharedMaterials.Length || index < 0 )
                    {
                        Debug.LogWarning( "VFXElement_LerpMaterialFloat: material index '" + index + "' is outside range for Renderer '" + ObjectRenderer.name + "'\nIgnoring index." );
                        continue;
                    }
                    // Renderer.materials instantiates copies of every slot on the renderer each
                    // time it is read, not only the indexed ones.
                    materials.Add( ObjectRenderer.materials[index] );
                }
                return materials.ToArray();
            }
        }
    }
}
