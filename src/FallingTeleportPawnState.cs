/*
 * Runs a teleport effect on a falling pawn by reading the effect's timeline. Past 0.25 the
 * visibility hook runs once, and from 0.5 on the teleport hook runs on each update. Subclasses
 * supply both hooks, the reset cleanup and the effect object's name. If the state exits before the
 * visibility step, OnExit runs both hooks then. A game reset seen since entry adds the cleanup
 * hook.
 */
using UnityEngine;

public class FallingTeleportPawnState : FallingPawnState
{
    public FallingTeleportPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
        // GetVFXGoName is virtual and is called from this constructor, so a subclass override runs
        // before the subclass constructor body and must not rely on its fields.
        teleportController = GetFxController(GetVFXGoName(), pawn_);
        // The handler only sets gameResetted. Each OnEnter clears it, so it records resets since
        // the latest entry.
        GameEventManager.OnGameReset += OnGameReset;
    }
    public TimelineFXController teleportController { get; set; }
    public bool visibilityChanged { get; set; }
    public bool gameResetted { get; set; }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        teleportController.StartFX();

        // Both flags are cleared on each entry, so a state object used again starts a fresh run.
        visibilityChanged = false;
        gameResetted = false;
    }

    public override void OnExit(PawnState nextState)
    {
        // Exiting before the 0.25 mark still runs both hooks, so hiding or showing and teleporting
        // are not skipped. visibilityChanged is not set here, so the reset cleanup still sees it
        // as false.
        if (!visibilityChanged)
        {
            OnVisibilityChange();
            OnTeleport();
        }

        // The cleanup runs after the late hooks and before base.OnExit.
        if(gameResetted)
        {
            OnExitGameResetted();
        }

        base.OnExit(nextState);
    }

    public virtual void OnExitGameResetted()
    {

    }

    void OnGameReset()
    {
        gameResetted = true;
    }

    public virtual string GetVFXGoName()
    {
        return null;
    }

    public override bool IsTeleporting()
    {
        return true;
    }

    public virtual void OnVisibilityChange()
    {
        
    }

    public virtual void OnTeleport()
    {
        
    }

    public override void Update()
    {
        base.Update();

        // Example: the first update with timeline 0.3 runs OnVisibilityChange and sets the flag,
        // so later updates skip it.
        if (!visibilityChanged && teleportController.timeline > 0.25f)
        {
            OnVisibilityChange();
            visibilityChanged = true;
        }

        // OnTeleport runs on every update while the timeline is at or past 0.5, not only once.
        if (teleportController.timeline >= 0.5f)
        {
            OnTeleport();
        }
    }

    /// <summary>
    /// Finds the child at the given path under the pawn's transform and returns its
    /// TimelineFXController. It logs a warning and returns null if the child or the component is
    /// missing.
    /// </summary>
    public TimelineFXController GetFxController(string goName, Pawn pawn_)
    {
        TimelineFXController controller = null;
        Transform teleportGo = pawn_.transform.Find(goName);
        if (teleportGo)
        {
            controller = teleportGo.GetComponent<TimelineFXController>();
            if(!controller)
            {
                Debug.LogWarning("Can't find component TimelineFXController on " + goName);
            }
        }
        else
            Debug.LogWarning("Can't find " + goName + " on " + pawn);
        return controller;
    }
}
