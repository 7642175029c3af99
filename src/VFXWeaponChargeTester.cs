/*
 * Pushes its inspector width, color and phase into the assigned VFXWeaponCharge every frame; the
 * setters skip values that have not changed.
 */
using UnityEngine;

public class VFXWeaponChargeTester : MonoBehaviour
{

		public VFXWeaponCharge charge;

		[ Range(0f,1f) ]
		public float chargeValue;
		public Color chargeColor = Color.cyan;
		public float chargeWidth = 1f;


		private void Update()
		{
				if (charge == null)
						return;

				charge.SetWidth(chargeWidth);
				charge.SetColor(chargeColor);
				charge.SetChargePhase(chargeValue);
		}
}
