/*
 * Loads the 3D diorama scene behind the main menu for the current save slot's level, one additive
 * load at a time. Start waits for GlobalGameManager to be ready, then CheckCurrentSlot picks the
 * level and LoadDiorama chooses the scene data. The LoadDioramaScene coroutine swaps the scene in,
 * applies its lighting, and updates _isReady and _isDioramaLoaded, which Progress and FirstMenu's
 * background toggle read. The NORRELIACode achievement event cycles to the next level's diorama.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class DioramaLoader : MonoBehaviour {
    public LevelsData _levelsData;
    [HideInInspector]
    public bool _isReady;
    
    public bool _isDioramaLoaded;
    private FirstMenu _firstMenu;
    /// <summary>
    /// While a load is running this reports the async operation's progress; otherwise it is 1 once
    /// ready and 0 before that.
    /// </summary>
    public float Progress {
        get {
            if (_loadDiorama != null) {
                return _loadDiorama.progress;
            }
            return _isReady ? 1f : 0f;
        }
    }
    
    public delegate void DioramaLoadingDelegate(string levelName);
    public static event DioramaLoadingDelegate OnDioramaLoad;

    private GameObject _currentDiorama;
    private LevelDioramaData _lastDiorama;
    private string _currentDioramaLevelName;

    private void Start() {
        _firstMenu = GetComponent<FirstMenu>();
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
        // The first LoadGameMenu under this object, inactive ones included, is given the same
        // ready callback through Cheat.
        GetComponentsInChildren<LoadGameMenu>(true)[0].Cheat(OnGlobalGameManagerReady);
        GameEventManager.OnAchievementEvent += OnAchievementEvent;
    }

    private void OnGlobalGameManagerReady() {
        CheckCurrentSlot(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot);
    }

    private void OnDestroy() {
        GameEventManager.OnAchievementEvent -= OnAchievementEvent;
    }

    private void CheckCurrentSlot(int id) {
        string levelName = UnitySingleton<GlobalGameManager>.Instance.GetGameSlot(id)._gameData._currentLevel;
        // A slot with no current level falls back to the "LAW" level.
        if (string.IsNullOrEmpty(levelName)) {
            levelName = "LAW";
        }
        LoadDiorama(levelName);
    }

    private void LoadDiorama(string levelName) {
        _currentDioramaLevelName = levelName;
        LevelDescription levelDescription = _levelsData[levelName];
		LevelDioramaData levelDioramaData = null;
		if(levelDescription != null)
		{
			levelDioramaData = levelDescription.dioramaData;
		}

		// A level with no description or no diorama data gets default data that points at
		// "DioramaScene".
		if (levelDioramaData == null) {
			levelDioramaData = new LevelDioramaData();
			levelDioramaData.dioramaScene = "DioramaScene";
		}

		// The comparison is by reference, so default data created on the previous line always
		// counts as new and always triggers a load. The same stored diorama data is never reloaded
		// twice in a row.
		if (levelDioramaData != _lastDiorama) {
			if (OnDioramaLoad != null) {
				OnDioramaLoad(levelName);
			}
            StartCoroutine(LoadDioramaScene(levelDioramaData));
		}
    }

    private AsyncOperation _loadDiorama;
    private IEnumerator LoadDioramaScene(LevelDioramaData diorama) {
        while (_loadDiorama != null) yield return null;
        _isReady = false;
        _isDioramaLoaded = false;
        _firstMenu.ToggleBackgroundImageWhenNecessary();
        if (_currentDiorama != null) Destroy(_currentDiorama);
        _loadDiorama = SceneManager.LoadSceneAsync(diorama.dioramaScene, LoadSceneMode.Additive);
        yield return _loadDiorama;
        _loadDiorama = null;
        RenderSettings.skybox = diorama._skybox;
        RenderSettings.ambientIntensity = diorama._ambiantIntensity;
        RenderSettings.reflectionIntensity = diorama._reflectionIntensity;
        RenderSettings.reflectionBounces = diorama._reflectionBounces;
        _currentDiorama = GameObject.FindGameObjectWithTag("Diorama");
        _lastDiorama = diorama;
        _isReady = true;
        // _isReady is set even when no object tagged "Diorama" is found; only _isDioramaLoaded
        // depends on finding it.
        if (_currentDiorama != null) {
            _isDioramaLoaded = true;
        }
        _firstMenu.ToggleBackgroundImageWhenNecessary();
    }

    /// <summary>
    /// Only acts when speedrun is unlocked. Each event advances to the next level's diorama and
    /// plays that level's music, wrapping to the first level when there is no next level or the
    /// next is "BERNARD".
    /// </summary>
    private void OnAchievementEvent(AchievementEvent.EAchievementEvent aEvent) {
        if (aEvent == AchievementEvent.EAchievementEvent.NORRELIACode) {
            if (!UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked) return;
            string levelName = _currentDioramaLevelName;
            LevelDescription ld;
            if (!string.IsNullOrEmpty(levelName)) {
                ld = UnitySingleton<GlobalGameManager>.Instance._levels.GetNext(levelName);
                if (ld == null || ld.ID == "BERNARD") ld = UnitySingleton<GlobalGameManager>.Instance._levels.GetFirst();
            } else {
                ld = UnitySingleton<GlobalGameManager>.Instance._levels.GetFirst();
            }
            LoadDiorama(ld.ID);
            UnitySingleton<SoundManager>.Instance.ResetAllSound();
            UnitySingleton<SoundManager>.Instance.PostMusicEvent(ld._musicTitle, UnitySingleton<SoundManager>.Instance.gameObject);
        }
    }
}
