/*
 * Drives the directional blur amount on the PostFxAutoAdd component of this GameObject from effect
 * time. OnEnable writes the curve's value at 0. Each VFXElement_Simulate message divides time by
 * Duration, clamps it, samples AmountCurve there and scales the result by AmountMax.
 */
using UnityEngine;
using VFX;

namespace Altatia.VFX.PostFXElements
{
    /// <summary>
    /// VFXElement that update the value of a DirectionalBlur
    /// </summary>
    [RequireComponent( typeof( PostFxAutoAdd ) )]
    public class VFXElement_PostFX_DirectionalBlur : MonoBehaviour
    {
        private PostFxAutoAdd PFXAA;

        public float Duration = 1.0f;
        public float AmountMax = 0.5f;

        [Tooltip( "Curve must be in the range [0:1]" )]
        public AnimationCurve AmountCurve = AnimationCurve.Linear( 0, 1, 1, 0 );
        
        void OnEnable()
        {
            GetDirectionalBlur();
            if( PFXAA != null ) {
                PFXAA.cc_directionalblur_amount = AmountCurve.Evaluate( 0f ) * AmountMax;
            }
        }

        void VFXElement_Simulate( float time )
        {
            // A missing reference is looked up again, but this call writes nothing; the value is
            // applied on the next call.
            if( PFXAA == null ) {
                GetDirectionalBlur();
                return;
            }
            float t = Mathf.Clamp01( time / Duration );
            PFXAA.cc_directionalblur_amount = AmountCurve.Evaluate( t ) * AmountMax;
        }

        void GetDirectionalBlur()
        {
            PFXAA = GetComponent<PostFxAutoAdd>();
        }
    }
}
