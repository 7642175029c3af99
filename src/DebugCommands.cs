/*
 * Defines the base for debug commands and the concrete commands built on it. Each command carries
 * a preferred order, an optional keyboard shortcut, a display name, an Execute action and an
 * IsEnabled state that reports whether its toggle is on. AvailableState tells in which game
 * contexts a command applies, and Bindable and Activable are overridable yes/no answers that
 * default to true. Most Execute bodies forward to GameEventManager or flip a flag on a singleton
 * or in the settings data.
 */
using UnityEngine;
using System;

public abstract class DebugCommand
{
	/// <summary>
	/// Flags values combine with |; InGame | MainMenu is 3, as returned by RecordingMode and
	/// ToggleVSync.
	/// </summary>
	[Flags]
	public enum DebugState
	{
		None = 0,
		InGame = 1 << 0,
		MainMenu = 1 << 1,
	}

	/// <summary>
	/// Values are not unique: GodModeCommand and MCPowerUpCommand share 200, both show toggles
	/// share 400, and ShowMainMenuDebug and ToggleVSync share 502.
	/// </summary>
	public readonly int preferredOrder;
	/// <summary>
	/// Left at KeyCode.None when the single-argument constructor is used.
	/// </summary>
	public readonly KeyCode keyboardShortcut;
	public DebugCommand(int preferredOrder)
	{
		this.preferredOrder = preferredOrder;
	}

	public DebugCommand(int preferredOrder, KeyCode keyboardShortcut) : this(preferredOrder)
	{
		this.keyboardShortcut = keyboardShortcut;
	}

	public abstract string GetDisplayName();
	
	public virtual void OnApplicationQuit()
	{

	}

	public virtual bool Bindable()
	{
		return true;
	}
	public virtual bool Activable()
	{
		return true;
	}

	public virtual DebugState AvailableState()
	{
		return DebugState.InGame;
	}

	public abstract void Execute();

	/// <summary>
	/// Defaults to false, so commands without a toggle state always report off.
	/// </summary>
	public virtual bool IsEnabled()
	{
		return false;
	}

	public virtual void OnGUI()
	{

	}
}

public class ShowStats : DebugCommand
{
	public ShowStats() : base (50){}

	public override string GetDisplayName()
	{
		return "Show Stats";
	}

	/// <summary>
	/// The debug menu GUI is disabled before the stats menu opens.
	/// </summary>
	public override void Execute()
	{
		UnitySingleton<DebugMenuGUI>.Instance.enabled = false;
		UnitySingleton<DebugStatsMenu>.Instance.Open();
	}

	public override bool Bindable()
	{
		// We don't want to bind one Key to this.
		return false;
	}
}

public class TriggerGrabCommand : DebugCommand
{
	public TriggerGrabCommand() : base(1200) { }
	
	public GrabSequenceId sequenceId;
	public override string GetDisplayName ()
	{
		// sequenceId is a public field assigned after construction, so the name reflects its value
		// at the time of the call.
		return string.Format("IGS Grab {0}", sequenceId.ToString());
	}

	public override void Execute ()
	{
		GameEventManager.TriggerGrab(sequenceId);
	}

	public override bool Activable ()
	{
		return true;
	}
}

public class TriggerMeleeCommand : DebugCommand
{
	public TriggerMeleeCommand() : base(1300) { }
	/// <summary>
	/// Lets a caller give another order than the default 1300.
	/// </summary>
	public TriggerMeleeCommand(int preferredOrder) : base(preferredOrder) { }
	public MeleeSequenceId sequenceId;
	public override string GetDisplayName ()
	{
		return "IGS Melee " + sequenceId.ToString();
	}
	
	public override void Execute ()
	{
		GameEventManager.TriggerMeleeSequence(sequenceId);
	}
	
	public override bool Activable ()
	{
		return false;
	}
}

public class TriggerPhaseChangeCommand : DebugCommand
{
	public TriggerPhaseChangeCommand() : base(1400) { }
	public TriggerPhaseChangeCommand(int preferredOrder) : base(preferredOrder) { }
	public PhaseChangeSequenceId sequenceId;
	public override string GetDisplayName ()
	{
		return "IGS PhaseChange " + sequenceId.ToString();
	}
	
	public override void Execute ()
	{
		GameEventManager.TriggerPhaseChangeSequence(sequenceId);
	}
	
	public override bool Activable ()
	{
		return true;
	}
}

public class TriggerGameOverCommand : DebugCommand
{
	public TriggerGameOverCommand() : base(1500) { }
	public TriggerGameOverCommand(int preferredOrder) : base(preferredOrder) { }
	public GameOverSequenceId sequenceId;
	public override string GetDisplayName ()
	{
		return "IGS GameOver " + sequenceId.ToString();
	}

	public override void Execute ()
	{
		GameEventManager.TriggerGameOverSequence(sequenceId);
	}
	
	public override bool Activable ()
	{
		return true;
	}
}

public class ToggleCameraDebugCommand : DebugCommand
{
	public ToggleCameraDebugCommand () : base(600) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Toggle Camera Debug");
	}

	public override void Execute ()
	{
		GameEventManager.ToggleCameraDebug();
	}
	
	public override bool Activable ()
	{
		return true;
	}
}


public class SkipBossPhaseCommand : DebugCommand
{
	public SkipBossPhaseCommand() : base (700, KeyCode.P) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Skip Boss Phase");
	}

	public override void Execute ()
	{
		// Only acts in the Arena state with the Normal substate; otherwise the call does nothing.
		if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena && UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Normal)
		{
			GameEventManager.SkipPhase();
		}
	}
}

public class WeakenBossCommand : DebugCommand
{
	public WeakenBossCommand() : base (900, KeyCode.O) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Weaken Boss");
	}

	public override void Execute ()
	{
		// Weakens the arena boss only outside close-combat mode, when a boss exists and its
		// AIPawnController does not already report being weakened.
		if (! UnitySingleton<GameManager>.Instance.closeCombatModeOn
		    && UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null
		    && !(UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).pawnController as AIPawnController).IsWeakened())
		{
			(UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).pawnController as AIPawnController).PrepareToBeWeak();
		}
	}

	public override bool Activable ()
	{
		return false;
	}
}
public class SlowMotionCommand : DebugCommand
{
	public SlowMotionCommand() : base (1000, KeyCode.L) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Slow motion");
	}

	public override void Execute ()
	{
		GameEventManager.ToggleSlowMotion();
	}

	public override bool Activable ()
	{
		return true;
	}

	public override bool IsEnabled()
	{
		// The toggle state mirrors the TimeManager debug time-scale flag that ToggleSlowMotion is
		// expected to flip.
		return UnitySingleton<TimeManager>.Instance.useDebugTimeScale;
	}

}


public class GodModeCommand : DebugCommand
{
	public GodModeCommand() : base(200) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("God Mode", KeyCode.I);
	}
	
	public override void Execute ()
	{
		GameEventManager.ToggleGodMode();
	}

	public override bool IsEnabled()
	{
		// Reports off when there is no arena player pawn, rather than failing on a null pawn.
		return UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena) != null && UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).godMode;
	}
}

public class MCIgnoreHitCommand : DebugCommand
{
	public MCIgnoreHitCommand() : base(201) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("MC ignore hits Mode");
	}
	
	public override void Execute ()
	{
		if(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena) != null)
		{
			UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnController.OnToggleMCIgnoreHitsMode();
		}
	}
	
	public override bool IsEnabled()
	{
		return UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena) != null && UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).ignoreHitsMode;
	}
}

public class PreviousDifficulty : DebugCommand
{
	public PreviousDifficulty() : base(260) { }

	public override string GetDisplayName ()
	{
		// Adding 3 before subtracting keeps the operand non-negative, so it wraps 0 to (3 + 0 - 1)
		// % 3 = 2 and steps 2 to 1; this assumes three difficulty values numbered 0 to 2.
		GameDifficulty previousDifficulty = (GameDifficulty)((3 + (int)UnitySingleton<GameManager>.Instance.CurrentDifficulty - 1) % 3);
		return string.Format("Previous Difficulty: " + previousDifficulty.ToString());
	}
	
	public override void Execute ()
	{
		UnitySingleton<GameManager>.Instance.CurrentDifficulty = (GameDifficulty)((3 + (int)UnitySingleton<GameManager>.Instance.CurrentDifficulty - 1) % 3);
	}

	public override bool IsEnabled()
	{
		return UnitySingleton<GameManager>.IsAvailable();
	}
}

public class NextDifficulty : DebugCommand
{
	public NextDifficulty() : base(261) { }

	public override string GetDisplayName ()
	{
		// Wraps forward the same way: 2 becomes (2 + 1) % 3 = 0.
		GameDifficulty nextDifficulty = (GameDifficulty)(((int)UnitySingleton<GameManager>.Instance.CurrentDifficulty + 1) % 3);
		return string.Format("Next Difficulty: " + nextDifficulty.ToString());
	}
	
	public override void Execute ()
	{
		UnitySingleton<GameManager>.Instance.CurrentDifficulty = (GameDifficulty)(((int)UnitySingleton<GameManager>.Instance.CurrentDifficulty + 1) % 3);
	}
	
	public override bool IsEnabled()
	{
		return UnitySingleton<GameManager>.IsAvailable();
	}
}

public class MCPowerUpCommand : DebugCommand
{
	public MCPowerUpCommand() : base(200) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("MC Power Up");
	}
	
	public override void Execute ()
	{
		GameEventManager.ToggleMCPowerUp();
	}
	
	public override bool IsEnabled()
	{
		// Counts as on whenever the player pawn's damageModifier differs from 1.
		return UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena) != null && UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).damageModifier != 1;
	}
}

public class RecordingMode : DebugCommand
{
	public RecordingMode() : base(250) {}

	public override string GetDisplayName ()
	{
		return "Recording Mode";
	}

	public override bool Activable ()
	{
		return true;
	}

	public override void Execute ()
	{
		SettingsManager.Instance.RecordMode();
	}

	/// <summary>
	/// Available both in game and in the main menu.
	/// </summary>
	public override DebugState AvailableState()
	{
		return DebugState.InGame | DebugState.MainMenu;
	}
}

public class ToggleShowGameUI : DebugCommand
{
	public ToggleShowGameUI() : base(500) { }
	
	public override string GetDisplayName()
	{
		return string.Format("Show Game UI");
	}
	
	public override void Execute()
	{
		// Toggles by passing the inverse of the current playerGUIEnabled value.
		UnitySingleton<UIGameStateHandler>.Instance.SetPlayerGUIState(!UnitySingleton<UIGameStateHandler>.Instance.playerGUIEnabled);

	}

	public override bool IsEnabled()
	{
		return UnitySingleton<UIGameStateHandler>.Instance.playerGUIEnabled;
	}
}

public class ToggleShowGamePadDebug : DebugCommand
{
	public ToggleShowGamePadDebug() : base(501) { }
	
	public override string GetDisplayName()
	{
		return string.Format("Show Gamepad Debug");
	}
	
	public override void Execute()
	{
		// Flips the stored debug setting directly; IsEnabled reads the same field back.
		SettingsManager.Instance.Data._debugSettings.ShowGamepadDebug = !SettingsManager.Instance.Data._debugSettings.ShowGamepadDebug;
	}

	public override bool IsEnabled()
	{
		return SettingsManager.Instance.Data._debugSettings.ShowGamepadDebug;
	}
}

public class ShowMainMenuDebug : DebugCommand
{
	public ShowMainMenuDebug() : base(502) { }
	
	public override string GetDisplayName()
	{
		return string.Format("Show Main Menu Debug");
	}
	
	public override void Execute()
	{
		SettingsManager.Instance.Data._debugSettings.ShowMainMenuDebug = !SettingsManager.Instance.Data._debugSettings.ShowMainMenuDebug;
	}
	
	public override bool IsEnabled()
	{
		return SettingsManager.Instance.Data._debugSettings.ShowMainMenuDebug;
	}

	public override DebugState AvailableState()
	{
		return DebugState.MainMenu;
	}
}

public class ToggleVSync : DebugCommand
{
	public ToggleVSync() : base(502) { }
	public override string GetDisplayName ()
	{
		return string.Format("Toggle VSync");
	}
	
	public override void Execute ()
	{
		// Cycles VSync through 0, 1, 2 and back to 0.
		int value = SettingsManager.Instance.Data._graphicsSettings.VSync;
		int newValue = value + 1;
		if( newValue > 2)
		{
			newValue = 0;
		}

		SettingsManager.Instance.Data._graphicsSettings.VSync = newValue;
	}
	
	public override bool IsEnabled()
	{
		// Reports enabled only while VSync is 0.
		return (SettingsManager.Instance.Data._graphicsSettings.VSync	==	0) ? true : false;
	}
	
	public override DebugState AvailableState()
	{
		return DebugState.InGame | DebugState.MainMenu; 
	}
}

public class ToggleShowAIDebug : DebugCommand
{
	public ToggleShowAIDebug() : base(400) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Show AI Debug Info");
	}
	
	public override void Execute()
	{
		// Toggles the panel object's own active flag; unlike IsEnabled, this does not check
		// IsAvailable first.
		UnitySingleton<UIBossPatternMove>.Instance.gameObject.SetActive(!UnitySingleton<UIBossPatternMove>.Instance.gameObject.activeSelf);
	}
	
	public override bool IsEnabled()
	{
		if(UnitySingleton<UIBossPatternMove>.IsAvailable())
			return UnitySingleton<UIBossPatternMove>.Instance.gameObject.activeSelf;
		else
			return false;
	}
}

public class ToggleShowFPS : DebugCommand
{
	public ToggleShowFPS() : base(400) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Show FPS");
	}
	
	public override void Execute()
	{
		UnitySingleton<FPSCounter>.Instance.gameObject.SetActive(!UnitySingleton<FPSCounter>.Instance.gameObject.activeSelf);
	}
	
	public override bool IsEnabled()
	{
		if(UnitySingleton<FPSCounter>.IsAvailable())
			return UnitySingleton<FPSCounter>.Instance.gameObject.activeSelf;
		else
			return false;
	}
}

public class TogglePlayerWalkSpeed : DebugCommand
{
	public TogglePlayerWalkSpeed() : base(100, KeyCode.RightShift) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Player Walk speed max");
	}
	
	public override void Execute ()
	{
		GameEventManager.TogglePlayerWalkSpeed();
	}
	
	public override bool IsEnabled()
	{
		// Uses the current player pawn instead of the arena player pawn and reports off when there
		// is none.
		return UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn() != null && UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().playerPawnController.walkSpeedBoostDebug;
	}
}

public class GoToNextGameState : DebugCommand
{
	/// <summary>
	/// Order 0 and the M shortcut.
	/// </summary>
	public GoToNextGameState() : base(0, KeyCode.M) { }
	
	public override string GetDisplayName ()
	{
		return string.Format("Go to next gamestate");
	}

	public override void Execute()
	{
		GameEventManager.GoToNextGameState();
	}
}
