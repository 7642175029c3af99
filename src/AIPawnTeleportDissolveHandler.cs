/*
 * Fades an AI pawn's global teleport dissolve in and out in step with its teleport VFX timelines.
 * HandleOnVFXStart reacts only to TeleportIn and TeleportOut events aimed at this pawn's own game
 * object and moves a four-state machine. Update turns the running timeline's timer/duration into a
 * dissolve amount each frame: In rises from 0 to 1, Invisible holds 1 once the in-timeline stops,
 * and Out falls back to 0 before None hands control back. A change of the controller's played
 * pattern during In or Invisible raises TeleportOut, and a game reset forces None.
 */
using UnityEngine;

public class AIPawnTeleportDissolveHandler : MonoBehaviour
{
	protected enum TeleportState
	{
		None,
		In,
		Invisible,
		Out
	}

	private AIPawn pawn;
	private VFXTimeline teleportInTimeline;
	private VFXTimeline teleportOutTimeline;

	private Xft.XWeaponTrail weaponTrail;

	protected TeleportState state;
	private AIBehaviorPattern inPawnPattern;

	private void Awake()
	{
		pawn = GetComponent<AIPawn>();
		teleportInTimeline = Helper.FindTransform(transform, "VFX_NPC_Teleport_In").GetComponent<VFXTimeline>();
		teleportOutTimeline = Helper.FindTransform(transform, "VFX_NPC_Teleport_Out").GetComponent<VFXTimeline>();
		weaponTrail = Helper.FindTransform(transform, "VFX_NPC_SwordTrail").GetComponent<Xft.XWeaponTrail>();

		// These are static events, so the handlers subscribed here are removed in OnDestroy;
		// otherwise the events would keep calling into a destroyed component.
		GameEventManager.OnVFXStart += HandleOnVFXStart;
		GameEventManager.OnGameReset += HandleOnGameReset;
	}

	private void OnDestroy()
	{	
		GameEventManager.OnVFXStart -= HandleOnVFXStart;
		GameEventManager.OnGameReset -= HandleOnGameReset;
	}

	private void Start()
	{
	}

	private void HandleOnGameReset()
	{
		if (state != TeleportState.None)
		{
			SwitchState(TeleportState.None);
		}
	}

	private void HandleOnVFXStart(VFXTrigger.VFXTriggerEvent te, GameObject go)
	{
		if (go == gameObject)
		{
			if (te == VFXTrigger.VFXTriggerEvent.TeleportIn)
			{
				SwitchState(TeleportState.In);

				// Captured after entering In; Update compares against it to tell that the
				// controller has moved on to another pattern.
				inPawnPattern = pawn.aiPawnController.currentPlayedPattern;

				if (pawn.pawnStateController.currentState.ShouldPlaySlashTrails())
				{
					weaponTrail.StopSmoothly(0.1f);
				}

			}
			else if (te == VFXTrigger.VFXTriggerEvent.TeleportOut)
			{
				SwitchState(TeleportState.Out);
			}
		}
	}

	private void Update()
	{
		if(state == TeleportState.In || state == TeleportState.Invisible)
		{
			if (pawn.aiPawnController.currentPlayedPattern != inPawnPattern )
			{
				// Raised every frame for as long as the pattern differs and the state is still In
				// or Invisible.
				GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.TeleportOut, pawn.gameObject);
			}
		}


		if (state == TeleportState.In)
		{
			if (teleportInTimeline.isPlaying)
			{
				// Example: a timer of 0.3 in a duration of 0.6 gives a dissolve of 0.5, reaching 1
				// as the timeline ends.
				float progress = teleportInTimeline.timer / teleportInTimeline.duration;

				SetDissolve(progress);
			}
			else
			{
				SwitchState(TeleportState.Invisible);	
			}
		}
		else if (state == TeleportState.Out)
		{
			if (teleportOutTimeline.isPlaying)
			{
				float progress = teleportOutTimeline.timer / teleportOutTimeline.duration;

				// Inverted so the dissolve falls: a timer of 0.15 in a duration of 0.6 gives 1 -
				// 0.25 = 0.75.
				SetDissolve(1 - progress);
			}
			else
			{
				SwitchState(TeleportState.None);
			}
		}
	}

	protected virtual void SwitchState(TeleportState newState)
	{
		state = newState;

		switch (newState)
		{
			case TeleportState.None:
				SetDissolve(0);
				pawn.aiPawnController.ProcessTeleporting(false);
				// The sword trail resumes only if the current pawn state wants slash trails; the
				// null check covers a pawn with no current state.
				if (pawn.pawnStateController.currentState != null && pawn.pawnStateController.currentState.ShouldPlaySlashTrails())
				{
					weaponTrail.Activate();
				}

				break;
			case TeleportState.Invisible:
				SetDissolve(1);
				break;
			case TeleportState.In:
				pawn.aiPawnController.ProcessTeleporting(true);
				break;
			case TeleportState.Out:
				pawn.aiPawnController.StartTeleportOut();
				break;
		}
	}


	protected virtual void SetDissolve(float dissolve)
	{
		pawn.aiPawnController.SetTeleportGlobalDissolve(dissolve);
	}
}
