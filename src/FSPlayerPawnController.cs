/*
 * Gives the player pawn an optional laser for charged shots and makes instant shots alternate
 * between two muzzles. If no laser is assigned, ChargedShoot falls back to the base version.
 * laser.enabled acts as a shared flag: while it is set, InstantShoot does nothing, aim turning is
 * capped at laserMaxAimTurnSpeed, and ShootContinuousEnd clears it by calling Disable.
 */
using UnityEngine;

public class FSPlayerPawnController : PlayerPawnController
{
	[HeaderAttribute("Laser (Charged Shot)"), Space]
	public Laser laser;
	public float laserWidth = 2.5f;
	public float laserLength = 75f;
	public float laserLifeTime = 3f;

	public float laserMaxAimTurnSpeed = 90f;


	Transform alternateGunLocator { get; set; }
	bool gunSide { get; set; }

	public override void Awake ()
	{
		base.Awake ();
		alternateGunLocator = Helper.FindTransform (playerPawn.model.transform, NORRELIAStrings.locatorGunMuzzleL);
	}

	protected override void ChargedShoot (Vector3 direction, float chargeRatio)
	{
		if (laser == null)
		{
			base.ChargedShoot (direction, chargeRatio);
		}
		else
		{
			// Lifetime grows linearly with charge: with the default of 3 and a chargeRatio of 0.5,
			// Init receives 1.5.
			float lifeTimeAtMaxCharge = laserLifeTime *  chargeRatio;
			laser.transform.position = gunLocator.position;
			laser.transform.forward = direction;
			laser.enabled = true;
			laser.Init (laserWidth, laserLength, lifeTimeAtMaxCharge, true, pawn, null);
            laser.Trigger();
		}
	}

	protected override void InstantShoot (Vector3 direction)
	{
		if (laser != null) 
		{
			if (laser.enabled)
				return;
		}

		base.InstantShoot (direction);
	}

	protected override Transform GetCurrentInstantShootGunLocator ()
	{
		// gunSide starts false, so the first call returns the left-muzzle locator found in Awake,
		// the second returns gunLocator, and the pattern repeats.
		gunSide = !gunSide;
		return gunSide ? alternateGunLocator : gunLocator;
	}

	public override bool IsLaserEnabled ()
	{
		return laser == null ? false : laser.enabled;
	}

	protected override string GetGunLocatorName ()
	{
		return NORRELIAStrings.locatorGunMuzzleR;
	}

	protected override float GetMaxAimTurnSpeed ()
	{
		if (laser != null) 
		{
			if (laser.enabled)
				return laserMaxAimTurnSpeed;
		}

		return base.GetMaxAimTurnSpeed ();
	}

	public override void ShootContinuousEnd ()
	{
		base.ShootContinuousEnd ();


		if (laser != null) 
		{
			if (laser.enabled)
			{
				laser.Disable();
			}
		}
	}

	protected override WeaponType GetDefaultWeapon ()
	{
		return WeaponType.Gun;
	}
}
