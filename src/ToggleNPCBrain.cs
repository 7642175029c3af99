/*
 * Pauses or resumes the arena boss's behavior tree by flipping its enabled flag, and passes
 * KeyCode.Keypad5 to the base command. The boss and its tree are found once at construction, so in
 * the main menu or without a boss the tree stays null and the command is not activable.
 */
using UnityEngine;

public class ToggleNPCBrain : DebugCommand
{
	public const string label = "Toggle NPC Brain";
	
	private AIPawn npc;
	private BehaviorDesigner.Runtime.BehaviorTree bt;
	
	/****************************************************/
	/* Constructor                                      */
	/****************************************************/
	
	public ToggleNPCBrain() : base(2500, KeyCode.Keypad5)
	{
		if (Helper.IsGameInMainMenu())
		{
			return;
		}
		
		this.npc = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
		if (this.npc != null)
		{
			this.bt = Helper.FindComponent(this.npc, typeof(BehaviorDesigner.Runtime.BehaviorTree), true) as BehaviorDesigner.Runtime.BehaviorTree;
		}
	}
	
	public override bool Activable()
	{
		return
			this.bt != null
			&& UnitySingleton<GameManager>.Instance.gameState == GameState.Arena;
	}
	
	public override bool Bindable()
	{
		return true;
	}
	
	public override string GetDisplayName()
	{
		return label;
	}
	
	public override void Execute()
	{
		this.bt.enabled = !this.bt.enabled;
	}
	
	public override bool IsEnabled()
	{
		// Checks for null because this can be queried when the tree was never found.
		return this.bt != null && this.bt.enabled;
	}
}
