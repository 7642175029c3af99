/*
 * Extends the base handler for objects that sit under a pawn. It finds the Pawn component, points
 * VFX at the pawn's object, and passes sword, game-sequence hit, grab, QTE, sound, hash and
 * footstep animation events on to the pawn's current state, its controller or the managers. For AI
 * pawns, it also subscribes to behavior pattern changes and flushes the registered stop events
 * whenever the pattern changes.
 */
using UnityEngine;

public class PawnAnimEventHandler : AnimationEventHandler
{
	public Pawn pawn { get; set; }
    
	protected override void Start()
	{
		// The base Start runs first and sets target to this object, and the next lines then
		// replace it with the pawn's object.
		base.Start();

		// A Pawn must be found here, because its gameObject is read right away.
		pawn = Helper.FindComponent(this.transform, typeof(Pawn), false) as Pawn;
		target = pawn.gameObject;

		if(pawn as AIPawn)
		{
			(pawn as AIPawn).aiPawnController.OnPatternChanged += OnPatternChanged;
		}
	}

	protected override void OnDestroy() 
	{
		base.OnDestroy();
		if(pawn as AIPawn)
		{
			(pawn as AIPawn).aiPawnController.OnPatternChanged -= OnPatternChanged;
		}
	}

	public void OnSwordActiveBegin(AnimationEvent animEvent)
	{
        if ( !ProccesAnimEvent() )
            return;

        // A null object parameter selects the overload that takes no arguments.
        if (animEvent.objectReferenceParameter == null)
        {
            pawn.pawnStateController.currentState.OnSwordActiveBeginAnimEvent();
        }
        else
        {
            pawn.pawnStateController.currentState.OnSwordActiveBeginAnimEvent(animEvent.objectReferenceParameter);
        }
	}

	public void OnSwordActiveEnd()
	{
        if ( !ProccesAnimEvent() )
            return;

		pawn.pawnStateController.currentState.OnSwordActiveEndAnimEvent();
	}

	public void OnGameSequenceHit(AnimationEvent animEvent)
	{
        if ( !ProccesAnimEvent() )
            return;

        if(pawn == null || pawn.pawnController == null)
			return;

		HitProperties hitProperties = null;

		// The explicit cast throws if the object has another type; a null object leaves
		// hitProperties null, and null is passed on as is.
		ScriptableHitProperties localHitPropertiesObj = (ScriptableHitProperties)animEvent.objectReferenceParameter;
		if(localHitPropertiesObj)
		{
			hitProperties = localHitPropertiesObj.hitProperties;
		}


		pawn.pawnController.OnGameSequenceHit(hitProperties);
	}

	public void OnGrabEnd()
	{
        if ( !ProccesAnimEvent() )
            return;

		GameEventManager.GrabEnd();
	}

	public void OnAnimSoundEvent(AnimationEvent animEvent)
	{
        if ( !ProccesAnimEvent() )
            return;

        // Enum.Parse throws when the string does not name a SoundEvent, and None plays nothing.
        SoundEvent soundEvent = (SoundEvent)System.Enum.Parse(typeof(SoundEvent), animEvent.stringParameter);
        if (soundEvent != SoundEvent.None)
        {
			pawn.PlaySound(soundEvent);
		}
	}

	public void OnGrabQTEStart(AnimationEvent animEvent)
	{
        // QTE events are ignored when there is no grab manager.
        if ( !ProccesAnimEvent() || !GrabManager.IsAvailable() )
            return;

		GrabQTEProperties grabQTEProperties = (GrabQTEProperties)animEvent.objectReferenceParameter;

		if(grabQTEProperties)
		{
			GrabManager.Instance.GrabQTEStart(grabQTEProperties);
		}
		else
		{
			Debug.LogWarning("OnGrabQTEStart cancelled because no GrabQTEProperties was provided");
		}
	}

	public void OnGrabQTEEnd()
	{
        if ( !ProccesAnimEvent() || !GrabManager.IsAvailable() )
            return;

		GrabManager.Instance.GrabQTEEnd();
	}

	public void OnHashEvent(AnimationEvent animEvent)
	{
        if ( !ProccesAnimEvent() )
            return;

        if (animEvent.intParameter != 0)
		{
			pawn.PlayEvent(animEvent.intParameter);
		}
	}

	public void OnTriggerFootstep(AnimationEvent animEvent)
	{
		TriggerFootstep(animEvent, false);
	}

	public void OnTriggerRunFootstep(AnimationEvent animEvent)
	{
		TriggerFootstep(animEvent, true);
	}

	private void TriggerFootstep(AnimationEvent animEvent, bool run)
	{
        if ( !ProccesAnimEvent() )
            return;

        // Only clips with a blend weight above 0.7 trigger footsteps, so a clip at 0.5 in a
        // crossfade stays silent.
        if (animEvent.animatorClipInfo.weight > 0.7f)
		{
			// Only the exact string "left" gives true; any other text counts as not left.
			bool left = animEvent.stringParameter.Equals("left");

			GameEventManager.TriggerFootstep(left, run);
		}
	}

	private void OnPatternChanged(AIBehaviorPattern previous, AIBehaviorPattern next)
	{
		// Posts and clears every registered stop event when the AI's behavior pattern changes.
		base.StopAllEvents();
	}

	private void OnTauntEnd(AnimationEvent animEvent)
	{
		// Forwards the taunt end to the controller reached through the pawn's playerPawn.
		pawn.playerPawn.playerPawnController.OnTauntEnd();
    }

    private void OnGrabQTESuccess()
    {
    }
}
