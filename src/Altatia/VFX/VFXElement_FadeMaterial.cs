using UnityEngine;

namespace Altatia.VFX
{
    // VFX Element that allows you to lerp one color property value between two defined colors over a certain duration.
    public class VFXElement_FadeMaterial : MonoBehaviour
    {
        [Header( "REFS" )]
        // The mesh renderer that contains the copy-able material, and furthermore, the material with the color property to lerp.
        // Make sure you import this script to your VFX_Element to set that up properly.
        public MeshRenderer ObjectRenderer;

        // If true, this script will not create a new material for the renderer, and will use the own one.
        public bool UseSharedMaterial = false;

        private Material mat;

        public string ColorName = "_Color";

        [Header( "ANIMATION" )]
        public Color ColorFrom = Color.black;
        public Color ColorTo = Color.white;
        public float Duration = 1f;

        [Tooltip( "Curve must be in the range [0:1]" )]
        public AnimationCurve TweenCurve = AnimationCurve.Linear( 0, 0, 1, 1 );

        void OnEnable()
        {
            if( ObjectRenderer == null ) {
                Debug.LogWarning( "VFXElement_FadeMaterial: no MeshRenderer found to fade! Disabling component." );
                this.enabled = false;
                return;
            }
            // Without UseSharedMaterial, Renderer.material makes a per-renderer copy, so only this
            // object fades. With it, every user of the asset fades, and the asset change made in
            // the editor persists.
            mat = GetMaterial();
            if( mat == null ) {
                Debug.LogWarning( "VFXElement_FadeMaterial: no Material found in the MeshRenderer '" + ObjectRenderer.name + "' to fade! Disabling component." );
                this.enabled = false;
            }
        }

        // set animation to origin
        void VFXElement_Play()
        {
            mat.SetColor( ColorName, ColorFrom );
        }

        // set animation frame
        void VFXElement_Simulate( float time )
        {
            // Clamped, so times past Duration hold ColorTo. Example: Duration 2, time 0.5 gives t
            // 0.25.
            float t = Mathf.Clamp01( time / Duration );
            mat.SetColor( ColorName, Color.Lerp( ColorFrom, ColorTo, TweenCurve.Evaluate( t ) ) );
        }

        // set animation to target
        void VFXElement_Stop()
        {
            mat.SetColor( ColorName, ColorTo );
        }

        private Material GetMaterial()
        {
            return UseSharedMaterial ? ObjectRenderer.sharedMaterial : ObjectRenderer.material;
        }
    }
}
