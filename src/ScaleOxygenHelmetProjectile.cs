/*
 * Animates a projectile that starts at a bone plus an offset and stretches toward its own
 * position. Trigger builds a linear localPosition.z curve that reaches the flat distance over the
 * animation length, points the object along that direction and starts each particle system. Awake
 * collects animation states at zero weight, and the rotation saved in Trigger is restored when the
 * animation completes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ScaleOxygenHelmetProjectile : AnimatedProjectile
{
	public Vector3 startOffset;
	public Transform startBone;
	Quaternion _projRotation;

	List<string> _animStates = new List<string>();
	static int animClipIndex = 0;

	public override void Awake()
	{
		base.Awake();

		foreach (AnimationState state in _animation)
		{
			_animStates.Add(state.name);
			state.weight = 0;
		}
	}
	public override void Trigger()
	{
		base.Trigger();

		Vector3 vectLocalPlayer = Helper.GetFlatVectorBetweenPoints(startBone.position + startOffset, transform.position);
		AnimationCurve varScale = AnimationCurve.Linear(0, 0, _animLength, vectLocalPlayer.magnitude);
		_animation[_animName].clip.SetCurve("", typeof(Transform), "localPosition.z", varScale);
		_projRotation = transform.rotation;
		transform.position = startBone.position + startOffset;
		transform.forward = vectLocalPlayer.normalized;
		// Start the PArticle
		for (int i = 0; i < _particleSystems.Length; ++i)
		{
			var emission = _particleSystems[i].emission;
			emission.enabled = true;
			_particleSystems[i].Play();
		}
	}

	protected override string GetAnimNameToPlay()
	{
		// Each call returns the next state name; the index is static, so every instance shares one
		// cycle that wraps at the end of the list.
		string animNameToPlay = _animStates[animClipIndex];
		animClipIndex++;
		if (animClipIndex >= _animStates.Count)
		{
			animClipIndex = 0;
		}
		return animNameToPlay;
	}

	protected override void OnAnimationComplete()
	{
		base.OnAnimationComplete();
		transform.rotation = _projRotation;
	}
}
