/*
 * Runs a weapon charge glow from three particle systems and a center object, driven by three
 * inputs: phase 0..1, width and color. Each setter ignores an unchanged value, stores the new one
 * and reapplies sizes or colors. The phase setter also starts or stops emission, raising
 * StartCharge when leaving 0 and EndCharge when returning to 0. Awake caches emission modules,
 * applies startColor and moves the phase to 1 and then 0, so the effect begins idle with both
 * phase fields at 0.
 */
using UnityEngine;
using System;

public class VFXWeaponCharge : MonoBehaviour
{
		#region Variables

		private float chargeWidth;
		private Color chargeColor;

		public GameObject center;
		public ParticleSystem innerGlowParticles;
		public ParticleSystem outerGlowParticles;
		public ParticleSystem collapsingParticles;

		private ParticleSystem.EmissionModule innerGlowEmission;
		private ParticleSystem.EmissionModule outerGlowEmission;
		private ParticleSystem.EmissionModule collapsingEmission;

		public Color startColor = Color.cyan;

		#endregion

		#region Parameters

		/// <summary>
		/// Starts at 0.5 so both SetCharge calls in Awake count as changes; lastChargePhase follows
		/// chargePhase after each change so crossings of 0 can be detected.
		/// </summary>
		private float chargePhase = 0.5f;
		private float lastChargePhase = 0.5f;

		#endregion

		#region Event Functions

		private void Awake()
		{
				GetEmissionModules();

				SetColor( startColor );
				// Going to 1 and then 0 leaves the phase at 0 with emission off; the drop to 0
				// raises EndCharge for any subscriber already attached.
				SetCharge( true );
				SetCharge( false );
		}

		private void GetEmissionModules()
		{
				innerGlowEmission = innerGlowParticles.emission;
				outerGlowEmission = outerGlowParticles.emission;
				collapsingEmission = collapsingParticles.emission;
		}

		#endregion

		public void SetCharge( bool value )
		{
				if (value)
						SetChargePhase( 1f );
				else
						SetChargePhase( 0f );
		}

		public void SetChargePhase( float value )
		{
				value = Mathf.Clamp01( value );

				// Exact equality check, so repeated calls with the same value do no work.
				if (value == chargePhase)
						return;

				chargePhase = value;

				if (lastChargePhase != chargePhase) {
						// Only crossings of exactly 0 raise events: 0 to 0.3 raises StartCharge,
						// 0.3 to 0.7 raises nothing, and 0.7 to 0 raises EndCharge.
						if (chargePhase > 0 && lastChargePhase == 0) {
								if (StartCharge != null)
										StartCharge();
						}

						if (chargePhase == 0 && lastChargePhase > 0) {
								if (EndCharge != null)
										EndCharge();
						}

						lastChargePhase = chargePhase;
				}

				if (!innerGlowParticles || !outerGlowParticles || !collapsingParticles)
						return;

				// Handles are re-read before their enabled state is checked below.
				GetEmissionModules();			

				// Play is called when charging resumes from the off state, detected by the
				// collapsing emission being disabled.
				if (chargePhase > 0 && !collapsingEmission.enabled) {
						collapsingParticles.Play();
						innerGlowParticles.Play();
						outerGlowParticles.Play();
				}

				if (chargePhase == 0) {
						collapsingEmission.enabled = false;
						innerGlowEmission.enabled = false;
						outerGlowEmission.enabled = false;
				} else if (chargePhase < 1) {
						collapsingEmission.enabled = true;
						innerGlowEmission.enabled = true;
						// Sizes scale with width and phase. Width 1 at phase 0.5 gives inner 1,
						// outer 3 and collapsing 0.25; at phase 1 the inner factor rises from 2 to
						// 3, giving 3, 6 and 0.5.
						innerGlowParticles.startSize = chargeWidth * ( chargePhase < 1 ? 2 : 3 ) * chargePhase;                       
						outerGlowEmission.enabled = true;
						outerGlowParticles.startSize = chargeWidth * 6 * chargePhase;
						collapsingParticles.startSize = chargeWidth * 0.5f * chargePhase;
				} else {
						collapsingEmission.enabled = true;
						innerGlowEmission.enabled = true;
						innerGlowParticles.startSize = chargeWidth * ( chargePhase < 1 ? 2 : 3 ) * chargePhase;                      
						outerGlowEmission.enabled = true;
						outerGlowParticles.startSize = chargeWidth * 6 * chargePhase;
						collapsingParticles.startSize = chargeWidth * 0.5f * chargePhase;
				}
		}

		public void SetColor( Color color )
		{
				// chargeColor starts at the default Color, so a first call with that same value
				// changes nothing.
				if (color == chargeColor)
						return;

				chargeColor = color;

				if (!innerGlowParticles || !outerGlowParticles || !collapsingParticles)
						return;

				// The inner glow adds half of white without clamping, so cyan (0,1,1,1) becomes
				// (0.5,1.5,1.5,1.5).
				innerGlowParticles.startColor = ( chargeColor + Color.white * 0.5f );
				outerGlowParticles.startColor = chargeColor;
				collapsingParticles.startColor = chargeColor;
		}

		public void SetWidth( float value )
		{
				// Negative widths become 0. chargeWidth starts at 0, so all sizes stay 0 until a
				// positive width is set.
				value = Mathf.Max( 0 , value );

				if (value == chargeWidth)
						return;

				chargeWidth = value;

				if (!innerGlowParticles || !outerGlowParticles || !collapsingParticles || !center)
						return;

				// The center scale is twice the width, so width 1 gives scale 2. Particle sizes
				// use the current phase and are 0 while idle.
				center.transform.localScale = Vector3.one * 2 * chargeWidth;
				innerGlowParticles.startSize = chargeWidth * ( chargePhase < 1 ? 2 : 3 ) * chargePhase;
				outerGlowParticles.startSize = chargeWidth * 6 * chargePhase;
				collapsingParticles.startSize = chargeWidth * 0.5f * chargePhase;
		}

		/// <summary>
		/// Raised from SetChargePhase on moves away from, and back to, exactly 0.
		/// </summary>
		public event Action StartCharge;
		public event Action EndCharge;

}
