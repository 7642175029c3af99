/*
 * Declares the shared contracts and enumerations that other game code builds on. Interfaces cover
 * saving, movie playback, object pooling, collision masks, damage and impulse handling, UI
 * binding, platform DLC queries and singleton setup. Enums describe game and loading state,
 * characters, scripted sequence identifiers, damage and impulse strengths, and bit masks for
 * menus, input devices and log categories. Nothing here has a method body, so all behaviour lives
 * in the implementers.
 */
using System;
using UnityEngine;
using DG.Tweening;

public interface ISaveModule
{
	/// <summary>
	/// Save, load and delete report their outcome through these events instead of return values.
	/// Loaded hands back an untyped object that the caller must cast to the Type passed to Load.
	/// </summary>
	event Action Saved;
	event Action<object> Loaded;
	event Action Canceled;
	event Action Deleted;
	event Action<string> Error;
	event Action<string> Warning;

	string SaveFolder { get; }
	bool IsBusy { get; }

	void Save(NORRELIAFileInfo file);
	void Load(NORRELIAFileInfo file, Type type);
	bool Exist(NORRELIAFileInfo file);
	void DeleteSave(NORRELIAFileInfo file);

	/// <summary>
	/// Update is part of the contract, so an implementation's outside caller is expected to invoke
	/// it.
	/// </summary>
	void Update();
}

public interface IMoviePlayer
{
	event Action OnPlayed;
	event Action OnStop;
	event Action OnRestart;
	event Action<bool> OnPaused;

	MovieData Data { get; }
	bool IsPlaying { get; }
	bool IsReady { get; }
	Material MovieMaterial { get; set; }

	void Update();
	void Load(MovieData data);
	void Play();
	void Stop();
	void Pause(bool pause);
}

public interface ICollisionable
{
	LayerMask GetIgnoreLayerMask();
}

public interface IPoolUser
{
	PoolablePrefabInfo[] infos { get; set; }
}

public interface IPoolable
{
	bool readyToUse { get; }

	void Desactivate();
	void PoolableReset();
	void OnGameReset();
}

/// <summary>
/// The values are spaced rather than consecutive and are not evenly stepped. X2Big is 60, after
/// XBig's 40, and Max is 1000. Code that orders or compares these strengths must use the numeric
/// values, not the declaration position.
/// </summary>
public enum EDamage
{
	None = 0,
	Light = 10,
	Medium = 20,
	Big = 30,
	XBig = 40,
	X2Big = 60,
	X3Big = 70,
	X4Big = 80,
	Max = 1000
}

public enum ChargeState
{
	None = 0,
	NotFull = 1,
	Full = 2
}

public enum DLCState
{
	NONE = 0,
	UNAVAILABLE = 1,
	AVAILABLE = 2,
	INSTALLED = 3,
}

public enum EImpulse
{
	None = 0,
	Light = 10,
	Medium = 20,
	Big = 30,
}

/// <summary>
/// Extending IEventSystemHandler lets Unity's ExecuteEvents dispatch OnBind to components that
/// implement this interface.
/// </summary>
public interface IBindHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnBind(BindEventData eventData);
}

public interface IImpulseReactable
{
	/// <summary>
	/// HitResolution is passed by ref, so an implementation can change the caller's copy while it
	/// also returns the resolved impulse.
	/// </summary>
	EImpulse ResolveImpulse(Vector3 impulseDir, EImpulse impulse, ref HitResolution hitResolution);
	void ApplyRepulsion(Vector3 impulseDir, EImpulse impulse);
}

public interface IDamageable
{
	EDamage ApplyDamage(ref HitResolution hitResolution);
	bool IsEnabled();
	void GiveHP(float amount);
}

public interface ISocialPlatformExt : UnityEngine.SocialPlatforms.ISocialPlatform
{
	void Update();

	bool IsOneMoreFightAvailable();
	bool IsOneMoreFightInstalled();
	bool IsSoundtrackDlcAvailable();
	bool IsSoundtrackDlcInstalled();
}

/// <summary>
/// Each member is a single bit, so members combine with bitwise OR. For example, Title | MainMenu
/// is 1 | 8 = 9, and None (0) means no bit is set.
/// </summary>
[Flags]
public enum FirstMenusMask
{
	None = 0,

	Title = 1,
	LaunchOptions = 1 << 1,
	PressAnyButton = 1 << 2,
	MainMenu = 1 << 3,
	SubMenus = 1 << 4,
	PopUp = 1 << 5,
}

[Flags]
public enum InputDeviceMask
{
	None = 0,

	/// <summary>
	/// The device bits combine the same way. For example, PS4 | Mouse is 1 | 8 = 9.
	/// </summary>
	PS4 = 1,
	Xbox = 1 << 1,
	Keyboard = 1 << 2,
	Mouse = 1 << 3,
}

[Flags]
public enum ELogType
{
	None = 0,

	/// <summary>
	/// The highest bit, Rankings at 1 &lt;&lt; 13, is 8192, so every category and any combination
	/// fits in an int.
	/// </summary>
	MC = 1,
	AI = 1 << 1,
	Loading = 1 << 2,
	Aiming = 1 << 3,
	PawnStateCtrlr = 1 << 4,
	IGS = 1 << 5,
	PoolManager = 1 << 6,
	MovingPlatformManager = 1 << 7,
	GunAimingAssist = 1 << 8,
	MultiScene = 1 << 9,
	Social = 1 << 10,
	Achievements = 1 << 11,
	Input = 1 << 12,
	Rankings = 1 << 13,
}

public struct PMDialogStruct
{
	public AkSubtitlesEvent subtitlesEvent;
	public GameObject target;
}
public interface ISingleton
{
	void Init();
	bool IsInit();
	bool IsDontDestroyOnLoad();
}

public enum GamepadLayout
{
	A,
	B,
	C
}

public enum KeyboardLayout
{
	QWERTY,
	AZERTY,
	Other
}

/// <summary>
/// There is no modifier here, so the enum is internal to its assembly. Numbering starts at 1, which
/// means default(MC_Move) is 0 and matches no named move.
/// </summary>
enum MC_Move
{
	Shoot = 1,

	ChargeShoot = 2,

	Slash = 3,


	ChargeSlash = 4,

	Dodge = 5,

	ChargeDodge = 6,


	Parry = 7,

	Move = 8
}

/// <summary>
/// The values are implicit, so None is 4 and default(GameSequenceType) is Grab, not None.
/// </summary>
public enum GameSequenceType
{
	Grab,
	MeleeAttack,
	PhaseChange,
	GameOver,
	None
}

public enum EngagementPopupType
{
	None,
	ProfileChange,
}

public enum CharacterName
{
	None = 0,
	Law = 1,
	Nemesis = 2,
	Wise = 3,
	Scale = 4,
	Father = 5,
	Wing = 6,
	Avenger = 7,
	Voice = 8,
	Maze = 9,
	Challenger = 10,
	Horn = 11,
	Mothership = 12,
	MC = 13,
	MothershipDrone = 14,
	HornTurret = 15,
	Bernard = 16
}

public enum GameSubState
{
	Normal = 0,
	InGameSequence = 1,
	WaitingFightEnd = 2,
	GameOver = 3,
	Paused = 4,
	Loading = 5,
	RankingView = 6,
	EndScreen = 7,
	NotFocused = 8,
	Transition = 9
}

public enum LoadingState
{
	Unloading = 0,
	LoadingLevel = 1,
	BuildingLevel = 2,
	LevelReady = 3
}

/// <summary>
/// None is last here with value 4, so an uninitialised field reads as MainMenu.
/// </summary>
public enum GlobalGameState
{
	MainMenu = 0,
	Level = 1,
	Pause = 2,
	Loading = 3,
	None = 4
}

public enum GameState
{
	/// <summary>
	/// The explicit -1 places GameIntro below None in numeric order.
	/// </summary>
	GameIntro = -1,

	None = 0,
	Path = 1,
	Intro = 2,
	Outro = 3,
	Arena = 4,
	PostCombatPath = 5,
	WingBridgeCutscene = 6,
	WingBridgePath = 7,
	FreeWorldPart1 = 8,
	Obsolete_FreeWorldCredits = 9,
	FreeWorldPart2 = 10,
	FreeWorldCutsceneVoice = 11,
	FreeWorldCutsceneTakeOff = 12,
	MothershipChoice = 13,
	MothershipCutsceneInvasion = 14,
	LastGateCutscene_Obsolete = 15,
	WingEndingCutscene = 16,
	EndGameRanking = 17,
	MothershipCutsceneRebel = 18,
	Dead = 19,
}
public enum GameMode
{
	None = 0,
	Story = 1,
	NewGamePlus = 2,
	Practice = 3,
	Speedrun = 4,
}
/// <summary>
/// The numbers are grouped roughly in tens per character, which leaves gaps between groups. Any
/// lookup keyed on these ids must not assume the values are contiguous.
/// </summary>
public enum GrabSequenceId
{
	None = 0,
	AlainHit = 1,
	AlainDirect = 2,
	NemesisJump = 3,
	NemesisRush = 4,
	WingDive = 5,
	FatherGrab = 6,
	FatherGrabDefenseStance2 = 7,
	FatherGrabDefenseStance1 = 8,
	FatherGrabStance2 = 9,
	WiseGrab = 20,
	LawGrab = 30,
	MazeStance1 = 40,
	MazeStance2 = 41,
	HornStance1 = 50,
	HornDestructionDevice = 55,
	ScaleStance1 = 60,
	ChallengerStance1 = 70,
	ChallengerStance2 = 71,
	MothershipStance1 = 80,
	MothershipSurrenderInvasion = 81,
	AvengerStance1 = 90,
	AvengerStance2 = 91,
	Bernard1 = 100,
}
public enum MeleeSequenceId
{
	None = 0,
	Obsolete = 1,
	NemesisStance1 = 2,
	NemesisStance2 = 3,
	NemesisStance3 = 4,
	FatherStance1 = 5,
	FatherStance2 = 6,
	Generic = 7,
	WingStance1 = 8,
	WingStance2 = 9,
	WingStance3 = 10,
	WiseStance2 = 20,
	LawStance1 = 30,
	LawStance2 = 31,
	LawStance3 = 32,
	MazeStance1 = 40,
	MazeStance2 = 41,
	HornStance1 = 50,
	ScaleStance1 = 60,
	ChallengerStance1 = 70,
	ChallengerStance2 = 71,
	MothershipStance1 = 80,
	AvengerStance1 = 90,
	AvengerStance2 = 91,
	AvengerStance3 = 92,
	Bernard1 = 100,
	Bernard2 = 101,
}
/// <summary>
/// This list skips 8, so it has no counterpart to MeleeSequenceId.WingStance1. WiseStance1 and
/// WiseStance2 are 20 and 21, whereas MeleeSequenceId uses 20 for WiseStance2.
/// </summary>
public enum GameOverSequenceId
{
	None = 0,
	Obsolete = 1,

	NemesisStance1 = 2,
	NemesisStance2 = 3,
	NemesisStance3 = 4,
	FatherStance1 = 5,
	FatherStance2 = 6,
	Generic = 7,
	WingStance2 = 9,
	WiseStance1 = 20,
	WiseStance2 = 21,
	LawStance1 = 30,
	LawStance2 = 31,
	LawStance3 = 32,
	MazeStance1 = 40,
	MazeStance2 = 41,
	HornStance1 = 50,
	ScaleStance1 = 60,
	ChallengerStance1 = 70,
	ChallengerStance2 = 71,
	MothershipStance1 = 80,
	AvengerStance1 = 90,
	AvengerStance2 = 91,
	AvengerStance3 = 92,
	Bernard1 = 100,
	Bernard2 = 101,
}
public enum GameEnding
{
	Invasion = 0,
	Rebel = 1,
	Wing = 2
}
