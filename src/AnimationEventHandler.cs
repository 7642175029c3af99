/*
 * Turns animation-clip events on a GameObject into sound posts, subtitle voice lines and VFX
 * start, loop-skip and end requests. Start subscribes to global hit and death events, the boss
 * pawn's weakened, stun and phase events, and the sound manager's subtitle-stopped event;
 * OnDestroy removes those subscriptions. Subtitle voices are held back by a cooldown shared by all
 * instances since the last subtitle ended, and by a per-voice minimum interval chosen by the
 * boss's current phase. The last voice posted is remembered so that boss knockdowns, phase changes
 * and AI deaths can cut it off, and clips can register stop events that StopAllEvents posts later.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationEventHandler : MonoBehaviour 
{
	/// <summary>
	/// Object that VFX requests are sent to; Start sets it to this object and subclasses may point
	/// it elsewhere.
	/// </summary>
	protected GameObject target;

	private GameplayObjectOwner owner;
    /// <summary>
    /// Id of the most recent subtitle voice posted by id; 0 means there is nothing for StopVoices
    /// to stop.
    /// </summary>
    private uint lastVoice = 0;
    /// <summary>
    /// Maps each voice id to the Time.time it last played, which is used for the per-phase minimum
    /// interval.
    /// </summary>
    private Dictionary<uint, float> lastVoices = new Dictionary<uint, float>();

	/// <summary>
	/// Sound event ids added by OnRegisterStopEvent and posted and cleared by StopAllEvents.
	/// </summary>
	protected List<uint> _stopEvents = new List<uint>();

	private GameEventDelegateSubscriber _onWeakenedDS = new GameEventDelegateSubscriber();
	private GameEventDelegateSubscriber _onStunDS = new GameEventDelegateSubscriber();

    /// <summary>
    /// Static, so the taunt cooldown is shared by every handler; it is updated when the sound
    /// manager reports that a subtitle stopped.
    /// </summary>
    private static float _lastTauntEnd = float.NegativeInfinity;
	
	protected virtual void Start()
	{
		_onWeakenedDS.Callback = OnWeakened;
		// Both stun and weakened notifications run OnWeakened, which stops the current voice.
		_onStunDS.Callback = OnWeakened;
		target = this.gameObject;
		GameEventManager.OnHit += OnReceiveHit;

		// The boss is looked up only once, so if no boss pawn exists at Start, its events are
		// never subscribed.
		AIPawn pawn = PawnManager.Instance.GetBossPawn(GameState.Arena);
		if (pawn != null)
		{
			pawn.aiPawnController.OnWeakenedDM.Subscribe(_onWeakenedDS);
			pawn.aiPawnController.OnStunDM.Subscribe(_onStunDS);
			pawn.aiPawnController.OnPhaseChanged += OnPhaseChanged;
		}
		GameEventManager.OnDeadPawn += OnDeadPawn;

        SoundManager.Instance.SubtitleEventStopped += OnSubtitleEventStopped;
	}

	protected virtual void OnDestroy()
	{
		// The manager may already be gone during teardown, so it is checked before the boss is
		// looked up.
		if (PawnManager.IsAvailable()) 
		{
			AIPawn pawn = PawnManager.Instance.GetBossPawn(GameState.Arena);
			if (pawn != null) 
			{
				pawn.aiPawnController.OnWeakenedDM.Unsubscribe(_onWeakenedDS);
				pawn.aiPawnController.OnStunDM.Unsubscribe(_onStunDS);
				pawn.aiPawnController.OnPhaseChanged -= OnPhaseChanged;
			}
		}
		GameEventManager.OnDeadPawn -= OnDeadPawn;
		GameEventManager.OnHit -= OnReceiveHit;

        if (SoundManager.IsAvailable())
        {
            SoundManager.Instance.SubtitleEventStopped -= OnSubtitleEventStopped;
        }
	}

	public void OnSoundEvent(AnimationEvent animEvent)
	{
        if ( !Application.isPlaying )
            return;

        // A non-zero int parameter wins over the string parameter; 0 means no id was set.
        if (animEvent.intParameter != 0)
		{
			// Posting an id that was registered as a stop event removes one registration, so
			// StopAllEvents will not post it again.
			if(_stopEvents.Contains((uint)animEvent.intParameter))
			{
				_stopEvents.Remove( (uint) animEvent.intParameter );
            }

			SoundManager.Instance.PostEvent((uint)animEvent.intParameter, this.gameObject);
		}
        else if (!string.IsNullOrEmpty(animEvent.stringParameter))
        {
			SoundManager.Instance.PostEvent(animEvent.stringParameter, this.gameObject);
		}
	}
	
	public void OnRegisterStopEvent(AnimationEvent animEvent)
	{
        if ( !Application.isPlaying )
            return;

        if (animEvent.intParameter != 0)
		{
			_stopEvents.Add((uint)animEvent.intParameter);
		}
	}

	public void OnSubtitleEvent(AnimationEvent animEvent)
	{
        if ( !Application.isPlaying )
            return;

        // For example, with a 5 second cooldown and the last subtitle ending at 10, an event at 13
        // is dropped because 3 < 5.
        if (SoundManager.Instance.isSubtitlesOn || Time.time - _lastTauntEnd < Tweakables.instance.soundSettings.tauntCooldown)
            return;

        SubtitlePercentages subtitleEvents = animEvent.objectReferenceParameter as SubtitlePercentages;
        if (subtitleEvents)
        {
            AIPawn pawn = PawnManager.Instance.GetBossPawn(GameState.Arena);
            if (pawn != null)
            {
                int phase = pawn.aiPawnController.currentPhaseNumber;
                // A negative phase is clamped to 0 before it is used to index the per-phase
                // arrays, so those arrays need an entry for every phase reached.
                phase = Mathf.Max(phase, 0);

                float minTime = 0f;
                minTime = subtitleEvents._minTime[phase];

                float lastTime = float.NegativeInfinity;

                if (minTime < 0f)
                    return;         // If the min time is negative then theres no subtitles in this phase

                uint voice = 0;
                if (subtitleEvents._subtitleEvents[phase] != null)
                {
                    voice = subtitleEvents._subtitleEvents[phase].ID;
                }

                // Falls back to the int parameter when this phase has no subtitle event or its ID
                // is 0.
                if (voice == 0)
                {
                    voice = (uint)animEvent.intParameter;
                }
                
                // A voice seen for the first time is stored as negative infinity, so its interval
                // check always passes.
                if (!lastVoices.ContainsKey(voice))
                {
                    lastVoices.Add(voice, float.NegativeInfinity);
                }
                else
                {
                    lastTime = lastVoices[voice];
                }

                // For example, with minTime 20 and a last play at 30, an event at 45 returns
                // because 15 < 20, while an event at 50 plays and stores 50.
                if (Time.time - lastTime >= minTime)
                {
                    lastVoices[voice] = Time.time;
                }
                else
                {
                    return;
                }

                lastVoice = voice;
                SoundManager.Instance.PostSubtitleEvent(voice, this.gameObject);
            }
        }
        else if (animEvent.intParameter != 0)
		{
			lastVoice = (uint)animEvent.intParameter;
            SoundManager.Instance.PostSubtitleEvent((uint)animEvent.intParameter, this.gameObject);
		}
        else if (!string.IsNullOrEmpty(animEvent.stringParameter))
        {
            SoundManager.Instance.PostSubtitleEvent(animEvent.stringParameter, this.gameObject);
        }
	}

	private void OnPawnTakeDamage(Pawn pawn, float damage)
	{
		if (pawn as AIPawn)
		{
			StopVoices();
		}
	}

	private void OnReceiveHit(HitResolution resolution)
	{
		// The hit must land on an AI pawn, have damage that truncates to a non-zero int and be a
		// knockdown; damage of 0.6 truncates to 0 and is ignored.
		if (resolution.targetPawnOwner as AIPawn != null && (int)resolution.effectiveDamage != 0 && resolution.hitProperties.isKnockdown)
		{
			StopVoices();
		}
	}
	
	private void OnWeakened()
	{
		StopVoices();
	}

	private void OnPhaseChanged(int phase)
	{
		StopVoices();
	}

	private void OnDeadPawn(Pawn pawn)
	{
		if (pawn as AIPawn)
		{
			StopVoices();
		}
	}
	
	/// <summary>
	/// Stops the voice with no fade and then clears lastVoice, so repeated calls do nothing.
	/// </summary>
	protected void StopVoices()
	{
		if (lastVoice != 0)
		{
			SoundManager.Instance.StopEvent(lastVoice, this.gameObject, 0, AkCurveInterpolation.AkCurveInterpolation_Linear);
			lastVoice = 0;
		}	
	}

    private void OnSubtitleEventStopped()
    {
        // Sets the start point of the shared cooldown checked in OnSubtitleEvent.
        _lastTauntEnd = Time.time;
    }

    public void OnStartVFX(AnimationEvent animEvent)
    {
        if ( !ProccesAnimEvent() )
            return;

        VFXTrigger.VFXTriggerEvent vfxTriggerEvent = GetVFXTriggerEventFromAnimEvent(animEvent);

        if (vfxTriggerEvent != VFXTrigger.VFXTriggerEvent.None)
        {
            GameEventManager.StartVFX(vfxTriggerEvent, target);
        }
        else 
	    {
            Debug.LogWarning("OnStartVFX VFXTriggerEvent invalid");
	    }
    }

    public void OnSkipVFXLoop(AnimationEvent animEvent)
    {
        if ( !ProccesAnimEvent() )
            return;

        VFXTrigger.VFXTriggerEvent vfxTriggerEvent = GetVFXTriggerEventFromAnimEvent(animEvent);

        if (vfxTriggerEvent != VFXTrigger.VFXTriggerEvent.None)
        {
            GameEventManager.SkipVFXLoop(vfxTriggerEvent, target);
        }
        else
        {
            Debug.LogWarning("OnSkipVFXLoop VFXTriggerEvent invalid");
        }
    }

    public void OnEndVFX(AnimationEvent animEvent)
    {
        if ( !ProccesAnimEvent() )
            return;

        VFXTrigger.VFXTriggerEvent vfxTriggerEvent = GetVFXTriggerEventFromAnimEvent(animEvent);

        if (vfxTriggerEvent != VFXTrigger.VFXTriggerEvent.None)
        {
            GameEventManager.EndVFX(vfxTriggerEvent, target);
        }
        else
        {
            Debug.LogWarning("OnEndVFX VFXTriggerEvent invalid");
        }
    }

    /// <summary>
    /// Returns None when processing is disabled or the string is empty; Enum.Parse throws if the
    /// string does not name a member.
    /// </summary>
    private VFXTrigger.VFXTriggerEvent GetVFXTriggerEventFromAnimEvent(AnimationEvent animEvent)
    {
        VFXTrigger.VFXTriggerEvent vfxTriggerEvent = VFXTrigger.VFXTriggerEvent.None;

        if (!ProccesAnimEvent())
            return vfxTriggerEvent;

        if ( !string.IsNullOrEmpty( animEvent.stringParameter ) )
        {
            vfxTriggerEvent = (VFXTrigger.VFXTriggerEvent)System.Enum.Parse(typeof(VFXTrigger.VFXTriggerEvent), animEvent.stringParameter);
        }

        return vfxTriggerEvent;
    }

    /// <summary>
    /// This gate is checked first by every VFX and pawn event handler; it returns false while the
    /// new IGS system is in use at runtime or outside play mode.
    /// </summary>
    protected bool ProccesAnimEvent()
    {
        if (Helper.RuntimeUsingNewIGSSystem())
            return false;

        if (!Application.isPlaying)
			return false;

        return true;
    }

	/// <summary>
	/// Posts each registered stop id in order and then clears the list, so each registration is
	/// posted at most once.
	/// </summary>
	protected void StopAllEvents()
	{	
		for(int i = 0; i < _stopEvents.Count; i++)
		{
			uint stopEvent = _stopEvents[i];
			SoundManager.Instance.PostEvent(stopEvent, this.gameObject);
		}
		
		_stopEvents.Clear();
	}
}
