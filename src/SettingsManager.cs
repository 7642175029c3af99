/*
 * Holds the player's settings for graphics, audio, input and debug in one SettingsData object,
 * which is loaded through SaveManager when the singleton is first created and saved back on
 * request. Each nested settings class implements ISerializable. Its deserialization constructor
 * reads each named value inside a try/catch and falls back to a default, and GetObjectData writes
 * the same names. Most property setters push the new value into Unity (Screen, QualitySettings) or
 * the localization manager, then raise a change event when the value differs. Callers flag edits
 * with NotifyChange and persist them with SaveIfChanged, and Reload replaces the whole object and
 * raises OnSettingsReloaded.
 */
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Steamworks;
public class SettingsManager : ISingleton
{
	/// <summary>
	/// Created lazily by Instance; IsAvailable checks it without creating it.
	/// </summary>
	static SettingsManager _instance = null;
	/// <summary>
	/// Null until OnLoaded or OnReloaded runs, and set back to null at the start of Reload; IsReady
	/// reports exactly this.
	/// </summary>
	SettingsData _data;
	/// <summary>
	/// Root object stored in the settings file. The debug settings are excluded from XML and never
	/// written by GetObjectData, so they restart from their constructor defaults on every load.
	/// </summary>
	[System.Serializable]
	[XmlRoot(ElementName="SettingsData")]
	public class SettingsData : ISerializable
	{
		/// <summary>
		/// Holds the build number read from the file; GetObjectData does not write this field back.
		/// </summary>
		int _appVersionBuild = 0;
		public bool _firstTime = true;
		public GraphicDuelsSettings _graphicsSettings = new GraphicDuelsSettings();
		public AudioDuelsSettings _audioSettings = new AudioDuelsSettings();
		public InputSettings _inputSettings = new InputSettings();
		[XmlIgnore]
		public DebugSettings _debugSettings = new DebugSettings();

		/// <summary>
		/// Used when no file exists or the loaded object is not a SettingsData; _firstTime stays
		/// true only on this path.
		/// </summary>
		public SettingsData()
		{
			_graphicsSettings = new GraphicDuelsSettings();
			_audioSettings = new AudioDuelsSettings();
			_inputSettings = new InputSettings();
			_appVersionBuild = 0;
			_firstTime = true;
		}

		/// <summary>
		/// Field initializers run before this body, so the default nested constructors (including
		/// any resolution change in GraphicDuelsSettings) run first. Each section is then read
		/// separately, so a missing or mistyped entry resets only that section.
		/// </summary>
		public SettingsData(SerializationInfo info, StreamingContext context)
		{
			try
			{
				_graphicsSettings = (GraphicDuelsSettings)info.GetValue("Graphics", typeof(GraphicDuelsSettings));
			}
			catch
			{
				_graphicsSettings = new GraphicDuelsSettings();
			}

			try
			{
				_audioSettings = (AudioDuelsSettings)info.GetValue("Audio", typeof(AudioDuelsSettings));
			}
			catch
			{
				_audioSettings = new AudioDuelsSettings();
			}

			try
			{
				_inputSettings = (InputSettings)info.GetValue("Input", typeof(InputSettings));
			}
			catch
			{
				_inputSettings = new InputSettings();
			}

			try
			{
				AppVersionBuild = (int)info.GetValue("AppVersionBuild", typeof(int));
			}
			catch
			{
				AppVersionBuild = 0;
			}

			// Marks an object that came from a file, as opposed to the freshly built default.
			_firstTime = false;
		}

		public int AppVersionBuild
		{
			get { return _appVersionBuild; }
			set { _appVersionBuild = value; }
		}

		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Graphics", _graphicsSettings, typeof(GraphicDuelsSettings));
			info.AddValue("Audio", _audioSettings, typeof(AudioDuelsSettings));
			info.AddValue("Input", _inputSettings, typeof(InputSettings));
			// Stamps the running build from BuildVersion rather than the stored value, so after a
			// load AppVersionBuild tells which build wrote the file.
			info.AddValue("AppVersionBuild", BuildVersion.GetInstance().appVersionBuild, typeof(int));
		}
	}

	
	/// <summary>
	/// Only the HUD flags, time mode, brightness, language, VSync, resolution quality and HUD
	/// offset are serialized. Resolution, refresh rate, fullscreen and quality level are not, so
	/// they come from Unity's current state.
	/// </summary>
	[System.Serializable]
	public class GraphicDuelsSettings : ISerializable
	{
		public enum TimeMode
		{
			No,
			Walkthrough,
			Bossfight,
			Session
		}

		public event System.Action<Resolution> ResolutionChanged;
		public event System.Action<bool> FullscreenChanged;
		public event System.Action<float> ResolutionQualityChanged;
		public event System.Action<int> QualityChanged;
		public event System.Action<int> VSyncChanged;
		public event System.Action<float> BrightnessChanged;
		public event System.Action<bool> DisplayHUDChanged;
		public event System.Action<float> HUDPositionChanged;
		public event System.Action<bool> DisplayHitsChanged;
		public event System.Action<TimeMode> DisplayTimeChanged;
		
		[XmlIgnore]
		public Resolution CurrentResolution
        {
            // Built from the window size (Screen.width/height) combined with the preferred refresh
            // rate, not from Screen.currentResolution.
            get { return new Resolution(){width = Screen.width, height = Screen.height, refreshRate = _preferredRefreshRate}; }
		}
		
		Vector2 _preferredResolution;
		int _preferredRefreshRate = 0;

		[XmlIgnore]
		public Vector2 PreferredResolution 
		{ 
			get { return _preferredResolution; } 
			set { 
				// Assigning an equal value skips SetResolution, so Screen.SetResolution is not
				// called again for the same size.
				if(value != _preferredResolution)
				{
					_preferredResolution = value;
					SetResolution (_preferredResolution, PreferredRefreshRate);
				}
			}
		}

		public Resolution[] Resolutions
		{
			get{
				return Screen.resolutions;
			}
		}
		
		[XmlIgnore]
		public int PreferredRefreshRate 
		{ 
			get { return _preferredRefreshRate; } 
			set { 
				if(value != _preferredRefreshRate)
				{
					_preferredRefreshRate = value;
					SetResolution (PreferredResolution, _preferredRefreshRate);
				}
			}
		}

		public System.Collections.Generic.List<int> RefreshRates (Resolution reference)
		{
			System.Collections.Generic.List<Resolution> resolutions = new System.Collections.Generic.List<Resolution> (Screen.resolutions);
			return resolutions.Where (r => r.width == reference.width && r.height == reference.height).Select(r => r.refreshRate).Distinct().ToList();
		}

		float _resolutionQuality = 1.0f;
		public float ResolutionQuality
		{
			get { return _resolutionQuality; }
			// Raises the event on every assignment, even an unchanged one, and does not clamp the
			// value.
			set
			{ 
				_resolutionQuality = value; 
				if(ResolutionQualityChanged != null)
					ResolutionQualityChanged(value);
			}
		}

		/// <summary>
		/// Cached fullscreen flag, initialized from Screen.fullScreen when the object is built;
		/// SetResolution also passes this cache.
		/// </summary>
		bool _fullscreen = Screen.fullScreen;
		int _fullscreenFrame = -1;
		[XmlIgnore]
		public bool FullScreen
		{ 
			get
			{ 
				// Reads Screen.fullScreen at most once per frame. Because the setter stamps the
				// frame, a read in the same frame returns the value just set instead of what
				// Screen.fullScreen reports.
				if(_fullscreenFrame != Time.frameCount)
				{
					_fullscreen = Screen.fullScreen;
					_fullscreenFrame = Time.frameCount;
				}
				return _fullscreen;
			}
			set
			{ 
				Screen.fullScreen = _fullscreen = value;
				_fullscreenFrame = Time.frameCount;
				if(FullscreenChanged != null)
					FullscreenChanged(_fullscreen); 
			}
		}

		/// <summary>
		/// Walks Screen.resolutions in order, keeping the last mode that fits within both preferred
		/// dimensions, and stops at the first mode larger in both, switching to that mode only if
		/// it is nearer by vector distance. Example: preferred 1900x1000 with modes 1600x900 and
		/// 1920x1080 keeps 1600x900 (distance about 316), then picks 1920x1080 (distance about 82).
		/// Modes larger in only one dimension are skipped.
		/// </summary>
		void SetResolution(Vector2 preferredResolution, int preferredRefreshRate)
		{
			Vector2 resolution = Vector2.zero;
			foreach(Resolution r in Screen.resolutions)
			{
				if (r.width <= preferredResolution.x && r.height <= preferredResolution.y)
				{
					resolution = Vector2.right * r.width + Vector2.up * r.height;
				}
				if(r.width > preferredResolution.x && r.height > preferredResolution.y)
				{
					if((resolution - preferredResolution).magnitude > (Vector2.right * r.width + Vector2.up * r.height - preferredResolution).magnitude)
						resolution = Vector2.right * r.width + Vector2.up * r.height;
					break;
				}
			}
			// When no mode was chosen, the preferred size is applied as it is.
			if (resolution == Vector2.zero)
				resolution = preferredResolution;
			
			// Passes the requested refresh rate even if the chosen mode was listed with a
			// different one.
			Screen.SetResolution((int)resolution.x, (int)resolution.y, _fullscreen, preferredRefreshRate);

			// The event carries the chosen size, which can differ from PreferredResolution;
			// _preferredResolution is left unchanged.
			Resolution res = new Resolution();
			res.width = (int)resolution.x;
			res.height = (int)resolution.y;
			res.refreshRate = preferredRefreshRate;
			if(ResolutionChanged != null)
				ResolutionChanged(res);

				}

		/// <summary>
		/// Reads Unity's quality level directly. The setter applies the new level with expensive
		/// changes off, then re-applies the stored _vSync, because each Unity quality level carries
		/// its own vSyncCount.
		/// </summary>
		[XmlIgnore]
		public int CurrentQuality
		{
			get{ return QualitySettings.GetQualityLevel(); }
			set
			{ 
				if(QualitySettings.GetQualityLevel() != value)
				{
					QualitySettings.SetQualityLevel(value,false);
					QualitySettings.vSyncCount = _vSync;
					if(QualityChanged != null)
						QualityChanged(value);
				} 
			}
		}

		/// <summary>
		/// Last value given to VSync, kept so that CurrentQuality can restore it; it is 0 until
		/// VSync is set. The getter reads QualitySettings, not this field.
		/// </summary>
		int _vSync;
		public int VSync
		{
			get{ return QualitySettings.vSyncCount; }
			set
			{ 
				_vSync = value;
				if(value != QualitySettings.vSyncCount)
				{
					QualitySettings.vSyncCount = value;
					if(VSyncChanged != null)
						VSyncChanged(value);
				} 
			}
		}
		
		float _brightness = 0.5f;
		public float Brightness
		{
			get
			{ 
				return _brightness; 
			}
			set
			{ 
				// Clamped to 0..1, so setting 1.4 stores 1, and the event fires only if the
				// clamped value changes.
				float val = Mathf.Clamp(value, 0f, 1f);
				if(val != _brightness)
				{
					_brightness = val;
					if(BrightnessChanged != null)
						BrightnessChanged(_brightness);
				}
			}
		}

		/// <summary>
		/// Unclamped vertical offset for the HUD; its setter raises HUDPositionChanged on change.
		/// </summary>
		float _HUDPositionOffset;

		bool _displayHUD = true;
		public bool DisplayHUD 
		{ 
			get
			{ 
				return _displayHUD; 
			}
			set
			{
				if(value != _displayHUD)
				{
					_displayHUD = value;
					if(DisplayHUDChanged != null)
						DisplayHUDChanged(value);
				}
			}
		}

		public float HUDPositionOffset 
		{ 
			get
			{ 
				return _HUDPositionOffset; 
			}
			set
			{
				if(value != _HUDPositionOffset)
				{
					_HUDPositionOffset = value;
					if(HUDPositionChanged != null)
						HUDPositionChanged(value);
				}
			}
		}

		bool _displayHits;
		public bool DisplayHits 
		{ 
			get
			{ 
				return _displayHits; 
			}
			set
			{
				if(value != _displayHits)
				{
					_displayHits = value;
					if(DisplayHitsChanged != null)
						DisplayHitsChanged(value);
				}
			}
		}

		TimeMode _displayTime;
		public TimeMode DisplayTime
		{ 
			get
			{ 
				return _displayTime; 
			}
			set
			{ 
				if(value != _displayTime)
				{
					_displayTime = value;
					if(DisplayTimeChanged != null)
						DisplayTimeChanged(value);
				}
			}
		}

		/// <summary>
		/// Nothing is stored here: the getter and setter go straight to the shared
		/// LocalizationManager, so any assignment, including one made in a constructor, changes the
		/// active language immediately.
		/// </summary>
		public string Language
		{
			
			get
			{
				return LocalizationManager.Instance.CurrentLanaguage;
			}
			set
			{
				if(value != LocalizationManager.Instance.CurrentLanaguage)
				{
					LocalizationManager.Instance.CurrentLanaguage = value;
				}
			}

		}

		/// <summary>
		/// Events raised by these setters reach no handlers, because the object is new. The
		/// preferred fields are still 0 and zero here, so the window size is taken. If its aspect
		/// is not 16:9 within 0.001 (for example 1280x800, ratio 1.6), the last entry of
		/// Screen.resolutions is used with its refresh rate and applied; 1920x1080 is kept with no
		/// call.
		/// </summary>
		public GraphicDuelsSettings()
		{
			DisplayHUD = Tweakables.instance.defaultGameSettings._showHUD;
			DisplayTime = Tweakables.instance.defaultGameSettings._timeModeOnHUD;
			DisplayHits = Tweakables.instance.defaultGameSettings._countersOnHUD;
			Brightness = 0.5f;
			FindDefaultLanguage ();
			var change = false;
			if(_preferredRefreshRate == 0)
				_preferredRefreshRate = Screen.currentResolution.refreshRate;
			if(_preferredResolution == Vector2.zero)
			{
				_preferredResolution.x = CurrentResolution.width;
				_preferredResolution.y = CurrentResolution.height;
				if(Mathf.Abs(_preferredResolution.x/_preferredResolution.y -(float)16/9) > 0.001f)
				{
					var lastResolution = Screen.resolutions[Screen.resolutions.Length-1];
					_preferredResolution.x = lastResolution.width;
					_preferredResolution.y = lastResolution.height;
					_preferredRefreshRate = lastResolution.refreshRate;

					change = true;
				}
			}
			if(change)
				SetResolution(_preferredResolution, _preferredRefreshRate);

		}

		/// <summary>
		/// The first four values share one try block, so a failure on any of them resets all four
		/// to defaults, even those already read. Resolution fields are not read, so a loaded object
		/// keeps PreferredResolution zero and PreferredRefreshRate 0 and applies no resolution.
		/// </summary>
		public GraphicDuelsSettings(SerializationInfo info, StreamingContext context)
		{
			try
			{
				DisplayHUD = (bool)info.GetValue("DisplayHUD", typeof(bool));
				DisplayTime = (TimeMode)(int)info.GetValue("Time", typeof(TimeMode));
				DisplayHits = (bool)info.GetValue("Hits", typeof(bool));
				Brightness = (float)info.GetValue("Brightness", typeof(float));
			}
			catch
			{
				DisplayHUD = Tweakables.instance.defaultGameSettings._showHUD;
				DisplayTime = Tweakables.instance.defaultGameSettings._timeModeOnHUD;
				DisplayHits = Tweakables.instance.defaultGameSettings._countersOnHUD;
				Brightness = 0.5f;
			}
			
			try
			{
				// Goes through the Language setter, so loading settings switches the localization
				// manager's language.
				Language = (string)info.GetValue("Language", typeof(string));
			}
			catch
			{
				FindDefaultLanguage ();
			}
	
			try
			{
				VSync = (int)info.GetValue("VSync", typeof(int));
			}
			catch
			{
				// A missing entry also writes vSyncCount 0 into QualitySettings through the setter
				// whenever it differs.
				VSync = 0;
			}

			try
			{
				ResolutionQuality = (float)info.GetValue("ResolutionQuality", typeof(float));
			}
			catch
			{
				ResolutionQuality = 1.0f;
			}	

			try
			{
				HUDPositionOffset = (float)info.GetValue("HUDPositionOffset", typeof(float));
			}
			catch
			{
				HUDPositionOffset = 0.0f;
			}
		}
		
		
		/// <summary>
		/// Writes the same eight names the deserialization constructor reads. VSync comes from
		/// QualitySettings and Language from the localization manager, not from fields.
		/// </summary>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue("DisplayHUD",  DisplayHUD, typeof(bool));
			info.AddValue("Time", DisplayTime, typeof(TimeMode));
			info.AddValue("Hits", DisplayHits, typeof(bool));
			info.AddValue("Brightness", Brightness, typeof(float));
			info.AddValue("Language", Language, typeof(string));
			info.AddValue("VSync", VSync, typeof(int));
			info.AddValue("ResolutionQuality", ResolutionQuality, typeof(float));
			info.AddValue("HUDPositionOffset", HUDPositionOffset, typeof(float));
		}

		/// <summary>
		/// With Steam running, maps Steam's game-language names to the codes used by the
		/// localization manager. Both Chinese variants give ZH_HANS only when the build includes
		/// Chinese, and unknown names fall back to the Tweakables default. Without Steam,
		/// SystemLanguage is used, which also returns that default.
		/// </summary>
		private void FindDefaultLanguage ()
		{
			if(SteamManager.Initialized)
			{
				string lang = SteamApps.GetCurrentGameLanguage();
				switch (lang) 
				{
				case("french"):
					lang = "FR";
					break;
				case("japanese"):
					lang = "JA";
					break;
				case("german"):
					lang = "DE";
					break;
				case("russian"):
					lang = "RU";
					break;
				case("italian"):
					lang = "IT";
					break;
				case("spanish"):
					lang = "ES";
					break;
				case("portuguese"):
					lang = "PTBR";
					break;
				case("schinese"):
					lang = (Tweakables.instance.buildParameters.includeChineseLoc)? "ZH_HANS" : Tweakables.instance.defaultGameSettings._language;
					break;
				case("tchinese"):
					lang = (Tweakables.instance.buildParameters.includeChineseLoc)? "ZH_HANS" : Tweakables.instance.defaultGameSettings._language;
					break;
				case("english"):
					lang = "EN";
					break;
				default:
					lang = Tweakables.instance.defaultGameSettings._language;
					break;
				}
				Language = lang;
			}
			else
				Language = SystemLanguage;
		}
	}

	/// <summary>
	/// Audio settings with per-bus volumes keyed by AK game-parameter IDs. The subtitle,
	/// voice-language and mix setters raise their events only on change.
	/// </summary>
	[System.Serializable]
	public class AudioDuelsSettings : ISerializable
	{

		public enum MixSettings
		{
			Stereo_Speakers,
			Stereo_Headphones,
			Surround_51,
			TV
		}

		public event System.Action<uint, float> BusVolumeChanged;
		public event System.Action<bool> SubtitlesChanged;
		public event System.Action VoiceLanguageChanged;
		public event System.Action<MixSettings> MixSettingsChanged;

		bool _subtitles;
		string _voiceLanguage;

		/// <summary>
		/// The defaults are 100 for SFX, music and voice. Master volume is never kept here:
		/// SetBusVolume skips it and the loader removes it.
		/// </summary>
		public SerializableDictionary<uint, float> _busVolume = new SerializableDictionary<uint, float>();

		public AudioDuelsSettings()
		{
			_busVolume = new SerializableDictionary<uint, float>();
			_busVolume.Add(AK.GAME_PARAMETERS.SFX_VOLUME, 100.0f);
			_busVolume.Add(AK.GAME_PARAMETERS.MUSIC_VOLUME, 100.0f);
			_busVolume.Add(AK.GAME_PARAMETERS.VOICE_VOLUME, 100.0f);
			_subtitles = Tweakables.instance.defaultGameSettings._enableSubtitle;
			FindDefaultLanguage ();
			_mixSettings = MixSettings.Stereo_Speakers;
		}
		
		public AudioDuelsSettings(SerializationInfo info, StreamingContext context)
		{
			try
			{
				// Any other keys found in the file are kept. If the entry is unreadable, the three
				// default buses at 100 are rebuilt.
				_busVolume = SerializationHelper.GetDictionaryValue<uint, float>("BusVolume", info);
				if(_busVolume.ContainsKey(AK.GAME_PARAMETERS.MASTER_VOLUME))
					_busVolume.Remove(AK.GAME_PARAMETERS.MASTER_VOLUME);
			}
			catch
			{
				_busVolume = new SerializableDictionary<uint, float>();
				_busVolume.Add(AK.GAME_PARAMETERS.SFX_VOLUME, 100.0f);
				_busVolume.Add(AK.GAME_PARAMETERS.MUSIC_VOLUME, 100.0f);
				_busVolume.Add(AK.GAME_PARAMETERS.VOICE_VOLUME, 100.0f);
			}

			try
			{
				_subtitles = (bool)info.GetValue("Subtitles", typeof(bool));
			}
			catch
			{
				_subtitles = Tweakables.instance.defaultGameSettings._enableSubtitle;
			}

			try
			{
				_voiceLanguage = (string)info.GetValue("VoiceLanguage", typeof(string));
			}
			catch
			{
				// This FindDefaultLanguage only sets _voiceLanguage and raises no event.
				FindDefaultLanguage ();
			}

			try
			{
				_mixSettings = (MixSettings) (int)info.GetValue("MixSettings", typeof(MixSettings));
			}
			catch
			{
				_mixSettings = MixSettings.Stereo_Speakers;
			}
		}
		
		public bool Subtitles 
		{
			get { return _subtitles; }
			set
			{
				if (value != _subtitles) {
					_subtitles = value;
					if(SubtitlesChanged !=null)
						SubtitlesChanged(value);
				}
			}
		}
		
		public string VoiceLanguage 
		{
			get { return _voiceLanguage; }
			set { 
				// The event carries no argument; handlers read VoiceLanguage.
				if (value != _voiceLanguage) {
					_voiceLanguage = value; 
					if(VoiceLanguageChanged!=null)
						VoiceLanguageChanged();
				}
			}
		}

		MixSettings _mixSettings;
		public MixSettings Mix 
		{
			get { return _mixSettings; }
			set { 
				if(value != _mixSettings)
				{
					_mixSettings = value; 
					if(MixSettingsChanged != null)
						MixSettingsChanged(_mixSettings);
				}
			}
		}

		public float GetBusVolume(AkRTPCReference bus)
		{
			return GetBusVolume (bus.ID);
		}

		/// <summary>
		/// Returns the stored volume, or else asks SoundManager for the bus's global RTPC value
		/// (null game object); master always takes the second path.
		/// </summary>
		public float GetBusVolume(uint bus)
		{
			if(_busVolume.ContainsKey(bus))
			{
				return _busVolume[bus];
			}
			else
			{
				return SoundManager.Instance.GetRTPC(bus, null);
			}
		}

		public void SetBusVolume(AkRTPCReference bus, float volume)
		{
			SetBusVolume(bus.ID, volume);
		}

		/// <summary>
		/// The event is raised on every call, even when the value is unchanged or the bus is
		/// master. For example, SetBusVolume(MASTER_VOLUME, 80) leaves the dictionary untouched,
		/// but handlers still receive (MASTER_VOLUME, 80).
		/// </summary>
		public void SetBusVolume(uint bus, float volume)
		{

			if(bus != AK.GAME_PARAMETERS.MASTER_VOLUME)
			{
				if(_busVolume.ContainsKey(bus))
				{
					if(_busVolume[bus] != volume)
						_busVolume[bus] = volume;
				}
				else
				{
					_busVolume.Add(bus, volume);
				}
			}
			if(BusVolumeChanged !=null)
				BusVolumeChanged(bus, volume);
		}
		
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// The dictionary goes through SerializationHelper under "BusVolume", the same name the
			// loading constructor reads.
			SerializationHelper.AddDictionaryValue<uint, float>("BusVolume", info, _busVolume);
			info.AddValue("Subtitles", _subtitles, typeof(bool));
			info.AddValue("VoiceLanguage", VoiceLanguage, typeof(string));
			info.AddValue("MixSettings", _mixSettings, typeof(MixSettings));
		}

		/// <summary>
		/// Maps Steam's language to a voice-bank name; only French and Japanese differ from English
		/// (US). Without Steam, the voice from Tweakables is used.
		/// </summary>
		private void FindDefaultLanguage ()
		{
			if(SteamManager.Initialized)
			{
				string lang = SteamApps.GetCurrentGameLanguage();
				switch (lang) 
				{
				case("french"):
					lang = "French (France)";
				break;
				case("japanese"):
					lang = "Japanese";
					break;
				case("english"):
					lang = "English (US)";
					break;
				default:
					lang = "English (US)";
					break;
				}
				_voiceLanguage = lang;
			}
			else
				_voiceLanguage = Tweakables.instance.defaultGameSettings._voice;
		}
		
	}

	/// <summary>
	/// Not written by SettingsData, so these flags never persist between loads.
	/// </summary>
	[System.Serializable]
	public class DebugSettings
	{
		public event System.Action OnDebugSettingsChanged;
		
		bool _enableDebug;
		public bool EnableDebug
		{
			get{return _enableDebug;}
			// Enabling or disabling debug also sets _showUI to the same value; ShowUI reads true
			// only when both flags are set.
			set{
				if(_enableDebug != value)
				{
					_enableDebug = value;
					_showUI = value;
					if(OnDebugSettingsChanged != null)
						OnDebugSettingsChanged();
				}
			}
		}
		bool _showUI;
		public bool ShowUI
		{
			get{return _enableDebug && _showUI;}
			set{
				if(_showUI != value)
				{
					_showUI = value;
					if(OnDebugSettingsChanged != null)
						OnDebugSettingsChanged();
				}
			}
		}
		bool _showMainMenuDebug;
		public bool ShowMainMenuDebug
		{
			get{return _showMainMenuDebug;}
			set{
				if(_showMainMenuDebug != value)
				{
					_showMainMenuDebug = value;
					if(OnDebugSettingsChanged != null)
						OnDebugSettingsChanged();
				}
			}
		}

		public DebugSettings()
		{
			// EnableDebug is already false at this point, so the next line changes nothing and
			// raises no event.
			ShowUI = Tweakables.instance.debugSettings.showDebugUI;
			EnableDebug = false;
		}

		/// <summary>
		/// Plain field with no change event.
		/// </summary>
		public bool ShowGamepadDebug;
	}

	/// <summary>
	/// Holds the gamepad layout, vibration and reticle mode, whose setters raise events on change;
	/// the two other properties are plain. Defaults are layout A and vibration on, with the rest
	/// taken from the Tweakables mouse and keyboard settings.
	/// </summary>
	[System.Serializable]
	public class InputSettings : ISerializable
	{
		public event System.Action<GamepadLayout> OnGamepadLayoutChanged;
		public event System.Action<bool> OnVibrationChanged;
		public event System.Action<ReticleControlType> OnReticleModeChanged; 

		GamepadLayout _gamepadLayout;
		public GamepadLayout GamepadLayout
		{
			get { return _gamepadLayout; }
			set {
				if(_gamepadLayout != value)
				{
					_gamepadLayout = value;
					if(OnGamepadLayoutChanged != null)
						OnGamepadLayoutChanged(_gamepadLayout);
				}
			}
		}
		bool _vibration;
		public bool Vibration
		{
			get { return _vibration; }
			set {
				if(_vibration != value)
				{
					_vibration = value;
					if(OnVibrationChanged != null)
						OnVibrationChanged(_vibration);

				}
			}
		}
		
		bool _useReticleForActionDirection;
		public bool UseReticleForActionDirection
		{
			get { return _useReticleForActionDirection; }
			set{ _useReticleForActionDirection = value; }
		}
		
		ReticleControlType _reticleMode;
		public ReticleControlType ReticleMode
		{
			get { return _reticleMode; }
			set {
				if(_reticleMode != value)
				{
					_reticleMode = value;
					if(OnReticleModeChanged != null)
						OnReticleModeChanged(_reticleMode);
				}
			}
		}
		
		float _radialSensitivity;
		public float RadialSensitivity
		{
			get { return _radialSensitivity; }
			set{ _radialSensitivity = value; }
		}

		public InputSettings()
		{
			_gamepadLayout = GamepadLayout.A;
			_vibration = true;
			_useReticleForActionDirection = Tweakables.instance.mouseKeyboardSettings.useReticleForActionDirection;
			_reticleMode = Tweakables.instance.mouseKeyboardSettings.reticleControlType;
			_radialSensitivity = Tweakables.instance.mouseKeyboardSettings.galakZSensitivity;
		}

		/// <summary>
		/// Fields are assigned directly rather than through setters, so no events fire during load,
		/// and each value falls back on its own.
		/// </summary>
		public InputSettings(SerializationInfo info, StreamingContext context)
		{
			try
			{
				_vibration = (bool)info.GetValue("Vibration", typeof(bool));
			}
			catch
			{
				_vibration = true;
			}
			
			try
			{
				_gamepadLayout = (GamepadLayout)(int)info.GetValue("GamepadLayout", typeof(GamepadLayout));
			}
			catch
			{
				_gamepadLayout = GamepadLayout.A;
			}

			try
			{
				_useReticleForActionDirection = (bool)info.GetValue("UseReticleForActionDirection", typeof(bool));
			}
			catch
			{
				_useReticleForActionDirection = Tweakables.instance.mouseKeyboardSettings.useReticleForActionDirection;
			}
			
			try
			{
				_reticleMode = (ReticleControlType)(int)info.GetValue("ReticleMode", typeof(ReticleControlType));
			}
			catch
			{
				_reticleMode = Tweakables.instance.mouseKeyboardSettings.reticleControlType;
			}
			
			try
			{
				_radialSensitivity = (float)info.GetValue("RadialSensitivity", typeof(float));
			}
			catch
			{
				_radialSensitivity = Tweakables.instance.mouseKeyboardSettings.galakZSensitivity;
			}
		}
		
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue("GamepadLayout", GamepadLayout, typeof(GamepadLayout));
			info.AddValue("Vibration", _vibration, typeof(bool));
			info.AddValue("UseReticleForActionDirection", _useReticleForActionDirection, typeof(bool));
			info.AddValue("ReticleMode", _reticleMode, typeof(ReticleControlType));
			info.AddValue("RadialSensitivity", _radialSensitivity, typeof(float));
		}

	}


	public event System.Action OnSettingsReady;
	public event System.Action OnSettingsReloaded;

	#region Singleton
	/// <summary>
	/// The load is started before the scene-change subscription. When no file exists, OnLoaded runs
	/// at once, so IsReady is already true when Instance returns; otherwise readiness depends on
	/// when SaveManager invokes the callback.
	/// </summary>
	SettingsManager()
	{
		Load();
		GameEventManager.OnChangeScene += OnChangeScene;
	}

	~SettingsManager()
	{
		GameEventManager.OnChangeScene -= OnChangeScene;
	}

	/// <summary>
	/// The first access creates the manager and starts loading.
	/// </summary>
	public static SettingsManager Instance{
		get{ 
			if(_instance == null)
				_instance = new SettingsManager();
			return _instance;
		}
	}

	/// <summary>
	/// Lets code test for the manager without triggering its creation and load.
	/// </summary>
	public static bool IsAvailable{
		get{ return (_instance != null); }
	}
	#endregion

	public SettingsData Data{
		get{ return _data; }
	}
	
	public bool IsReady{
		get{ return _data != null; }
	}

	/// <summary>
	/// In demo builds, debug is switched off on every scene change.
	/// </summary>
	void OnChangeScene ()
	{
		if(IsReady && Tweakables.instance.buildParameters.IsBuildDemo())
			Data._debugSettings.EnableDebug = false;
	}
	
	/// <summary>
	/// Dirty flag: NotifyChange only sets it, and SaveIfChanged writes once and clears it, so
	/// several edits cost a single save.
	/// </summary>
	bool _changed;
	public void NotifyChange()
	{
		_changed = true;
	}

	public void SaveIfChanged()
	{
		if(_changed)
		{
			Save();
			_changed = false;
		}
	}
	
	public void Save()
	{
		// Each save creates a new settings file descriptor and hands over the current object.
		NORRELIAFileInfo info = SaveManager.Instance.FileFactory.CreateSetting();
		info._data = _data;
		SaveManager.Instance.Save(info);
	}
	
	public void Reload()
	{
		// Cleared first, so IsReady is false and Data is null until OnReloaded runs. A missing
		// file yields fresh defaults.
		_data = null;
		NORRELIAFileInfo info = SaveManager.Instance.FileFactory.CreateSetting();
		info.LoadedCallback += OnReloaded;
		if (SaveManager.Instance.Exist(info))
		{
			SaveManager.Instance.Load(info);
		}
		else
		{
			OnReloaded(null);
		}
	}
	
	void Load()
	{
		NORRELIAFileInfo info = SaveManager.Instance.FileFactory.CreateSetting();
		info.LoadedCallback += OnLoaded;
		if (SaveManager.Instance.Exist(info))
		{
			SaveManager.Instance.Load(info);
		}
		else
		{
			OnLoaded(null);
		}
	}
	
	void OnLoaded(object loaded)
	{
		// Anything that is not a SettingsData, null included, is replaced by defaults.
		if(loaded is SettingsData)
		{
			_data = loaded as SettingsData;
		}else{
			_data = new SettingsData();
		}
		// Handlers run once and the event is then cleared, so a subscriber added afterwards never
		// runs; late callers must check IsReady.
		if(OnSettingsReady != null)
		{
			OnSettingsReady();
			OnSettingsReady = null;
		}
	}
	
	void OnReloaded(object loaded)
	{
		if(loaded is SettingsData)
		{
			_data = loaded as SettingsData;
		}else{
			_data = new SettingsData();
		}
		if(OnSettingsReady != null)
		{
			OnSettingsReady();
			OnSettingsReady = null;
		}
		// Unlike OnSettingsReady, this event is not cleared and fires on every reload.
		if(OnSettingsReloaded != null)
		{
			OnSettingsReloaded();
		}
	}

	/// <summary>
	/// Applies the changes through the setters, so their events fire, but does not call
	/// NotifyChange or Save; the changes persist only if something saves later.
	/// </summary>
	public void RecordMode ()
	{
		Data._audioSettings.Subtitles = false;
		Data._audioSettings.SetBusVolume(AK.GAME_PARAMETERS.MUSIC_VOLUME, 0.0f);
		Data._graphicsSettings.DisplayHUD = false;
		Data._graphicsSettings.DisplayTime = GraphicDuelsSettings.TimeMode.No;
	}

	/// <summary>
	/// Empty, because the constructor already starts the load; IsInit simply reports IsReady.
	/// </summary>
	public void Init ()
	{
	}

	public bool IsInit ()
	{
		return IsReady;
	}

	public bool IsDontDestroyOnLoad ()
	{
		return true;
	}


	/// <summary>
	/// Cached after the first read and recomputed only while null or empty. DefaultLanguage returns
	/// the Tweakables default language.
	/// </summary>
	static string _systemLanguage = null;
	public static string SystemLanguage { get {
			if(string.IsNullOrEmpty(_systemLanguage))
				_systemLanguage = DefaultLanguage();
			return _systemLanguage; 
		} }
		static string DefaultLanguage ()
		{
			return Tweakables.instance.defaultGameSettings._language;
		}
	}
