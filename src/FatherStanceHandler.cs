/*
 * After the base handler, passes true to SetDissolve for "Shield" when the former stance was 2,
 * and false otherwise.
 */
using UnityEngine;

public class FatherStanceHandler : PawnStanceHandler
{
	protected override void HandleOnBossStanceChanged(int formerStance, int newStance)
	{
		base.HandleOnBossStanceChanged(formerStance, newStance);
		bool dissolve = formerStance == 2;
		base.guardianRenderer.SetDissolve("Shield", dissolve);
	}
}
