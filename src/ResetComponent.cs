/*
 * Base class for snapshot-and-restore components. Subclasses override OnSaveState to capture state
 * and OnGameReset to apply it. A component saves once when it starts and again on each Save call.
 */
using UnityEngine;

/// <summary>
/// Resetting Management class for Resettable Objects
/// </summary>
public class ResetComponent : MonoBehaviour 
{    
    //----------------------------------------------------------------------------------
    // FUNCTIONS
    //----------------------------------------------------------------------------------   
    private void Start()
    {
        // Subscribing in Start means a component that never starts, for example on an inactive
        // object, neither snapshots nor resets.
        GameEventManager.OnGameReset += OnGameReset;
        // The first snapshot is the state at the moment the component starts.
        OnSaveState();
    }

    private void OnDestroy()
    {
        // Removing the handler keeps the static event from calling a destroyed component.
        GameEventManager.OnGameReset -= OnGameReset;
    }

    /// <summary>
    /// Subclasses call the base method after restoring.
    /// </summary>
    protected virtual void OnGameReset() { }

    public void Save()
    {
        OnSaveState();
    }

    protected virtual void OnSaveState() { }
    //----------------------------------------------------------------------------------
}
