/*
 * Collects the debug commands that apply to the current scene and runs them from D-pad bindings or
 * keyboard shortcuts. Init finds the active boss by tag, creates the concrete DebugCommand
 * subclasses by reflection, drops those tied by class name to another boss, adds one trigger
 * command per sequence id the boss has, sorts them by preferredOrder and indexes the shortcuts.
 * Update then polls input each frame. Every execution ends in ExecuteAndLogCommand, which also
 * shows the command's name on the player GUI.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using InControl;

public class DebugManager : UnitySingleton<DebugManager> {

	private string[] bossNames;
	
	private List<DebugCommand> _debugCommands = new List<DebugCommand>();
	public DebugCommand DPadUpCommand;
	public DebugCommand DPadDownCommand;
	public DebugCommand DPadRightCommand;
	public DebugCommand DPadLeftCommand;

	/// <summary>
	/// Filled once in Init from each non-zero keyboardShortcut; two commands sharing a key make
	/// Dictionary.Add throw.
	/// </summary>
	private Dictionary<KeyCode, DebugCommand> _keyboardShortcuts = new Dictionary<KeyCode, DebugCommand>();

	private string _bossName;
	public delegate void AddIGSDebugComandFromInt(int sequence);

	private bool demoDebugMode = false;

	public DebugManager()
	{
	}

	#region Singleton
	public override void Init()
	{
		base.Init ();
		bossNames = CharactersCollection.GetBossNameArray();

		GameObject[] bosses = GameObject.FindGameObjectsWithTag(NORRELIAStrings.tagBoss);
		_bossName = string.Empty;
		// When several tagged pawns qualify, the last in FindGameObjectsWithTag order wins; if
		// none does, _bossName stays empty.
		foreach(GameObject bossGO in bosses)
		{
			Pawn boss = Helper.FindComponent(bossGO, typeof(Pawn)) as Pawn;
			if(boss != null && !string.Equals(boss.pawnName, CharacterName.MothershipDrone.ToString()) && !string.Equals(boss.pawnName, CharacterName.HornTurret.ToString()))
			{
				_bossName = boss.pawnName;
			}
		}

		// Abstract types are still in this list; RemoveCommand drops them before
		// Activator.CreateInstance, which needs a parameterless constructor.
		var debugCommandTypes  = Assembly.GetAssembly(typeof(DebugCommand)).GetTypes().Where(t=>t.IsSubclassOf(typeof(DebugCommand))).ToList();
		debugCommandTypes.RemoveAll(RemoveCommand);
		foreach(Type debugCommandType in debugCommandTypes)
		{
			_debugCommands.Add(Activator.CreateInstance(debugCommandType)as DebugCommand);
		}

		// The trigger command types were filtered out above; instead one instance is added per
		// sequence id of each kind the current boss has.
		AddIGSDebugCommandsForBoss<GameOverSequenceId>(_bossName, AddGameOver);
		AddIGSDebugCommandsForBoss<GrabSequenceId>(_bossName, AddGrab);
		AddIGSDebugCommandsForBoss<MeleeSequenceId>(_bossName, AddMelee);
		AddIGSDebugCommandsForBoss<PhaseChangeSequenceId>(_bossName, AddPhaseChange);

		// List.Sort is not stable, so commands with equal preferredOrder may swap places.
		_debugCommands.Sort((command1, command2)=>{
			return command1.preferredOrder.CompareTo(command2.preferredOrder);
		});

		for(int i=0; i<_debugCommands.Count; i++)
		{
			if(_debugCommands[i].keyboardShortcut != (KeyCode)0)
			{
				_keyboardShortcuts.Add(_debugCommands[i].keyboardShortcut, _debugCommands[i]);
			}
		}

		GameEventManager.OnEnableMainMenuDebug += OnEnableMainMenuDebug;
	}

	private void OnDestroy() 
	{
		GameEventManager.OnEnableMainMenuDebug -= OnEnableMainMenuDebug;
	}

    private void OnEnableMainMenuDebug()
    {
        demoDebugMode = true;
    }

	private void AddGameOver(int sequenceInt)
	{
		TriggerGameOverCommand cmd  = new TriggerGameOverCommand();
		cmd.sequenceId = (GameOverSequenceId)sequenceInt;
		
		_debugCommands.Add(cmd);
	}
	
	private void AddGrab(int sequenceInt)
	{
		TriggerGrabCommand cmd  = new TriggerGrabCommand();
		cmd.sequenceId = (GrabSequenceId)sequenceInt;
		
		_debugCommands.Add(cmd);
	}
	
	private void AddMelee(int sequenceInt)
	{
		TriggerMeleeCommand cmd  = new TriggerMeleeCommand();
		cmd.sequenceId = (MeleeSequenceId)sequenceInt;
		
		_debugCommands.Add(cmd);
	}
	
	private void AddPhaseChange(int sequenceInt)
	{
		TriggerPhaseChangeCommand cmd  = new TriggerPhaseChangeCommand();
		cmd.sequenceId = (PhaseChangeSequenceId)sequenceInt;
		
		_debugCommands.Add(cmd);
	}

	/// <summary>
	/// Boxes each enum value to object before the int cast, since a generic struct cannot be cast
	/// to int directly, and the callback casts it back to its own enum. Nothing is added when
	/// Helper.GetEnumsForTypeAndBoss returns false.
	/// </summary>
	private void AddIGSDebugCommandsForBoss<TEnum>(string bossName, AddIGSDebugComandFromInt addIGSDebugCommandFromInt) where TEnum : struct, IConvertible
	{
		List<TEnum> sequenceIdsForCurrentBoss = null;
		if(Helper.GetEnumsForTypeAndBoss<TEnum>(_bossName, ref sequenceIdsForCurrentBoss))
		{
			foreach(TEnum sequeceIdForBoss in sequenceIdsForCurrentBoss)
			{
				addIGSDebugCommandFromInt((int)(object)sequeceIdForBoss);
			}
		}
	}

	/// <summary>
	/// RemoveAll predicate: true for trigger types, abstract types and any type whose name contains
	/// a boss name other than _bossName, so with no boss found every boss-named command goes; a
	/// name containing no boss name is kept.
	/// </summary>
	private bool RemoveCommand(Type type)
	{
		if(IsCommandToIgnore(type))
		{
			return true;
		}
		string assignedBossname = GetDebugCommandAssignedBossName(type.Name);
		return type.IsAbstract || (!string.IsNullOrEmpty(assignedBossname) && assignedBossname != _bossName);
	}

	private bool IsCommandToIgnore(Type type)
	{
		return (type == typeof(TriggerGameOverCommand) || type == typeof(TriggerGrabCommand) || 
		        type == typeof(TriggerPhaseChangeCommand) || type == typeof(TriggerMeleeCommand));
	}

	/// <summary>
	/// Returns the first bossNames entry, in array order, found anywhere in the class name, or
	/// empty.
	/// </summary>
	private string GetDebugCommandAssignedBossName(string commandClassName)
	{
		for(int i=0; i<bossNames.Length; i++)
		{
			if(commandClassName.Contains(bossNames[i]))
			{
				return bossNames[i];
			}
		}

		return string.Empty;
	}
	#endregion

	/// <summary>
	/// Nothing runs while a UI menu is enabled or, when a GlobalGameManager exists, outside the
	/// Level state; outside demo mode SettingsManager must also be ready with EnableDebug set.
	/// </summary>
	void Update()
	{
        if (UnitySingleton<UIInputHandler>.IsAvailable() && UnitySingleton<UIInputHandler>.Instance.menuEnabled
            || (UnitySingleton<GlobalGameManager>.IsAvailable() && UnitySingleton<GlobalGameManager>.Instance.GlobalGameState != GlobalGameState.Level))
		{
			return;
		}

		if( demoDebugMode == false )
		{
			if (!SettingsManager.Instance.IsReady || !SettingsManager.Instance.Data._debugSettings.EnableDebug)
			{
				return;
			}
		}

		// All four pads are checked, so several commands can run in one frame, and unlike
		// shortcuts they skip ActiveDebugCommand's membership check.
		InputDevice cachedActiveDevice = InputManager.ActiveDevice;
		if (cachedActiveDevice.DPadUp.WasPressed)
		{
			ExecuteAndLogCommand(DPadUpCommand);
		}

		if (cachedActiveDevice.DPadDown.WasPressed)
		{
			ExecuteAndLogCommand(DPadDownCommand);
		}

		if (cachedActiveDevice.DPadLeft.WasPressed)
		{
			ExecuteAndLogCommand(DPadLeftCommand);
		}

		if (cachedActiveDevice.DPadRight.WasPressed)
		{
			ExecuteAndLogCommand(DPadRightCommand);
		}

		foreach(KeyValuePair<KeyCode, DebugCommand> shortcut in _keyboardShortcuts)
		{
			if(Input.GetKeyDown(shortcut.Key))
			{
				ActiveDebugCommand(shortcut.Value);
			}
		}
	}

	public override bool IsDontDestroyOnLoad()
	{
		return false;
	}

	/// <summary>
	/// A non-null command missing from _debugCommands returns false; null passes and clears the
	/// binding, so that pad then only logs a warning. Other input types change nothing but still
	/// return true.
	/// </summary>
	public bool BindCommand(InputControlType inputType, DebugCommand debugCommand)
	{
		if(debugCommand != null && !_debugCommands.Contains(debugCommand))
		{
			Debug.LogWarning("\""+debugCommand.GetDisplayName()+"\" not found. Can't bind debug command");
			return false;
		}

		switch (inputType)
		{
			case InputControlType.DPadUp:
				DPadUpCommand = debugCommand;
				break;
			case InputControlType.DPadDown:
				DPadDownCommand = debugCommand;
				break;
			case InputControlType.DPadLeft:
				DPadLeftCommand = debugCommand;
				break;
			case InputControlType.DPadRight:
				DPadRightCommand = debugCommand;
				break;
		}

		return true;
	}

	public void ActiveDebugCommand(DebugCommand debugCommand)
	{
		if(!_debugCommands.Contains(debugCommand))
		{
			Debug.LogWarning("\""+debugCommand.GetDisplayName()+"\" not found. Can't execute debug command");
			return;
		}
		ExecuteAndLogCommand(debugCommand);
	}

	private void ExecuteAndLogCommand(DebugCommand toExecute)
	{
		if (toExecute != null)
		{
			toExecute.Execute();
			if(UnitySingleton<PlayerGUI>.IsAvailable())
			{
				UnitySingleton<PlayerGUI>.Instance.ShowMessage(toExecute.GetDisplayName(), 3f);
			}
		}
		else
		{
			Debug.LogWarning("Debug command not assigned");
		}
	}

	/// <summary>
	/// The mask is InGame when a GameManager exists, MainMenu otherwise; a command is listed when
	/// its AvailableState shares a bit with that mask, in sorted order, as a new read-only list.
	/// </summary>
	public ReadOnlyCollection<DebugCommand> GetDebugCommandList()
	{
		DebugCommand.DebugState state = DebugCommand.DebugState.None;
		if(UnitySingleton<GameManager>.IsAvailable())
		{
			state |= DebugCommand.DebugState.InGame;
		}
		else
		{
			state |= DebugCommand.DebugState.MainMenu;
		}
		return _debugCommands.Where(d => (d.AvailableState() & state) != 0).ToList().AsReadOnly();
	}

	[ContextMenu("Log Bound Commands")]
	public void LogBoundCommands()
	{
	}

	public void OnGUI()
	{
		for(int i=0; i<_debugCommands.Count; i++)
		{
			_debugCommands[i].OnGUI();
		}
	}

	public new Coroutine StartNewCoroutine(IEnumerator coroutine)
	{
		return base.StartCoroutine(coroutine);
	}

	public void StopNewCoroutine(Coroutine coroutine)
	{
		base.StopCoroutine(coroutine);
	}
}
