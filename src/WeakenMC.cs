/*
 * Drops the player's health to 1 in the arena, leaving it alone at 1 or below.
 */
using UnityEngine;

public class WeakenMC : DebugCommand
{
	public WeakenMC() : base(4000)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Weaken MC");
	}

	public override void Execute()
	{
		if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
		{
			// Example: 80 HP becomes 1, while a player already at 0 is not brought back to 1.
			if (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).damageable.hp > 1)
			{
				UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).damageable.hp = 1;
			}
		}
	}

	public override bool Bindable()
	{
		return false;
	}

	public override bool Activable()
	{
		return UnitySingleton<GameManager>.Instance.gameState == GameState.Arena;
	}
}
