/*
 * After the base handler, stance 1 passes true and stance 2 passes false to SetDissolve for "Oak";
 * any other stance leaves it unchanged.
 */
using UnityEngine;

public class ChallengerStanceHandler : PawnStanceHandler
{
	protected override void HandleOnBossStanceChanged(int formerStance, int newStance)
	{
		base.HandleOnBossStanceChanged(formerStance, newStance);
		if (newStance != 1)
		{
			if (newStance == 2)
			{
				base.guardianRenderer.SetDissolve("Oak", false);
			}
		}
		else
		{
			base.guardianRenderer.SetDissolve("Oak", true);
		}
	}
}
