/*
 * Drives both the RGB split amount and its angle on the PostFxAutoAdd component of this GameObject
 * from effect time. OnEnable applies the values the curves give at 0. Each VFXElement_Simulate
 * message samples both curves at the same clamped time over Duration.
 */
using UnityEngine;
using VFX;

namespace Altatia.VFX.PostFXElements
{
    /// <summary>
    /// VFXElement that update the values of RGBSplit
    /// </summary>
    [RequireComponent( typeof( PostFxAutoAdd ) )]
    public class VFXElement_PostFX_RGBSplit : MonoBehaviour
    {
        private PostFxAutoAdd PFXAA;

        public float Duration = 1.0f;
        public float AmountMax = 0.5f;

        [Tooltip( "Curve must be in the range [0:1]" )]
        public AnimationCurve AmountCurve = AnimationCurve.Linear( 0, 1, 1, 0 );

        public float AngleMin = 0f;
        public float AngleMax = 360f;

        public AnimationCurve AngleCurve = AnimationCurve.Linear( 0, 1, 1, 0 );

        void OnEnable()
        {
            GetRGBSplit();
            if( PFXAA != null ) {
                PFXAA.cc_rgbSplit_amount = AmountCurve.Evaluate( 0f ) * AmountMax;
                PFXAA.cc_rgbSplit_angle = Mathf.Lerp( AngleMin, AngleMax, AngleCurve.Evaluate( 0f ) );
            }
        }

        void VFXElement_Simulate( float time )
        {
            if( PFXAA == null ) {
                GetRGBSplit();
                // Returns after a fresh lookup, so the first call after a missing reference
                // changes nothing.
                return;
            }
            float t = Mathf.Clamp01( time / Duration );
            PFXAA.cc_rgbSplit_amount = AmountCurve.Evaluate( t ) * AmountMax;
            // The angle curve picks a point between AngleMin and AngleMax instead of scaling. With
            // the default limits and t 0.25, the default curve gives 0.75, so the angle is 270.
            PFXAA.cc_rgbSplit_angle = Mathf.Lerp( AngleMin, AngleMax, AngleCurve.Evaluate( t ) );
        }

        void GetRGBSplit()
        {
            PFXAA = GetComponent<PostFxAutoAdd>();
        }
    }
}
