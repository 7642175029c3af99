/*
 * Plays a ParticleSystem from an outside time value instead of its own clock. Awake turns off
 * play-on-awake and draws a seed. Each VFXElement_Simulate message maps time through TimelineCurve
 * and simulates the system to that point. VFXElement_Stop clears the particles.
 */
using UnityEngine;

namespace Altatia.VFX
{
    /// <summary>
    /// A timeline driven particle system.
    /// </summary>
    [RequireComponent( typeof( ParticleSystem ) )]
    public class VFXElement_CustomTimelineParticle : MonoBehaviour
    {
        // cached components
        private ParticleSystem _particleSystem;
        /// <summary>
        /// Fetches the ParticleSystem on first access and reuses it afterwards.
        /// </summary>
        private ParticleSystem pSystem
        {
            get
            {
                if( _particleSystem == null )
                {
                    _particleSystem = GetComponent<ParticleSystem>();
                }
                return _particleSystem;
            }
        }

        [Tooltip( "Curve must be in the range [0:1]" )]
        public AnimationCurve TimelineCurve = AnimationCurve.Linear( 0, 1, 1, 0 );

        public float Duration = 1.0f;
        void Awake()
        {
            pSystem.playOnAwake = false;
            // Random.Range with ints excludes the upper bound, so the seed lies between 1 and
            // 99998.
            pSystem.randomSeed = ( uint )Random.Range( 1, 99999 );
        }

        void VFXElement_Simulate( float time )
        {
            ParticleSystem.EmissionModule emission = _particleSystem.emission;
            emission.enabled = true;
            // Time is not clamped here, so once time exceeds Duration the curve is sampled past 1.
            _particleSystem.Simulate(TimelineCurve.Evaluate(time / Duration));
        }

        void VFXElement_Stop()
        {
            pSystem.Clear();
        }
    }
}
