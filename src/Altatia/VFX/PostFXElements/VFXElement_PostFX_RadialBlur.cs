/*
 * Drives the radial blur amount on the PostFxAutoAdd component of this GameObject. It writes the
 * curve's start value on enable, then the curve value at time over Duration on each
 * VFXElement_Simulate message.
 */
using UnityEngine;
using VFX;

namespace Altatia.VFX.PostFXElements
{
    /// <summary>
    /// VFXElement that update the value of a RadialBlur
    /// </summary>
    [RequireComponent( typeof( PostFxAutoAdd ) )]
    public class VFXElement_PostFX_RadialBlur : MonoBehaviour
    {
        private PostFxAutoAdd PFXAA;

        public float Duration = 1.0f;
        public float AmountMax = 0.5f;

        [Tooltip( "Curve must be in the range [0:1]" )]
        public AnimationCurve AmountCurve = AnimationCurve.Linear( 0,1,1,0 );
        
        void OnEnable()
        {
            GetRadialBlur();
            if( PFXAA != null ) {
                PFXAA.cc_radialblur_amount = AmountCurve.Evaluate( 0f ) * AmountMax;
            }
        }

        void VFXElement_Simulate( float time )
        {
            if( PFXAA == null ) {
                GetRadialBlur();
                return;
            }
            // With Duration 2 and time 0.5, t is 0.25. The default curve falls from 1 to 0, so the
            // amount is 0.75 * AmountMax, and any time past Duration holds at the curve's end
            // value.
            float t = Mathf.Clamp01( time / Duration );
            PFXAA.cc_radialblur_amount = AmountCurve.Evaluate( t ) * AmountMax;
        }

        void GetRadialBlur()
        {
            PFXAA = GetComponent<PostFxAutoAdd>();
        }
    }
}
