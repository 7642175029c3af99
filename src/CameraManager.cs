/*
 * Switches the rendering between sets of BaseCamera behaviours, one set per GameState, in response
 * to GameEventManager events. Init scans the enabled Unity cameras and registers the behaviours of
 * each CameraContainer under that camera's game state, then subscribes to the events.
 * OnChangeGameState picks the main camera and post effects for the new state. Every camera switch
 * goes through SetCamera, which hands the outgoing camera's last pose to the incoming one and may
 * start a radial blur that Update animates. Update also applies deferred hide-and-seek switches
 * between Arena and FixedArena and pushes the toxic effect intensity every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : UnitySingleton<CameraManager>
{
    /// <summary>
    /// These values are the keys of each per-state camera dictionary. For None, GetCurrentCamera
    /// returns null without doing a lookup.
    /// </summary>
    public enum CameraType
    {
        None = 0,
        CloseCombat = 1,
        GameSequence = 2,
        FocusPoint = 3,
        ThirdPerson = 4,
        FixedArena = 5,
        Attached = 6,
        ResidentEvil = 7,
        Arena = 8,
        Combat2d = 9,
        WiseTimeFreeze = 10,
        ScaleFury = 11
    }

    /// <summary>
    /// Length in seconds of the radial blur played when leaving certain camera types; Update counts
    /// transitionTimer down from this value.
    /// </summary>
    public float transitionTimerMax = 0.5f;
    /// <summary>
    /// Peak blur amount, reached halfway through the transition before the blur falls back to zero.
    /// </summary>
    public float radiusBlurMaxValue = 0.1f;

    private CC_RadialBlur radialBlur { get; set; }
    private float transitionTimer { get; set; }
    private Camera mainCamera;
    /// <summary>
    /// Camera behaviours per game state, filled in Init; a lookup for a missing state or type logs
    /// a warning and yields null.
    /// </summary>
    private Dictionary<GameState, Dictionary<CameraType, BaseCamera>> gameCameraDict;
    /// <summary>
    /// One Unity camera per game state; a later container camera with the same state overwrites an
    /// earlier one.
    /// </summary>
    private Dictionary<GameState, Camera> mainCameraDict;
    private CameraPath currentCameraPath;
    private CameraPath saveCameraPath;
    private NORRELIACameraPath currentCamera;
    private CameraType currentType;
    /// <summary>
    /// When not None, this overrides the camera normally chosen at start, on restart and on a game
    /// state change.
    /// </summary>
    public CameraType testCameraType;
    private GameObject debugSphere;
    public bool showDebug;
    /// <summary>
    /// True while the latest hide-and-seek event carried a state other than None; it follows
    /// whichever of the two sources reported last.
    /// </summary>
    private bool hideAndSeekMode;
    /// <summary>
    /// Set by events and consumed once by Update, so several events in one frame lead to a single
    /// ProcessHideAndSeek call.
    /// </summary>
    private bool processHidAndSeek;
    private NPCNemesisPawnController.ENemesisHideAndSeekState nemesisCurrentHideAndSeekState;
    private NPCMazePawnController.EMazeHideAndSeekState mazeCurrentHideAndSeekState;
    private GameState currentGameState = GameState.Arena;
    /// <summary>
    /// Camera used in the Arena state; changed by level settings, fury, frozen projectiles and
    /// explicit requests.
    /// </summary>
    private CameraType defaultArenaCamera = CameraType.Arena;
    public PostFxTimeFreeze postFxTimeFreeze { get; set; }
    private PostFxToxic postFxToxic { get; set; }
    public float toxicIntensity { get; set; }
    private CameraType previousCameraType { get; set; }
    /// <summary>
    /// Overwritten in Init with the main camera's field of view; ResetCameraFOV returns to this
    /// value.
    /// </summary>
    private float initialFov = 60f;
    /// <summary>
    /// Gates GoToCameraPath; when false, path requests do nothing.
    /// </summary>
    public bool oldPathSystem = true;

    private Coroutine lerpFovCoroutine;
    private Coroutine lerpCamDistanceCoroutine;

    /// <summary>
    /// Passed to every Activate call, not only FocusPoint ones, and kept until it is replaced.
    /// </summary>
    private CameraSettings cameraSettings { get; set; }

    /// <summary>
    /// Reset to 1 on every restart and animated by SetCameraDistanceModifier.
    /// </summary>
    public float cameraDistanceModifier { get; set; }

    #region INITIALIZATION

    public override void Init()
    {
        base.Init();
        ResetVariables();

        bool found = false;

        gameCameraDict = new Dictionary<GameState, Dictionary<CameraType, BaseCamera>>();
        mainCameraDict = new Dictionary<GameState, Camera>();
        // Only cameras carrying a CameraContainer are managed; a camera without a GameStateHandler
        // is registered for Arena.
        foreach (Camera camera in Camera.allCameras)
        {
            CameraContainer gameCameras = camera.GetComponent<CameraContainer>();
            if (gameCameras)
            {
                found = true;
                GameState gameState = GameState.Arena;
                GameStateHandler gameStateHandler = Helper.FindComponent(camera, typeof(GameStateHandler), false) as GameStateHandler;
                if (gameStateHandler)
                {
                    gameState = gameStateHandler.activeGameState;
                }

                mainCameraDict[gameState] = camera;
                Dictionary<CameraType, BaseCamera> cameraDict = new Dictionary<CameraType, BaseCamera>();

                // Each behaviour is disabled and bound to this Unity camera until SetCamera
                // activates it; only GameSequence gets the extra setup flag.
                InitCameraEx(cameraDict, CameraType.CloseCombat, gameCameras.closeCombatCamera, camera);
                InitCameraEx(cameraDict, CameraType.GameSequence, gameCameras.gameSequenceCamera, camera, true);
                InitCameraEx(cameraDict, CameraType.FocusPoint, gameCameras.focusPointCamera, camera);
                InitCameraEx(cameraDict, CameraType.ThirdPerson, gameCameras.thirdPersonCamera, camera);
                InitCameraEx(cameraDict, CameraType.FixedArena, gameCameras.fixedArenaCamera, camera);
                InitCameraEx(cameraDict, CameraType.Attached, gameCameras.attachedCamera, camera);
                InitCameraEx(cameraDict, CameraType.ResidentEvil, gameCameras.residentEvilCamera, camera);
                InitCameraEx(cameraDict, CameraType.Arena, gameCameras.arenaCamera, camera);
                InitCameraEx(cameraDict, CameraType.Combat2d, gameCameras.combag2dCamera, camera);
                InitCameraEx(cameraDict, CameraType.WiseTimeFreeze, gameCameras.wiseTimeFreezeCamera, camera);
                InitCameraEx(cameraDict, CameraType.ScaleFury, gameCameras.scaleFuryCamera, camera);

                gameCameraDict[gameState] = cameraDict;
            }
        }
        mainCamera = Camera.main;

        // Events are subscribed only when at least one container camera exists, so without one the
        // manager reacts to nothing.
        if (found)
        {
            debugSphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            debugSphere.GetComponent<Collider>().enabled = false;
            debugSphere.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            debugSphere.transform.parent = transform;
            debugSphere.SetActive(showDebug);

            // Captured here so ResetCameraFOV can restore the starting field of view.
            initialFov = mainCamera.fieldOfView;

            GameEventManager.OnRequestCameraChange += OnRequestCameraChange;
            GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
            GameEventManager.OnToggleCameraDebug += OnToggleCameraDebug;
            GameEventManager.OnGameReset += OnGameRestart;
            GameEventManager.OnRequestCameraChangeToPrevious += OnRequestCameraChangeToPrevious;
            GameEventManager.OnRequestCameraCombat += OnRequestCameraCombat;
            GameEventManager.OnChangeGameState += OnChangeGameState;
            GameEventManager.OnSetDefaultArenaCamera += OnSetDefaultArenaCamera;
            GameEventManager.OnChangeNemesisHideAndSeekState += OnChangeNemesisHideAndSeekState;
            GameEventManager.OnChangeMazeHideAndSeekState += OnChangeMazeHideAndSeekState;
            GameEventManager.OnProjectilesFrozen += OnProjectilesFrozen;

            // Fury events are followed only when the Arena boss is named Scale; OnDestroy removes
            // these handlers in every case, and removing a handler that was never added has no
            // effect.
            AIPawn bossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
            if (bossPawn != null && bossPawn.pawnName.Equals("Scale"))
            {
                GameEventManager.OnBossFuryBegins += OnScaleFuryBegins;
                GameEventManager.OnBossFuryEnds += OnScaleFuryEnds;
            }
        }
    }

    /// <summary>
    /// Returns the state to that of a fresh level start, for Init and for every game reset; levels
    /// with noArenaCombat default to the close combat camera.
    /// </summary>
    private void ResetVariables()
    {
        previousCameraType = CameraType.None;
        if (UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat)
        {
            defaultArenaCamera = CameraType.CloseCombat;
        }
        else
        {
            defaultArenaCamera = CameraType.Arena;
        }
        hideAndSeekMode = false;
        nemesisCurrentHideAndSeekState = NPCNemesisPawnController.ENemesisHideAndSeekState.None;
        mazeCurrentHideAndSeekState = NPCMazePawnController.EMazeHideAndSeekState.None;
        processHidAndSeek = false;
        cameraDistanceModifier = 1f;   
    }

    /// <summary>
    /// canSeeThroughEnvironment is OR-ed, so a value already set on the behaviour is kept;
    /// GameSequence forces it on.
    /// </summary>
    private void InitCameraEx(Dictionary<CameraType, BaseCamera> dict, CameraType cameraType, BaseCamera camera, Camera camToControl, bool forIGS = false)
    {
        dict[cameraType] = camera;
        camera.gameObject.SetActive(false);
        camera.SetCamera(camToControl);
        camera.canSeeThroughEnvironment |= cameraType == CameraType.GameSequence;
        if (forIGS)
        {
            camera.SetupForIGS();
        }
    }

    #endregion

    #region UPDATE

    private void Start()
    {
        InitCamera();
    }

    private void OnDestroy()
    {
        GameEventManager.OnRequestCameraChange -= OnRequestCameraChange;
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
        GameEventManager.OnToggleCameraDebug -= OnToggleCameraDebug;
        GameEventManager.OnGameReset -= OnGameRestart;
        GameEventManager.OnRequestCameraChangeToPrevious -= OnRequestCameraChangeToPrevious;
        GameEventManager.OnRequestCameraCombat -= OnRequestCameraCombat;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnSetDefaultArenaCamera -= OnSetDefaultArenaCamera;
        GameEventManager.OnChangeNemesisHideAndSeekState -= OnChangeNemesisHideAndSeekState;
        GameEventManager.OnChangeMazeHideAndSeekState -= OnChangeMazeHideAndSeekState;
        GameEventManager.OnProjectilesFrozen -= OnProjectilesFrozen;
        GameEventManager.OnBossFuryBegins -= OnScaleFuryBegins;
        GameEventManager.OnBossFuryEnds -= OnScaleFuryEnds;
    }

    /// <summary>
    /// Running lerps are stopped first so they don't keep writing after the reset; then the path
    /// saved by SaveCameraPath is restored before the start camera is chosen again.
    /// </summary>
    private void OnGameRestart()
    {
        if (lerpFovCoroutine != null)
        {
            StopCoroutine(lerpFovCoroutine);
            lerpFovCoroutine = null;
        }
        if (lerpCamDistanceCoroutine != null)
        {
            StopCoroutine(lerpCamDistanceCoroutine);
            lerpCamDistanceCoroutine = null;
        }
        
        if (currentCameraPath != null)
        {
            currentCameraPath.gameObject.SetActive(false);
        }

        if (saveCameraPath != null)
        {
            saveCameraPath.gameObject.SetActive(true);
            currentCameraPath = saveCameraPath;
        }

        ResetVariables();
        InitCamera();
    }

    /// <summary>
    /// Without a test override, a camera is chosen here only in the Arena state; other states wait
    /// for OnChangeGameState. SetCamera is not forced, so if the current type already matches,
    /// nothing is reactivated.
    /// </summary>
    private void InitCamera()
    {
        if (testCameraType != CameraType.None)
        {
            SetCamera(testCameraType);
        }
        else
        {
            if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
            {
                SetCamera(defaultArenaCamera);
            }
        }
    }

    private void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        // Entering a path state while the tagged main camera has a FixedCamera only hides the main
        // camera of the game's current state and returns, leaving currentGameState and the
        // selected camera unchanged.
        if (GameManager.IsGameStatePath(nextGameState) && Camera.main.CompareTag("MainCamera"))
        {
            FixedCamera fcam = Camera.main.GetComponent<FixedCamera>();
            if (fcam != null)
            {
                SetDuelsCamera(false);
                return;
            }
        }

        currentGameState = nextGameState;

        // On a missing entry, mainCamera is left null, the error is logged and Debug.Break pauses
        // the editor.
        if (!mainCameraDict.TryGetValue(nextGameState, out mainCamera))
        {
            Debug.LogError("Can't find camera for gameState " + nextGameState.ToString());
            Debug.Break();
        }

        // Post effects are fetched again from the new state's main camera; radialBlur and
        // postFxToxic are null-checked where they are used.
        radialBlur = mainCamera.GetComponent<CC_RadialBlur>();
        postFxTimeFreeze = mainCamera.GetComponent<PostFxTimeFreeze>();
        postFxToxic = mainCamera.GetComponent<PostFxToxic>();

        // Each branch forces the switch, so the chosen camera snaps into place even if its type
        // matches the current one.
        if (testCameraType == CameraType.None)
        {
            if (nextGameState == GameState.Arena)
            {
                SetCamera(defaultArenaCamera, true);
            }
            else if (GameManager.IsGameStatePath(nextGameState))
            {
                SetCamera(CameraType.Attached, true);
            }
            else if (GameManager.IsGameStateCutscene(nextGameState))
            {
                SetCamera(CameraType.GameSequence, true);
            }
            else if (GameManager.IsGameStateFreeWordPath(nextGameState))
            {
                SetCamera(CameraType.ThirdPerson, true);
            }

        }

        // The active and saved paths are both dropped on every state change, so a later restart
        // doesn't reactivate a path from another state.
        saveCameraPath = null;
        currentCameraPath = null;
    }

    private void Update()
    {
        if (showDebug)
        {
            Debug.DrawLine(mainCamera.transform.position, mainCamera.transform.position + mainCamera.transform.forward * 50f, Color.red);
            BaseCamera currentCamera = GetCurrentCamera(currentType);
            debugSphere.transform.position = currentCamera.lastFocusPoint;
        }

        // Blur curve with the defaults 0.5 and 0.1: with 0.375 s left, elapsed 0.125 gives percent
        // 0.25 and amount 0.05; with 0.25 s left the amount peaks at 0.1; with 0.125 s left the
        // result 0.15 is ping-ponged back to 0.05; at zero the blur is disabled.
        if (transitionTimer > 0f)
        {
            transitionTimer -= Time.deltaTime;
            if (transitionTimer <= 0f)
            {
                transitionTimer = 0f;
                SetRadialBlur(0f);
            }
            else
            {
                float elapsed = transitionTimerMax - transitionTimer;
                float percent = elapsed / transitionTimerMax;
                float result = percent * radiusBlurMaxValue * 2f;
                SetRadialBlur(Mathf.PingPong(result, radiusBlurMaxValue));
            }
        }

        // toxicIntensity is set through its public property and applied here every frame.
        if (postFxToxic != null)
        {
            postFxToxic.intensity = toxicIntensity;
        }

        if (processHidAndSeek)
        {
            ProcessHideAndSeek();
            processHidAndSeek = false;
        }
    }

    #endregion

    #region EVENTS

    /// <summary>
    /// Leaving the FocusPoint camera also requests the normal time scale. previousCameraType holds
    /// whatever was current before the last switch.
    /// </summary>
    public void OnRequestCameraChangeToPrevious()
    {
        if (currentType == CameraType.FocusPoint)
        {
            GameEventManager.RequestTimeScaleChange(1f, TimeManager.indefiniteDuration);
        }
        SetCamera(previousCameraType);
    }

    private void OnRequestCameraChange(CameraType requestedType)
    {
        SetCamera(requestedType);
    }

    /// <summary>
    /// The requested camera type becomes the new default arena camera, and the event also triggers
    /// a hide-and-seek re-evaluation on the next Update.
    /// </summary>
    private void OnSetDefaultArenaCamera(CameraType newDefaultArenaCamera)
    {
        defaultArenaCamera = newDefaultArenaCamera;
        processHidAndSeek = true;
    }

    /// <summary>
    /// The fury camera replaces the default. It is applied at once only from the Arena camera;
    /// otherwise it takes effect the next time the default is requested.
    /// </summary>
    private void OnScaleFuryBegins(bool trueFuryPattern)
    {
        defaultArenaCamera = CameraType.ScaleFury;
        if (currentType == CameraType.Arena)
        {
            SetCamera(defaultArenaCamera);
        }
    }

    /// <summary>
    /// Restores Arena as the default and switches immediately only when the fury camera is showing.
    /// </summary>
    private void OnScaleFuryEnds()
    {
        defaultArenaCamera = CameraType.Arena;
        if (currentType == CameraType.ScaleFury)
        {
            SetCamera(defaultArenaCamera);
        }
    }

    /// <summary>
    /// Same pattern as the fury handlers, using WiseTimeFreeze while projectiles are frozen.
    /// </summary>
    private void OnProjectilesFrozen(bool frozenOn)
    {
        if(frozenOn)
        {
            defaultArenaCamera = CameraType.WiseTimeFreeze;
            if (currentType == CameraType.Arena)
            {
                SetCamera(defaultArenaCamera);
            }
        }
        else
        {
            defaultArenaCamera = CameraType.Arena;
            if (currentType == CameraType.WiseTimeFreeze)
            {
                SetCamera(defaultArenaCamera);
            }
        }
    }

    private void OnChangeNemesisHideAndSeekState(NPCNemesisPawnController.ENemesisHideAndSeekState newState)
    {
        nemesisCurrentHideAndSeekState = newState;
        processHidAndSeek = true;
        hideAndSeekMode = !(newState == NPCNemesisPawnController.ENemesisHideAndSeekState.None);
    }

    private void OnChangeMazeHideAndSeekState(NPCMazePawnController.EMazeHideAndSeekState newState)
    {
        mazeCurrentHideAndSeekState = newState;
        processHidAndSeek = true;
        hideAndSeekMode = !(newState == NPCMazePawnController.EMazeHideAndSeekState.None);
    }

    /// <summary>
    /// Only toggles between Arena and FixedArena, and any other active camera is left alone.
    /// Fleeing and hiding states move Arena to FixedArena; showing, attacking, arena fight and
    /// lockable-area states move FixedArena back.
    /// </summary>
    private void ProcessHideAndSeek()
    {
        if(hideAndSeekMode)
        {
            if(currentType == CameraType.Arena)
            {            
                if (IsHideAndSeekFleeing())
                {
                    SetCamera(CameraType.FixedArena);
                }
                else if (ShouldHideAndSeekCameraBeFixed())
                {
                    SetCamera(CameraType.FixedArena);
                }
            }
            else if (currentType == CameraType.FixedArena)
            {
                if (ShouldHideAndSeekCameraBeArena())
                {
                    SetCamera(CameraType.Arena);
                }
            }
        }
    }

    private bool IsHideAndSeekFleeing()
    {
        return nemesisCurrentHideAndSeekState == NPCNemesisPawnController.ENemesisHideAndSeekState.Flee || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Flee;
    }

    private bool ShouldHideAndSeekCameraBeFixed()
    {
        return nemesisCurrentHideAndSeekState == NPCNemesisPawnController.ENemesisHideAndSeekState.Hide
            || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Snipe
            || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Hidden
            || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.LockedWithRobots;
    }

    private bool ShouldHideAndSeekCameraBeArena()
    {
        return nemesisCurrentHideAndSeekState == NPCNemesisPawnController.ENemesisHideAndSeekState.Show
            || nemesisCurrentHideAndSeekState == NPCNemesisPawnController.ENemesisHideAndSeekState.Attack
            || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.ArenaFight
            || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.RunningToLockableArea
            || mazeCurrentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.WaitingInLockableArea;
    }

    /// <summary>
    /// Stopping the previous coroutine keeps a single FOV lerp running; the new lerp starts from
    /// the current field of view, so an interrupted change continues smoothly.
    /// </summary>
    public void SetCameraFOV(float fov, float transitionTime)
    {
        if (lerpFovCoroutine != null)
            StopCoroutine(lerpFovCoroutine);
        lerpFovCoroutine = StartCoroutine(LerpFOV(fov, transitionTime));
    }

    public void ResetCameraFOV(float transitionTime)
    {
        if (lerpFovCoroutine != null)
            StopCoroutine(lerpFovCoroutine);
        lerpFovCoroutine = StartCoroutine(LerpFOV(initialFov, transitionTime));
    }

    public void SetCameraDistanceModifier(float modifer, float transitionTime)
    {
        if (lerpCamDistanceCoroutine != null)
            StopCoroutine(lerpCamDistanceCoroutine);
        lerpCamDistanceCoroutine = StartCoroutine(LerpCameraDistanceModifer(modifer, transitionTime));
    }

    /// <summary>
    /// Example: with a duration of 1 and frames of 0.4 s, t becomes 0.4, 0.8, then 1.0 after
    /// clamping, so the last frame lands exactly on the target. A duration of zero or less skips
    /// the loop and leaves the field of view unchanged.
    /// </summary>
    private IEnumerator LerpFOV(float targetValue, float duration)
    {
        float t = 0;
        float start = mainCamera.fieldOfView;
        float end = targetValue;

        while (t < duration)
        {
            t = Mathf.Min(duration, t + Time.deltaTime);
            mainCamera.fieldOfView = Mathf.Lerp(start, end, t / duration);
            yield return null;
        }
    }

    /// <summary>
    /// Same timing as LerpFOV, applied to cameraDistanceModifier.
    /// </summary>
    private IEnumerator LerpCameraDistanceModifer(float targetValue, float duration)
    {
        float t = 0;
        float start = cameraDistanceModifier;
        float end = targetValue;

        while (t < duration)
        {
            t = Mathf.Min(duration, t + Time.deltaTime);
            cameraDistanceModifier = Mathf.Lerp(start, end, t / duration);
            yield return null;
        }
    }

    /// <summary>
    /// combat2DOn picks the 2D combat camera over the regular close combat one.
    /// </summary>
    private void SetCloseCombatCamera()
    {
        if (UnitySingleton<GameManager>.Instance.combat2DOn)
        {
            SetCamera(CameraType.Combat2d);
        }
        else
        {
            SetCamera(CameraType.CloseCombat);
        }
    }

    /// <summary>
    /// Leaving close combat also schedules a hide-and-seek check, so an ongoing round can move the
    /// new Arena camera to FixedArena on the next frame.
    /// </summary>
    private void OnRequestCameraCombat()
    {
        if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)
        {
            SetCloseCombatCamera();
        }
        else
        {
            SetCamera(defaultArenaCamera);
            processHidAndSeek = true;
        }
    }

    private void OnCloseCombatModeChange(bool bOn)
    {
        if (bOn)
        {
            SetCloseCombatCamera();
        }
        else
        {
            SetCamera(defaultArenaCamera);
        }
    }

    /// <summary>
    /// The settings are stored before the switch because SetCamera passes cameraSettings to
    /// Activate.
    /// </summary>
    public void SetCameraFocusPoint(CameraSettings settings_)
    {
        cameraSettings = settings_;
        SetCamera(CameraType.FocusPoint);
    }

    /// <summary>
    /// Does nothing when the type is already current, unless forceDirect is set. A normal switch
    /// copies the outgoing behaviour's last focus point, rotation and distance into the new one. A
    /// forced switch, or one with no outgoing camera, activates with zero values and then calls
    /// SetCameraDirectly to snap. The blur check reads currentType before it is updated, so it
    /// depends on the camera being left.
    /// </summary>
    private void SetCamera(CameraType type, bool forceDirect = false)
    {
        if (type != currentType || forceDirect)
        {
            //Save previous values
            BaseCamera previousCamera = null;
            if (type != currentType && !forceDirect)
            {
                previousCamera = GetCurrentCamera(currentType);
            }
            BaseCamera cameraToControl = GetCurrentCamera(type);

            //Desactivate previous camera
            Vector3 focusPoint = Vector3.zero;
            Quaternion rotation = Quaternion.identity;
            float distance = 0f;
            if (previousCamera)
            {
                focusPoint = previousCamera.lastFocusPoint;
                rotation = previousCamera.lastRotation;
                distance = previousCamera.lastDistance;
                previousCamera.Desactivate();
            }

            //Activate new camera
            GameEventManager.CameraWillChange(type);
            cameraToControl.Activate(focusPoint, rotation, distance, cameraSettings);
            if(!previousCamera)
            {
                cameraToControl.SetCameraDirectly();
            }

            if (DoesCameraTypeRequireTransitionStart(currentType))
            {
                OnTransitionStart();
            }

            // Updated on forced switches too, so previousCameraType can equal the new type.
            previousCameraType = currentType;
            currentType = type;
        }
    }

    /// <summary>
    /// None yields null without a lookup and without a warning; lookups use currentGameState.
    /// </summary>
    private BaseCamera GetCurrentCamera(CameraType type)
    {
        BaseCamera currentCamera = null;
        if (type != CameraType.None)
        {
            currentCamera = GetCamera(type, currentGameState);
        }
        return currentCamera;
    }

    private void OnToggleCameraDebug()
    {
        showDebug = !showDebug;
        debugSphere.SetActive(showDebug);
    }

    /// <summary>
    /// True only once a camera has been set and when the given type is Arena, CloseCombat,
    /// ThirdPerson or ResidentEvil.
    /// </summary>
    private bool DoesCameraTypeRequireTransitionStart(CameraType cameraType)
    {
        bool requireTransitionStart = false;
        if (currentType != CameraType.None)
        {
            if (cameraType == CameraType.Arena || cameraType == CameraType.CloseCombat || cameraType == CameraType.ThirdPerson || cameraType == CameraType.ResidentEvil)
            {
                requireTransitionStart = true;
            }
        }
        return requireTransitionStart;
    }

    /// <summary>
    /// No transition is played when the current main camera has no radial blur.
    /// </summary>
    private void OnTransitionStart()
    {
        if (radialBlur)
        {
            transitionTimer = transitionTimerMax;
            radialBlur.enabled = true;
        }
    }

    /// <summary>
    /// An amount of exactly zero disables the effect; any other value enables it.
    /// </summary>
    public void SetRadialBlur(float amount)
    {
        if (radialBlur != null)
        {
            radialBlur.amount = amount;
            radialBlur.enabled = (amount == 0f) ? false : true;
        }
    }

    /// <summary>
    /// Only the active behaviour is shaken; the request is ignored when there is none.
    /// </summary>
    public void RequestCameraShake(CameraShakeSettings settings)
    {
        BaseCamera currentChamera = GetCurrentCamera(currentType);
        if (currentChamera != null)
        {
            currentChamera.CameraShake(settings);
        }
    }
    #endregion

    /// <summary>
    /// Lookups default to the Arena state; a missing state or type logs a warning and returns null.
    /// </summary>
    public BaseCamera GetCamera(CameraType cameraType, GameState gameState = GameState.Arena)
    {
        BaseCamera camera = null;
        Dictionary<CameraType, BaseCamera> cameraDict;
        if (gameCameraDict.TryGetValue(gameState, out cameraDict))
        {
            if(cameraDict.TryGetValue(cameraType, out camera))
            {

            }
            else
            {
                Debug.LogWarning("GetCamera can't find camera for gamestate " + gameState.ToString() + " type " + cameraType.ToString());
            }
        }
        else
        {
            Debug.LogWarning("GetCamera can't find dict for gamestate " + gameState.ToString());
        }
        return camera;
    }

    /// <summary>
    /// Only one path is active: the previous path is hidden before the new one is shown. Passing
    /// null hides the current path, and passing the current path does nothing.
    /// </summary>
    public void GoToCameraPath(CameraPath cameraPath)
    {
        if (oldPathSystem && currentCameraPath != cameraPath)
        {
            if (currentCameraPath)
            {
                currentCameraPath.gameObject.SetActive(false);
            }

            currentCameraPath = cameraPath;

            if (currentCameraPath)
            {
                currentCameraPath.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Toggles the GameObject of the main camera registered for GameManager's current state; the
    /// None state is skipped.
    /// </summary>
    public void SetDuelsCamera(bool active)
    {
        if (UnitySingleton<GameManager>.Instance.gameState != GameState.None)
        {
            mainCameraDict[UnitySingleton<GameManager>.Instance.gameState].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// OnGameRestart reactivates the saved path, and OnChangeGameState clears it.
    /// </summary>
    public void SaveCameraPath()
    {
        saveCameraPath = currentCameraPath;
    }
}
