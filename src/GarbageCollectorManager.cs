/*
 * Forces a full garbage collection at chosen game moments (reset, pause, game-state change,
 * in-game sequence start or end), each gated by its own flag in
 * Tweakables.instance.GCCollectSettings. Init subscribes five handlers to GameEventManager events,
 * and OnDestroy removes those same five so the static events stop calling a destroyed object.
 */
using System;
using UnityEngine;

public class GarbageCollectorManager : UnitySingleton<GarbageCollectorManager>
{
	public override void Init()
	{
		// Listen for events here
		GameEventManager.OnGameReset 				+= OnGameReset;
		GameEventManager.OnIGSLastAnimEnd 			+= OnIGSEnd;
		GameEventManager.OnGamePause 				+= OnGamePause;
		GameEventManager.OnChangeGameState 			+= OnChangeGameState;
		GameEventManager.OnTriggerIGS 				+= OnTriggerIGS;
	}

    void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnIGSLastAnimEnd -= OnIGSEnd;
        GameEventManager.OnGamePause -= OnGamePause;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnTriggerIGS -= OnTriggerIGS;
    }

    /// <summary>
    /// Not subscribed in Init, so it runs only when called directly.
    /// </summary>
    public void OnFadeOutComplete()
    {
        if( Tweakables.instance.GCCollectSettings.OnFade )
        {
            GC.Collect();
        }
    }

    public void OnGameReset()
    {
        if( Tweakables.instance.GCCollectSettings.OnRestart )
        {
            GC.Collect();
        }
    }

    public void OnIGSEnd()
    {
        if(Tweakables.instance.GCCollectSettings.OnIGSEnd )
        {
            GC.Collect();
        }
    }

    /// <summary>
    /// Pausing and resuming are checked against separate flags, so a pause with only OnPauseEnd set
    /// collects nothing.
    /// </summary>
    public void OnGamePause( bool pause )
    {
        if(pause && Tweakables.instance.GCCollectSettings.OnPauseStart )
        {
            GC.Collect();
        }
        else if (pause == false && Tweakables.instance.GCCollectSettings.OnPauseEnd)
        {
            GC.Collect();
        }
    }

    /// <summary>
    /// Both states are ignored, so every state change collects while the flag is on.
    /// </summary>
    public void OnChangeGameState( GameState previousGameState, GameState nextGameState )
    {
        if(Tweakables.instance.GCCollectSettings.OnGameState)
        {
            GC.Collect();
        }
    }

    public void OnTriggerIGS( GameSequenceType sequenceType, int sequenceIndex, Transform transform )
    {
        if( Tweakables.instance.GCCollectSettings.OnIGSStart )
        {
            GC.Collect();
        }
    }
}
