/*
 * Holds the game's tunable constants as one ScriptableObject asset, with each system's values
 * grouped in a nested serializable settings class. Code reaches the asset through the static
 * instance property, which loads it from a Resources folder on first use and caches it for later
 * calls. The settings classes carry no logic beyond a few shallow copies and the per-guardian fury
 * phase choice; their field initializers give the values a new instance starts with, and the data
 * saved in the asset replaces them when it loads.
 */
using System;
using UnityEngine;

/// <summary>
/// New method of keeping game constants (tweakables) where we want safety.
/// </summary>
public class Tweakables : ScriptableObject
{
	/// <summary>
	/// Cache for the loaded asset, filled on the first read of instance.
	/// </summary>
	private static Tweakables _instance;
	/// <summary>
	/// Unity serializes these fields by name, so renaming one drops the values already saved in the
	/// asset for it.
	/// </summary>
	public MCSettings mcSettings;
	public NPCSettings npcSettings;
	public CloseCombatModeSettings ccmSettings;
	public DamageSettings damageSettings;
	public ProjectileSettings projectileSettings;
	public SpecialShotSettings specialShotSettings;
	public LaserSettings laserSettings;
	public GPESettings gpeSettings;
	public GameStateSettings gameStateSettings;
	public SoundSettings soundSettings;
	public DebugSettings debugSettings;
	public VFXSettings vfxSettings;
	public PathSettings pathSettings;
	public GeneralVibrationSettings vibrationSettings;
	public AimingSettings aimingSettings;
	public BuildParameters buildParameters;
	public MouseKeyboardSettings mouseKeyboardSettings;
	public UnitySocialSettings unitySocialSettings;
	public LoggerSettings loggerSettings;
	public DefaultGameSettings defaultGameSettings;
	public GCCollectSettings GCCollectSettings;
	public RenderResolutions renderResolutions;
	/// <summary>
	/// Resources.Load takes a path relative to a Resources folder with no extension, so
	/// fileNameFromResources is what gets loaded.
	/// </summary>
	public static string assetPathToResources = "Assets/ValsaVex/Resources/";
	public static string fileNameFromResources = "Tweakables/Tweakables";
	public static string extension = ".asset";
	/// <summary>
	/// Concatenated at type initialization: "Assets/ValsaVex/Resources/" + "Tweakables/Tweakables"
	/// + ".asset" gives the full project path of the asset; changing a part at runtime does not
	/// rebuild this value.
	/// </summary>
	public static string assetPath = assetPathToResources + fileNameFromResources + extension;

	public static Tweakables instance
	{
		get
		{
			// If the load finds nothing, the cache stays null and the next read tries to load
			// again.
			if( _instance == null )
			{
				// The typeof argument makes Resources.Load return only an asset of this type; the
				// cast then turns the returned Object back into Tweakables.
				_instance = (Tweakables)Resources.Load( fileNameFromResources, typeof( Tweakables ) );
			}

			return _instance;
		}
	}

	public Tweakables()
	{
	}
}

/// <summary>
/// Screen fade and stay-to-black durations for game state changes, loading and reset, in seconds
/// per the tooltips.
/// </summary>
[Serializable]
public class GameStateSettings
{
	public GameOverTimeSettings _gameOverFreeze;
	public float _gameOverDelay;
	/// <summary>
	/// The loading timings default to 0.5 seconds each, unlike the 0.2/1 second pairs used for
	/// state changes and reset.
	/// </summary>
	public float _loadingStayToBlack = 0.5f;
	public float _loadingFadeIn = 0.5f;
	[Tooltip("Time to fade out on NextGameState (in seconds)")]
	public float _fadeOut = 0.2f;
	[Tooltip("Time to stay to black on NextGameState (in seconds)")]
	public float _stayToBlack = 1f;
	[Tooltip("Time to fade in on IGS start and IGS end (in seconds)")]
	public float _fadeIn = 0.2f;
	[Tooltip("Time to fade out on Reset (in seconds)")]
	public float _resetFadeOut = 0.2f;
	[Tooltip("Time to stay to black on Reset (in seconds)")]
	public float _resetStayToBlack = 1f;
	[Tooltip("Time to fade in on Reset (in seconds)")]
	public float _resetFadeIn = 0.2f;
	
	public GameStateSettings()
	{
	}
}

/// <summary>
/// Audio switches and timing values kept in the asset.
/// </summary>
[Serializable]
public class SoundSettings
{
	public bool disableMusic;
	public float tauntCooldown = 2f;
	public float howToPlayVolumeMod = 0.6f;
	
	/// <summary>
	/// MemberwiseClone copies every field; since these fields are all bools and floats, the copy
	/// shares nothing with the original.
	/// </summary>
	public SoundSettings ShallowCopy()
	{
		return this.MemberwiseClone() as SoundSettings;
	}
	
	public SoundSettings()
	{
	}
}

/// <summary>
/// Debug and development switches stored in the asset.
/// </summary>
[Serializable]
public class DebugSettings
{
	public bool showDebugUI = true;
	public string watermark;
	public bool enableDebugMenuInBuilds;
	public bool disablePauseOnFocusInEditor;
	public bool alwaysShowFPS;
	public DebugSettings.SpeedrunReportMode speedrunReportMode;
	public GameMode editorGameMode;
	public bool enableSavesLevelUp = true;
	public bool disableSteam = true;
	
	/// <summary>
	/// The watermark string reference is shared with the original, which does no harm because
	/// strings are immutable.
	/// </summary>
	public DebugSettings ShallowCopy()
	{
		return base.MemberwiseClone() as DebugSettings;
	}
	
	public DebugSettings()
	{
	}
	/// <summary>
	/// Unity stores this enum by its integer value, so reordering or inserting members changes what
	/// saved assets load as.
	/// </summary>
	[Serializable]
	public enum SpeedrunReportMode
	{
		SendScore,
		PredictionOnly,
		DontSend
	}
}

/// <summary>
/// Groups the visual effect settings; each member is another serializable block stored inline in
/// the asset.
/// </summary>
[Serializable]
public class VFXSettings
{
	public GlowAlphaSettings glowAlphaSettings;
	public XWeaponSwordTrailSettings xWeaponSwordTrailSettings;
	public VFXSpecialWarningSettings specialWarningSettings;
	public VFXLaserRendererSettings laserRendererSettings;
	public FurySettings furySettings;
	public WorldUISettings worldUiSettings;
	public WaterReflectionSettings waterReflectionSettings;
	public bool useDeferredDecals = true;
	
	public VFXSettings()
	{
	}
}

/// <summary>
/// Per-guardian lighting and skybox setups applied when fury starts, looked up through the
/// guardians array.
/// </summary>
[Serializable]
public class FurySettings
{
	[Serializable]
	public class FurySetup
	{
		public Material skybox;
		public Color lightColor;
		/// <summary>
		/// Range only limits the inspector slider; values set from code are not clamped.
		/// </summary>
		[Range( 0f, 8f )]
		public float lightIntensity;
		[Range( 0f, 1f )]
		public float lightShadowStrength;
		[Range( 0f, 1f )]
		public float ambientIntensity;
		public float reflectionIntensity;
		public float fadeDuration;
		
		public FurySetup()
		{
		}
	}
	[Serializable]
	public class Guardian
	{
		public string pawnName;
		public bool ignoreFury;
		public bool ignoreFuryTag;
		public FurySettings.FurySetup defaultSetup;
		public FurySettings.FurySetup furySetup;
		/// <summary>
		/// The default of -1000 stays below any phase number a guardian can have unless it is
		/// edited in the asset.
		/// </summary>
		public int furyOnPhase = -1000;
		/// <summary>
		/// Used only on Easy difficulty and only when zero or above; otherwise furyOnPhase
		/// applies.
		/// </summary>
		public int furyOnPhasePromenade = -1000;
		
		/// <summary>
		/// The copy shares the two FurySetup references with the original, so editing a setup
		/// through one affects both.
		/// </summary>
		public FurySettings.Guardian ShallowCopy()
		{
			return this.MemberwiseClone() as FurySettings.Guardian;
		}
		
		/// <summary>
		/// Example: on Easy with furyOnPhasePromenade = 2 this returns 2; with -1000 it falls
		/// back to furyOnPhase.
		/// </summary>
		public int GetFuryPhase()
		{
			// A furyOnPhasePromenade of 0 counts as set, since the test is >= 0.
			if( UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy && furyOnPhasePromenade >= 0 )
			{
				return this.furyOnPhasePromenade;
			}
			return this.furyOnPhase;
		}
		
		public Guardian()
		{
		}
	}
	public FurySettings.Guardian[] guardians;
	
	public FurySettings()
	{
	}
}

/// <summary>
/// Per-guardian dodge indicator rendering options, matched through pawnName.
/// </summary>
[Serializable]
public class WorldUISettings
{
	[Serializable]
	public class Guardian
	{
		public string pawnName;
		public DodgeIndicator.RenderMode renderMode;
		public float quadsOffsetFromGround;
		
		public Guardian()
		{
		}
	}
	public WorldUISettings.Guardian[] guardians;
	
	public WorldUISettings()
	{
	}
}

/// <summary>
/// Glow effect switch plus the default parameters used when useDefaultParameters is set.
/// </summary>
[Serializable]
public class GlowAlphaSettings
{
	public bool useGlowAlpha;
	public bool useDefaultParameters = true;
	public float defaultThreshold = 1f;
	public float defaultIntensity = 1.5f;
	public float defaultSaturation = 4f;
	public float defaultBlurSize = 2f;
	public int defaultBlurIterations = 2;
	
	public GlowAlphaSettings()
	{
	}
}

/// <summary>
/// Frame, granularity and fps counts for the sword trail, plus its default per-pawn colors.
/// </summary>
[Serializable]
public class XWeaponSwordTrailSettings
{
	public VFXPawnsColors defaultColors;
	public int maxFrame = 5;
	public int granularity = 15;
	public int fps = 15;
	
	public XWeaponSwordTrailSettings()
	{
	}
}

[Serializable]
public class VFXSpecialWarningSettings
{
	public VFXPawnsColors defaultColors;
	public float defaultStartSize = 5f;
	
	public VFXSpecialWarningSettings()
	{
	}
}

[Serializable]
public class VFXLaserRendererSettings
{
	public VFXPawnsColors defaultColors;
	
	public VFXLaserRendererSettings()
	{
	}
}

/// <summary>
/// One default color per pawn; every entry starts white until set in the asset.
/// </summary>
[Serializable]
public class VFXPawnsColors
{
	public Color McDefaultColor = Color.white;
	public Color LawDefaultColor = Color.white;
	public Color NemesisDefaultColor = Color.white;
	public Color WiseDefaultColor = Color.white;
	public Color ScaleDefaultColor = Color.white;
	public Color FatherDefaultColor = Color.white;
	public Color WingDefaultColor = Color.white;
	public Color AvengerDefaultColor = Color.white;
	public Color VoiceDefaultColor = Color.white;
	public Color MazeDefaultColor = Color.white;
	public Color ChallengerDefaultColor = Color.white;
	public Color HornDefaultColor = Color.white;
	public Color MothershipDefaultColor = Color.white;
	public Color BernardDefaultColor = Color.white;
	
	public VFXPawnsColors()
	{
	}
}

/// <summary>
/// Water reflection textures and materials, grouped so that each group pairs a reflection texture
/// with a no-reflection texture.
/// </summary>
[Serializable]
public class WaterReflectionSettings
{
	[Serializable]
	public class reflectionGroup
	{
		public Texture reflectionTexture;
		public Texture noReflectionTexture;
		public Material[] waterMaterials;
		
		public reflectionGroup()
		{
		}
	}
	public WaterReflectionSettings.reflectionGroup[] reflectionGroups;
	public bool Path;
	public bool Intro;
	public bool Outro;
	public bool Arena;
	public bool PostCombatPath;
	/// <summary>
	/// Defaults to true, while the per-section flags above start false.
	/// </summary>
	public bool useWaterReflection = true;
	
	public WaterReflectionSettings()
	{
	}
}

/// <summary>
/// Tuning for platform motion and camera catch-up speed along the path.
/// </summary>
[Serializable]
public class PathSettings
{
	[Serializable]
	public class Wise
	{
		public float triggerInPlatformDistance = 15f;
		public float triggerOutPlatformDistance = 18f;
		/// <summary>
		/// Eases from 0 to 1 over the input range 0 to 1.
		/// </summary>
		public AnimationCurve platformAnimationCurve = AnimationCurve.EaseInOut( 0f, 0f, 1f, 1f );
		public float idleOffsetMagnitude = 0.35f;
		public float idleTiltDegree = 20f;
		/// <summary>
		/// Stored as x = -1 and y = 1; the later Vector2 fields follow the same two-value pattern.
		/// </summary>
		public Vector2 randomTimeOffsetRange = new Vector2( -1f, 1f );
		public Vector2 randomSpeedRange = new Vector2( 0.5f, 1.2f );
		public Vector2 randomRotationSpeedRange = new Vector2( 5f, 15f );
		public float finishMoveSpeed = 5f;
		public float finishMoveMagnitude = 0.05f;
		[Tooltip( "Will be read from 0 to 2 (at 2 finish move is over. 0 on ordinate axis equal to initial position before finish move)" )]
		public AnimationCurve finishMoveCurve = AnimationCurve.Linear( 0f, 0f, 2f, 0f );
		
		public Wise()
		{
		}
	}
	[Serializable]
	public class Camera
	{
		[Tooltip( "When MC moves at normal speed, this is the camera catchup speed" )]
		public float cameraNormalCatchupSpeed = 2f;
		[Tooltip( "When MC moves at slow speed or stopped, this is the camera catchup speed" )]
		public float cameraSlowCatchupSpeed = 0.7f;
		
		public Camera()
		{
		}
	}
	public PathSettings.Wise wise;
	public PathSettings.Camera camera;
	
	public PathSettings()
	{
	}
}

/// <summary>
/// Rumble settings: VibrationSettings fields are events, and Vector2 fields are continuous motor
/// levels.
/// </summary>
[Serializable]
public class GeneralVibrationSettings
{
	public bool _disableVibration;
	[Tooltip( "Vibration when activating vibrations in menu" )]
	[Space]
	public VibrationSettings _activateVibrationFeedback;
	[Space]
	[Tooltip( "Play vibrations on hits" )]
	public VibrationSettings _hitsReceived;
	[Tooltip( "Play vibrations on hits" )]
	public VibrationSettings _tensionModeHitsReceived;
	[Tooltip( "Play vibrations on knockdown" )]
	public VibrationSettings _knockdownMC;
	[Space]
	[Tooltip( "Value of the vibration just before the slash is fully charged (X: leftMotor, Y: RightMotor)" )]
	public Vector2 _chargingSlashMaxVibration;
	[Tooltip( "Play vibration when the sword becomes fully charged" )]
	public VibrationSettings _chargedSlashEvent;
	[Tooltip( "Value of the vibration once the slash is fully charged (X: leftMotor, Y: RightMotor)" )]
	public Vector2 _fullyChargedSlashVibration;
	[Tooltip( "Play vibrations on slash released" )]
	public VibrationSettings _slashEvent;
	[Space]
	[Tooltip( "Value of the vibration just before the dodge is fully charged (X: leftMotor, Y: RightMotor)" )]
	public Vector2 _chargingDodgeMaxVibration;
	[Tooltip( "Play vibration when the dodge becomes fully charged" )]
	public VibrationSettings _chargedDodgeEvent;
	[Tooltip( "Value of the vibration once the dodge is fully charged (X: leftMotor, Y: RightMotor)" )]
	public Vector2 _fullyChargedDodgeVibration;
	[Tooltip( "Play vibrations on dodge released" )]
	public VibrationSettings _dodgeEvent;
	[Tooltip( "Value of the vibration just before the gun is fully charged (X: leftMotor, Y: RightMotor)" )]
	[Space]
	public Vector2 _chargingGunMaxVibration;
	[Tooltip( "Play vibration when the gun becomes fully charged" )]
	public VibrationSettings _chargedGunEvent;
	[Tooltip( "Value of the vibration once the gun is fully charged (X: leftMotor, Y: RightMotor)" )]
	public Vector2 _fullyChargedGunVibration;
	[Tooltip( "Play vibrations on charge shoot released" )]
	public VibrationSettings _shootEvent;
	[Space]
	[Tooltip( "Play vibrations on parry" )]
	public VibrationSettings _parry;
	[Tooltip( "Play vibrations on just in time parry" )]
	public VibrationSettings _justInTimeParry;
	[Tooltip( "Play vibrations on heal pickedup" )]
	public VibrationSettings _healPickedup;
	[Tooltip( "Value of the default vibration during melee (X: leftMotor, Y: RightMotor)" )]
	[Space]
	public Vector2 _meleeAttack;
	[Tooltip( "Value of the default vibration during grab (X: leftMotor, Y: RightMotor)" )]
	public Vector2 _grab;
	[Tooltip( "Value of the default vibration during tension mode (X: leftMotor, Y: RightMotor)" )]
	[Space]
	public Vector2 _tensionMode;
	[Tooltip( "Modifies the vibration power on XBoxOne" )]
	[Space]
	public float _xboxOneModifier;
	
	public GeneralVibrationSettings()
	{
	}
}

/// <summary>
/// Aim assist radii and angular speed for the sword and for both the old and the new gun system.
/// </summary>
[Serializable]
public class AimingSettings
{
	[Tooltip( "Use new or old system" )]
	[Header( "New Gun System" )]
	public bool useNewSystem;
	[Tooltip( "Show visual debug for aiming" )]
	public bool debugVisual;
	[Tooltip( "Show MC potential targets" )]
	[Space]
	public bool debugMCGunMultiTargetAiming;
	[Tooltip( "For aim assist, aiming must hit this target radius for it to be considered aiming on the target" )]
	[Header( "Sword System" )]
	public float swordAssistedAimTargetRadius = 4f;
	[Header( "Old Gun System" )]
	[Tooltip( "For aim assist, aiming must hit this target radius for it to be considered aiming on the target" )]
	public float gunAssistedAimTargetRadiusOld = 8f;
	[Tooltip( "For aim assist, if aiming within this radius, the value gunAssistedAimTargetModifier below is used" )]
	public float gunAssistedAimTargetRadius = 2f;
	[Tooltip( "For aim assist, if aiming is inside gunAssistedAimTargetRadius, the angle between raw input and target will be modified by this value" )]
	public float gunAssistedAimTargetModifier = 0.33f;
	[Tooltip( "For aim assist, if aiming is between gunAssistedAimTargetRadius and this value, the aiming will be the raw input rotated towards the target" )]
	public float gunAssistedAimTargetLargeRadius = 4f;
	[Tooltip( "For aim assist, maximum angular speed of MC aiming" )]
	public float aimMaxAngularSpeed = 180f;
	
	public AimingSettings()
	{
	}
}

/// <summary>
/// Build-specific switches; some fields are hidden from the inspector but still serialized.
/// </summary>
[Serializable]
public class BuildParameters
{
	[Tooltip( "This will overwrite some settings to make specific build" )]
	public BuildParameters.BuildMode buildMode;
	[Tooltip( "True : use the new pool system where poolables are created in scene before play mode. False : use old system where poolables are created at runtime" )]
	public bool usePoolSceneSystem;
	[HideInInspector]
	public bool includeAvengerInStory;
	[HideInInspector]
	public bool includeAvengerInPractice;
	[Tooltip( "PS4 only - Disc version has the DLC unlocked by default" )]
	public bool isDiscVersion;
	public bool includeChineseLoc;
	public bool useChineseSplashscreen;
	
	public bool IsBuildDemo()
	{
		return false;
	}
	
	public bool IsBuildSoumission()
	{
		return false;
	}
	
	public BuildParameters ShallowCopy()
	{
		// Every field here is an enum or a bool, so the copy is fully independent of the original.
		return this.MemberwiseClone() as BuildParameters;
	}
	/// <summary>
	/// Unity stores this enum by its integer value, so the member order must stay stable for saved
	/// assets.
	/// </summary>
	public enum BuildMode
	{
		Normal,
		DemoEU,
		DemoUS,
		Soumission
	}
}

/// <summary>
/// The log types to show, held as a flag set edited through the BitMask attribute.
/// </summary>
[Serializable]
public class LoggerSettings
{
	[BitMask( typeof( ELogType ), true )]
	[Tooltip( "Types of logs to show" )]
	public ELogType logFilter;
	
	public LoggerSettings()
	{
	}
}

/// <summary>
/// Mouse and keyboard control options, including reticle behavior and menu scroll timing.
/// </summary>
[Serializable]
public class MouseKeyboardSettings
{
	[Tooltip( "Type of mouse control" )]
	public ReticleControlType reticleControlType;
	[Tooltip( "Type of dodge and slash control" )]
	public bool useReticleForActionDirection;
	[Tooltip( "Invert pitch controls" )]
	public bool invertPitchControls = true;
	public float doubleClickDelay = 0.2f;
	[Tooltip( "Value required to activate a scroll in a menu" )]
	public float scrollSensitivity = 0.1f;
	[Tooltip( "Time before the next scroll is triggered (when using mouse wheel)" )]
	public float timeBetweenScrolls = 0.005f;
	[Tooltip( "The maximum distance the reticle can get from the MC when MouseControl is Galak-Z" )]
	public float reticleMaxDistance = 6f;
	[Tooltip( "Sensitivity of the galak-Z Reticle Movement" )]
	public float galakZSensitivity = 0.05f;
	[Tooltip( "Used to define if the mouse pointer should be locked in the middle of the game area in editor mode" )]
	public bool galakZInEditorLockMouse;
	
	public MouseKeyboardSettings()
	{
	}
}

/// <summary>
/// Leaderboard identifiers per platform, plus Steam board names and Xbox One statistic names.
/// </summary>
[Serializable]
public class UnitySocialSettings
{
	[Serializable]
	public class RankingID
	{
		public string furiClearTimeBoardID;
		public string furiHitsBoardID;
		public string furierClearTimeBoardID;
		public string furierHitsBoardID;
		
		public RankingID()
		{
		}
	}
	public UnitySocialSettings.RankingID steam;
	public UnitySocialSettings.RankingID ps4;
	public UnitySocialSettings.RankingID xboxOne;
	public string steamFuriClearTimeBoardName;
	public string steamFuriHitsBoardName;
	public string xboxOneFuriClearTimeStatisticsName;
	public string xboxOneFuriHitsStatisticsName;
	
	public UnitySocialSettings()
	{
	}
}

/// <summary>
/// Values a player's settings start from, such as subtitles, language, voice and HUD visibility.
/// </summary>
[Serializable]
public class DefaultGameSettings
{
	public bool _countersOnHUD;
	public SettingsManager.GraphicDuelsSettings.TimeMode _timeModeOnHUD;
	public bool _enableSubtitle;
	public string _language = "English";
	public string _voice = "English(US)";
	public bool _showHUD = true;
	
	public DefaultGameSettings()
	{
	}
}

/// <summary>
/// Flags for moments at which a garbage collection may be requested; all start false in a new
/// instance.
/// </summary>
[Serializable]
public class GCCollectSettings
{
	public bool OnPauseStart;
	public bool OnPauseEnd;
	public bool OnFade;
	public bool OnGameState;
	public bool OnRestart;
	public bool OnIGSStart;
	public bool OnIGSEnd;
	
	public GCCollectSettings()
	{
	}
}

/// <summary>
/// Render texture resolutions per game section, set for PS4 and Xbox One only.
/// </summary>
[Serializable]
public class RenderResolutions
{
	[Serializable]
	public class PlatformResolution
	{
		public RenderTextureResolution defaultResolution;
		public RenderTextureResolution cutscene;
		public RenderTextureResolution path;
		public RenderTextureResolution arena;
		
		public PlatformResolution()
		{
		}
	}
	public RenderResolutions.PlatformResolution ps4;
	public RenderResolutions.PlatformResolution xboxOne;
	
	public RenderResolutions()
	{
	}
}
