using System;
using UnityEngine;

/// <summary>
/// Zone that selects its camera path when the player pawn stands over its collider.
/// </summary>
public class CameraPathTrigger : MonoBehaviour
{
	public NORRELIACameraPath cameraPath; //camera this trigger corresponds to
    protected Collider triggerCollider;

    public static bool Lock
    {
        get
        {
            return _lock;
        }
        set
        {
            _lock = value;
        }
    }
    private static bool _lock;

    /// <summary>
    /// Static state is shared by all triggers: one pass per frame collects a candidate, and the
    /// last trigger to update resolves it.
    /// </summary>
    protected static bool alreadyActive;		//ensure only one camera is selected
    protected static CameraPathTrigger otherTrigger;

    public Action<NORRELIACameraPath> OnCameraChanged;
    public Action OnCameraPathExit;
    protected static CameraPathTrigger currentTrigger;

	protected Pawn pawn; //the pawn object refs the char pawn

    /// <summary>
    /// Counts enabled triggers that poll in Update; the update counter reaching it marks the end of a frame's pass.
    /// </summary>
    private static int cameraPathTriggerAmount;
    private static int updatedCameraPathTriggerAmount;

    private GameState gameStateOwner;

    private void Awake()
    {
        triggerCollider = GetComponent<Collider>();
    }

    private void Start()
    {
        gameStateOwner = Helper.GetGameState(gameObject);
        pawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(gameStateOwner);
    }

    private void OnEnable()
    {
        cameraPathTriggerAmount += 1;
    }

    private void OnDisable()
    {
        cameraPathTriggerAmount -= 1;
    }

    protected virtual void Update()
	{
        //only test the pawn if game is the one owning the camera
        bool ownsGameState = UnitySingleton<GameManager>.Instance.gameState == gameStateOwner;

        RaycastHit raycastHit;
        // Casts 20 units down from 10 units above the pawn, so it hits the collider from up to 10
        // above or below.
        if (ownsGameState && pawn && triggerCollider.Raycast(new Ray(pawn.transform.position + pawn.transform.up*10, -pawn.transform.up),out raycastHit, 20.0f))
		{
			// The current camera's zone wins; another zone only becomes a candidate.
			if (cameraPath.IsCurrent)
				alreadyActive = true;
			else
				otherTrigger = this;
		}

        updatedCameraPathTriggerAmount += 1;

        if(updatedCameraPathTriggerAmount == cameraPathTriggerAmount)
        {
            Refresh();
            updatedCameraPathTriggerAmount = 0;
        }
	}

	/// <summary>
	/// Switches to the candidate only when no zone holding the current camera was hit this pass.
	/// </summary>
	public static void Refresh()
	{
		if (!alreadyActive && otherTrigger)
		{
            otherTrigger.cameraPath.SelectCamera();

            if(currentTrigger != null && currentTrigger.OnCameraPathExit != null)
                    currentTrigger.OnCameraPathExit();

            if (otherTrigger.OnCameraChanged != null)
                otherTrigger.OnCameraChanged(otherTrigger.cameraPath);

            currentTrigger = otherTrigger;
        }

		// While locked, the next pass starts as already active, so no zone can switch cameras.
		alreadyActive = _lock;
		otherTrigger = null;
	}
}
