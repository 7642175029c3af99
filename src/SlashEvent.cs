/*
 * Describes a timed sword-hit toggle for an attack: type 1 switches a pawn's sword hits on with
 * given hit properties and a collider mask, and any other type switches them off. Optional warning
 * effect settings are serialized only when they differ from their defaults, and OnEnter clears the
 * played-warning flag before a new run.
 */
using System.Collections.Generic;

public class SlashEvent
{
	public enum EWarningVFXState
	{
		NotDefined,
		None,
		Defined
	}
	
	public float eventTime;
	public int eventType;
	public HitProperties hitProperties;
	public int collidersMask = -1;

    public EWarningVFXState warningVFXState;
    public VFXSpecialWarning.Position warningVFXPosition;
    
    public bool didPlayWarningVFX;
    
	public SlashEvent(float _time, int _type, HitProperties _hitProperties, int _collidersMask = -1, EWarningVFXState _warningVFXState = EWarningVFXState.NotDefined, VFXSpecialWarning.Position _warningVFXPosition = 0)
	{
		eventTime = _time;
		eventType = _type;
		hitProperties = _hitProperties;
		
		// -1 means use the collision handler's default mask, which then gets stored, so Serialize
		// writes cm unless that default is itself -1.
		if (_collidersMask != -1)
		{
		    collidersMask = _collidersMask;
		}
		else
		{
		    collidersMask = SwordCollisionsHandler.GetDefaultCollidersMask();
		}
		
		warningVFXState = _warningVFXState;
	    warningVFXPosition = _warningVFXPosition;
	}

	public Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("time", eventTime);
		data.Add("value", eventType);
		data.Add("hit_properties", hitProperties.Serialize());
		
		if (collidersMask != -1)
		{
			data.Add("cm", collidersMask);
		}

		if (warningVFXState != EWarningVFXState.NotDefined)
		{
			data.Add("wvs", (int)warningVFXState);
		}
		
		// Position is written only when it differs from the enum's default (zero) value.
		if (warningVFXPosition != default(VFXSpecialWarning.Position))
		{
			data.Add("wvp", (int)warningVFXPosition);
		}
		
		return data;
	}

	public void OnEnter()
	{
	    didPlayWarningVFX = false;
	}
	
	public void Trigger(Pawn pawn)
	{
		if (eventType == 1)
		{
			pawn.pawnController.SetSwordHitProperties(hitProperties);
			GameEventManager.BossCollisionHandlerActive(pawn.gameObject, collidersMask);
			pawn.PlaySound(SoundEvent.Slash);
		}
		else
		{
			GameEventManager.SwordHitInactive(pawn.gameObject);
		}
	}
    
    public bool TriggerOnInterrupt()
    {
        bool didTrigger = false;

        if (eventType != 1) // has slash inactive so it canceles damage from an itneruptioned attack
        {
            // Only deactivation events report true here.
            didTrigger = true;
        }

        return didTrigger;
    }
}
