/*
 * Refills the player pawn's health through its damageable, and passes KeyCode.Keypad7 to the base
 * command. The pawn is looked up once at construction and stays null in the main menu, where
 * Activable then returns false.
 */
using UnityEngine;

public class MCFullHP : DebugCommand
{
	private PlayerPawn player;
	
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/
	
	public MCFullHP() : base(3000, KeyCode.Keypad7)
	{
		if (Helper.IsGameInMainMenu())
		{
			return;
		}
		
		this.player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
	}
	
	public override string GetDisplayName()
	{
		return "Give MC Full HP";
	}
	
	public override void Execute()
	{
		this.player.damageable.GiveFullHP();
	}
	
	public override bool Activable()
	{
		return this.player != null;
	}
	
	public override bool Bindable()
	{
		return true;
	}
}
