/*
 * Cutscene event that sets the enabled flag of a Renderer, Collider or Behaviour component to a
 * chosen value when triggered. Awake records the component's original enabled state when reverting
 * is requested or when running outside play mode. Reverse restores that recorded value
 * unconditionally. Stop restores it under the same condition Awake uses.
 */
using UnityEngine;

using CinemaDirector;

[CutsceneItem("Duels", "Behaviour Activator", CinemaGlobalSettings.NotPlayable)]
public class BehaviourActivator : CinemaActorEvent
{
    
    public Component _behaviour;
    public bool enable;
    public RevertMode _revert;
    /// <summary>
    /// Holds the enabled state captured in Awake; it stays false if Awake skipped the capture.
    /// </summary>
    private bool saveState;

    void Awake()
    {
        if(_revert == RevertMode.Revert || !Application.isPlaying)
        {
            // Each cast yields null for a component of another type, so only the branches whose
            // type matches apply.
            if (_behaviour as Renderer)
                saveState = (_behaviour as Renderer).enabled;
            if (_behaviour as Collider)
                saveState = (_behaviour as Collider).enabled;
            if (_behaviour as Behaviour)
                saveState = (_behaviour as Behaviour).enabled;
        }
    }

    public override void Trigger(GameObject Actor)
    {
        if (_behaviour as Renderer)
            (_behaviour as Renderer).enabled = enable;

        if (_behaviour as Collider)
            (_behaviour as Collider).enabled = enable;

        if (_behaviour as Behaviour)
            (_behaviour as Behaviour).enabled = enable;
    }

    public override void Reverse(GameObject Actor)
    {
        if (_behaviour as Renderer)
            (_behaviour as Renderer).enabled = saveState;

        if ((_behaviour as Collider))
            (_behaviour as Collider).enabled = saveState;

        if (_behaviour as Behaviour)
            (_behaviour as Behaviour).enabled = saveState;

        base.Reverse(Actor);
    }

    public override void Stop()
    {
        base.Stop();
        // Outside play mode the recorded state is restored whatever _revert is set to.
        if (_revert == RevertMode.Revert || !Application.isPlaying)
        {
            if (_behaviour as Renderer)
                (_behaviour as Renderer).enabled = saveState;

            if (_behaviour as Collider)
                (_behaviour as Collider).enabled = saveState;

            if (_behaviour as Behaviour)
                (_behaviour as Behaviour).enabled = saveState;
        }
    }
}
