/*
 * PlayMaker action that drives an AnimatedTransform's time from the player's position. While the
 * player's character controller is inside the owner's trigger, time is set from how far along the
 * owner's local z axis the player stands. Awake turns on trigger enter and exit forwarding so the
 * two handlers receive events. Exiting clears the tracked player, which stops the updates.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

[Tooltip("Synchronized an animation clip with player's navigation")]
[ActionCategory(ActionCategory.Animation)]
public class NavigationSynchronizedAnimation : FsmStateAction
{
	[RequiredField]public FsmAnimationCurve easing;
	[RequiredField]public AnimatedTransform at;

	Transform _player;
	float _currentTime;
	float _targetTime;
	float _oldTargetTime;

	public override void Awake ()
	{
		Fsm.HandleTriggerEnter = true;
		Fsm.HandleTriggerExit = true;

		base.Awake ();
	}

    public override void OnEnter()
    {
        base.OnEnter();
    }

	public override void DoTriggerEnter (Collider other)
	{
		base.DoTriggerEnter (other);

		if(other.gameObject.layer == LayerMask.NameToLayer(NORRELIAStrings.layerPlayerCharController))
			_player = other.transform;
	}

	public override void DoTriggerExit (Collider other)
	{
		base.DoTriggerExit (other);

		if(other.transform == _player)
			_player = null;
	}

	public override void OnUpdate ()
	{
		base.OnUpdate ();

		if(_player != null)
		{
			Vector3 localTargetPos = Owner.transform.InverseTransformPoint(_player.position);
			// Local z from -0.5 to 0.5 maps to 0 to 1; for example, z = 0.2 gives 0.7. Values
			// outside that range are clamped on the next line.
			_targetTime = localTargetPos.z + 0.5f;
            at.time = Mathf.Clamp01(_targetTime);
		}
	}
}
