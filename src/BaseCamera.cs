/*
 * Provides the shared camera lifecycle and see-through handling. Init resolves the player and
 * boss, either by game state through PawnManager or from the IGS pawns. Activate and Desactivate
 * toggle the camera object and call the culling hook. Update alternates frames between checking
 * the player and the boss for occlusion. When they are hidden, it sets global shader values for a
 * see-through circle, toggles outlines, and tells the occluding collider to hide or stop hiding
 * the pawn. The visibility and occluder fields are static, so every camera instance shares and can
 * release them.
 */
using UnityEngine;

public class BaseCamera : MonoBehaviour
{
    public GameObject playerGameObject { get; set; }
    public GameObject bossGameObject { get; set; }
    public Pawn playerPawn { get; set; }
    public Pawn bossPawn { get; set; }
    public Camera cam { get; set; }
    public Vector3 lastFocusPoint { get; set; }
    public float lastDistance { get; set; }
    public Quaternion lastRotation { get; set; }
    public GameState gameState { get; set; }
	/// <summary>
	/// These flags are read only through the virtual CanSee methods, which subclasses may override.
	/// </summary>
	public bool canSeePlayerThrough = false;
	public bool canSeeBossThrough = false;
    public bool canSeeThroughEnvironment = false;
	bool initialize = false;
    /// <summary>
    /// Static fields, shared by all cameras, so a camera taking over can undo state left by
    /// another.
    /// </summary>
    private static GOVisibilityInfo playerVisibility;
    private static GOVisibilityInfo bossVisibility;
    private static Collider _playerOccluder;
	private static Collider _npcOccluder;

    /// <summary>
    /// Chooses the IGS pawn lookup in Init; set through SetupForIGS.
    /// </summary>
    private bool forIGS;
    
    public virtual void Start()
    {
        // Activate may already have run Init, so Start only initializes once.
        if (!initialize)
        {
            Init();
        }
    }

    public virtual void Init()
    {
        // The game state must be known first, because SetPawns looks pawns up by it.
        gameState = Helper.GetGameState(gameObject);

        if (forIGS)
        {
            SetIGSPawns();
        }
        else
        {
            SetPawns();
        }

        initialize = true;
    }

    public void SetCamera(Camera camera_)
    {
        cam = camera_;
    }

    public void SetupForIGS()
    {
        forIGS = true;

        // After Init, the pawns are re-fetched at once; before Init, the flag alone makes Init
        // take the IGS path.
        if (initialize)
        {
            SetIGSPawns();
        }
    }

    void SetPawns()
    {
        playerGameObject = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(gameState);
        bossGameObject = UnitySingleton<PawnManager>.Instance.GetBossGameObject(gameState);
        playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(gameState);
        bossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(gameState);
    }

    void SetIGSPawns()
    {
        playerPawn = UnitySingleton<PawnManager>.Instance.GetIGSPlayerPawn();
        bossPawn = UnitySingleton<PawnManager>.Instance.GetIGSBossPawn();

        // When an IGS pawn is missing, its game object stays null.
        playerGameObject = playerPawn != null ? playerPawn.gameObject : null;
        bossGameObject = bossPawn != null ? bossPawn.gameObject : null;
    }

    /// <summary>
    /// Stores the previous camera's last values so subclasses can ease from them, and runs Init
    /// here if Start has not yet.
    /// </summary>
    public virtual void Activate(Vector3 lastFocusPoint_, Quaternion lastRotation_, float lastDistance_, CameraSettings parameters)
    {
        if (!initialize)
        {
            Init();
        }

        lastFocusPoint = lastFocusPoint_;
        lastRotation = lastRotation_;
        lastDistance = lastDistance_;

        gameObject.SetActive(true);

        ProcessCullingMask(true);
    }

    public virtual void ProcessCullingMask(bool onActivate)
    {
    }

	protected virtual void Update()
    {
		// Update camera helper
		CameraHelper.Instance.Update();
        // Even frames test the player and odd frames test the boss, so each is checked every other
        // frame.
        if (Time.frameCount % 2 == 0)
        {
            if(CanSeePlayerThrough())
            {
                if (playerPawn != null && playerPawn.model != null)
                {
                    playerVisibility = CameraHelper.Instance.IsGameObjecVisible(playerPawn.model, CameraHelper.Instance.visibleMCLayerMask);

                    // Si le joueur n'est pas completly visible, on regarde si il y a un gameobject, auquel cas on affiche ce gameobject plus transparent
                    if (!playerVisibility.completlyVisible)
                    {
                        // A SeeThrough-tagged occluder, with environment see-through allowed,
                        // draws a see-through circle of radius 2 at the hit point with the outline
                        // off. Any other occluder turns the outline on instead.
                        if (playerVisibility.colliderBehind.collider.tag == "SeeThrough" && CanSeeThroughEnvironment())
                        {
                            GameEventManager.OutlineRequest(playerPawn.gameObject, false);

                            // shader see answer
                            Shader.SetGlobalVector("_SeeThroughCenter", playerVisibility.colliderBehind.point);
                            Shader.SetGlobalFloat("_SeeThroughRadius", 2);
                            Shader.SetGlobalFloat("_SeeThroughIntensity", 0.7f);
                            Shader.SetGlobalFloat("_SeeThroughMaskMul", 2);

                            // When the occluder changes, the old one gets HidePawnOff before the
                            // new one gets HidePawn, so at most one occluder per pawn is marked.
                            if(_playerOccluder != playerVisibility.colliderBehind.collider)
                            {
                                if(_playerOccluder != null)
                                {
                                    GameEventManager.ColliderHidePawnOff(_playerOccluder, playerPawn);
                                }
                                _playerOccluder = playerVisibility.colliderBehind.collider;
                                GameEventManager.ColliderHidePawn(_playerOccluder, playerPawn);
                            }
                        }
                        else
                        {
                            GameEventManager.OutlineRequest(playerPawn.gameObject, true);
                            Shader.SetGlobalFloat("_SeeThroughIntensity", 0);

                            if (_playerOccluder != null)
                            {
                                GameEventManager.ColliderHidePawnOff(_playerOccluder, playerPawn);
                                _playerOccluder = null;
                            }
                        }
                    }
                    else
                    {
                        // A fully visible player clears the circle, drops the outline and releases
                        // any occluder.
                        Shader.SetGlobalFloat("_SeeThroughIntensity", 0);
                        GameEventManager.OutlineRequest(playerPawn.gameObject, false);

                        if (_playerOccluder != null)
                        {
                            GameEventManager.ColliderHidePawnOff(_playerOccluder, playerPawn);
                            _playerOccluder = null;
                        }
                    }
                }
            }
            else
            {
                // With player checking off, leftover partial-visibility state is undone once;
                // marking it visible stops this from repeating.
                if (playerVisibility != null && playerVisibility.gameObject != null && !playerVisibility.completlyVisible)
                {
                    playerVisibility.completlyVisible = true;
                    playerVisibility.isVisible = true;

                    // shader see answer
                    Shader.SetGlobalFloat("_SeeThroughIntensity", 0);

                    // Let the outline on for 1 frame to avoid blinking
                    GameEventManager.OutlineRequest(playerVisibility.gameObject, false);
                }

                if (_playerOccluder != null)
                {
                    // The release uses the Arena player pawn; if none is found, the occluder is
                    // kept and retried on a later even frame.
                    Pawn player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
                    if(player != null)
                    {
                        GameEventManager.ColliderHidePawnOff(_playerOccluder, player);
                        _playerOccluder = null;
                    }
                }
            }
        }
        else
        {
            if (CanSeeBossThrough())
            {
                // Takes the active boss from PawnManager rather than the bossPawn field.
                Pawn boss = UnitySingleton<PawnManager>.Instance.GetActiveBossPawn();
                if (boss != null && boss.model != null)
                {
                    bossVisibility = CameraHelper.Instance.IsGameObjecVisible(boss.model, CameraHelper.Instance.visibleNPCLayerMask);

                    // Si le boss n'est pas completly visible, on regarde si il y a un gameobject, auquel cas on affiche ce gameobject plus transparent
                    if (!bossVisibility.completlyVisible && boss.aiPawn.aiPawnController.ShouldBeOutlined())
                    {
                        if (bossVisibility.colliderBehind.collider.tag == "SeeThrough" && CanSeeThroughEnvironment())
                        {
                            GameEventManager.OutlineRequest(bossVisibility.gameObject, false);

                            // shader see answer
                            Shader.SetGlobalVector("_SeeThroughCenter2", bossVisibility.colliderBehind.point);
                            Shader.SetGlobalFloat("_SeeThroughRadius2", 2);
                            Shader.SetGlobalFloat("_SeeThroughIntensity2", 0.7f);
                            Shader.SetGlobalFloat("_SeeThroughMaskMul2", 2);

                            if (_npcOccluder != bossVisibility.colliderBehind.collider)
                            {
                                if (_npcOccluder != null)
                                {
                                    GameEventManager.ColliderHidePawnOff(_npcOccluder, boss);
                                }
                                _npcOccluder = bossVisibility.colliderBehind.collider;
                                GameEventManager.ColliderHidePawn(_npcOccluder, boss);
                            }
                        }
                        else
                        {
                            GameEventManager.OutlineRequest(boss.gameObject, true);

                            Shader.SetGlobalFloat("_SeeThroughIntensity2", 0);

                            if (_npcOccluder != null)
                            {
                                GameEventManager.ColliderHidePawnOff(_npcOccluder, boss);
                                _npcOccluder = null;
                            }
                        }
                    }
                    else
                    {
                        Shader.SetGlobalFloat("_SeeThroughIntensity2", 0);
                        GameEventManager.OutlineRequest(boss.gameObject, false);

                        if (_npcOccluder != null)
                        {
                            GameEventManager.ColliderHidePawnOff(_npcOccluder, boss);
                            _npcOccluder = null;
                        }
                    }
                }
            }
            else
            {
                if (bossVisibility != null && bossVisibility.gameObject != null && !bossVisibility.completlyVisible)
                {
                    bossVisibility.completlyVisible = true;
                    bossVisibility.isVisible = true;

                    // shader see answer
                    Shader.SetGlobalFloat("_SeeThroughIntensity2", 0);

                    // Let the outline on for 1 frame to avoid blinking
                    GameEventManager.OutlineRequest(bossVisibility.gameObject, false);
                }

                // Released the same way as for the player, against the Arena boss pawn.
                if (_npcOccluder != null)
                {
                    Pawn boss = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
                    if (boss != null)
                    {
                        GameEventManager.ColliderHidePawnOff(_npcOccluder, boss);
                        _npcOccluder = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the camera object, then adds back any layers the subclass removed.
    /// </summary>
    public virtual void Desactivate()
    {
        gameObject.SetActive(false);

        ProcessCullingMask(false);
    }

    public virtual void SetCameraDirectly()
    {
    }

    public virtual void CameraShake(CameraShakeSettings settings)
    {
    }

    protected virtual bool CanSeePlayerThrough()
    {
        return canSeePlayerThrough;
    }

    protected virtual bool CanSeeBossThrough()
    {
        return canSeeBossThrough;
    }

    protected virtual bool CanSeeThroughEnvironment()
    {
        return canSeeThroughEnvironment;
    }
}
