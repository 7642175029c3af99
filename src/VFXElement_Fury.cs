/*
 * Drives the lerp value of the scene's FuryManager singleton from effect time. OnEnable writes the
 * curve's start value. Each VFXElement_Simulate writes AmountCurve at clamped time over Duration,
 * times AmountMax. OnDisable writes the start value again only when initOnStop is set. Every entry
 * point does nothing when no FuryManager instance exists.
 */
using UnityEngine;

/// <summary>
/// VFXElement that updates the FuryManager in the scene.
/// </summary>
public class VFXElement_Fury : MonoBehaviour
{
    public bool initOnStop = false;

    public float Duration = 1f;
    public float AmountMax = 1f;

    [Tooltip( "Curve must be in the range [0:1]" )]
    public AnimationCurve AmountCurve = AnimationCurve.Linear( 0,1,1,0 );

    void OnEnable()
    {
        if( UnitySingleton<FuryManager>.Instance == null ) {
            return;
        }
        UnitySingleton<FuryManager>.Instance.SetFuryLerp( AmountCurve.Evaluate( 0f ) * AmountMax );
    }

    void OnDisable()
    {
        if( UnitySingleton<FuryManager>.Instance == null ) {
            return;
        }
        if( initOnStop )
        {
            UnitySingleton<FuryManager>.Instance.SetFuryLerp( AmountCurve.Evaluate( 0f ) * AmountMax );
        }
    }

    void VFXElement_Simulate( float time )
    {
        if( UnitySingleton<FuryManager>.Instance == null ) {
            return;
        }

        // With Duration 2, time 0.5 and the default curve, value is 0.25, so the lerp set is 0.75
        // * AmountMax.
        float value = Mathf.Clamp01( time / Duration );
        UnitySingleton<FuryManager>.Instance.SetFuryLerp( AmountCurve.Evaluate( value ) * AmountMax);
    }
}
