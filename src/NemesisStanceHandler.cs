/*
 * After the base handler, sets dissolve flags by stance: stance 1 passes true for the weapon parts
 * and false for Segway and Sit, and stance 2 passes false for all four.
 */
using UnityEngine;

public class NemesisStanceHandler : PawnStanceHandler
{
	protected override void HandleOnBossStanceChanged(int formerStance, int newStance)
	{
		base.HandleOnBossStanceChanged(formerStance, newStance);
		int stance = newStance;
		if (stance != 1)
		{
			if (stance == 2)
			{
				base.guardianRenderer.SetDissolve("Segway", false);
				base.guardianRenderer.SetDissolve("Sit", false);
				base.guardianRenderer.SetDissolve("Weapon", false);
				base.guardianRenderer.SetDissolve("WeaponBlade", false);
			}
		}
		else
		{
			base.guardianRenderer.SetDissolve("Weapon", true);
			base.guardianRenderer.SetDissolve("WeaponBlade", true);
			base.guardianRenderer.SetDissolve("Segway", false);
			base.guardianRenderer.SetDissolve("Sit", false);
		}
		// The former-stance check runs last, so leaving stance 3 overrides the above and passes
		// true for all four parts.
		stance = formerStance;
		if (stance == 3)
		{
			base.guardianRenderer.SetDissolve("Segway", true);
			base.guardianRenderer.SetDissolve("Sit", true);
			base.guardianRenderer.SetDissolve("Weapon", true);
			base.guardianRenderer.SetDissolve("WeaponBlade", true);
		}
	}
}
