/*
 * Restores the arena boss. In close combat mode its health is refilled; otherwise only its shield
 * HP is refilled. Outside the arena, Execute does nothing and Activable returns false.
 */
using UnityEngine;

public class RegenNPC : DebugCommand
{
	public RegenNPC() : base(4000)
	{
	}

	public override string GetDisplayName()
	{
		return string.Format("Regen NPC");
	}

	public override void Execute()
	{
		if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
		{
			AIPawn npc = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
			if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)
			{
				npc.damageable.hp = npc.damageable.maxHP;
			}
			else
			{
				npc.aiPawnController.shieldHp = npc.aiPawnController.shieldHPMax;
			}
		}
	}

	public override bool Bindable()
	{
		return true;
	}

	public override bool Activable()
	{
		return UnitySingleton<GameManager>.Instance.gameState == GameState.Arena;
	}
}
