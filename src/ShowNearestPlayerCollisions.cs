/*
 * Toggleable overlay that lists every collider within 1.5 times the player's character controller
 * radius. Enabling caches the player transform and radius and starts a coroutine on DebugManager
 * that refreshes the overlap list once per frame. OnGUI prints that list with full hierarchy
 * paths. Disabling stops the coroutine, and its loop also exits once isEnabled is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowNearestPlayerCollisions : DebugCommand
{
	public bool isEnabled = false;

	public float playerRadius;
	public Collider[] nearestColliders;

	Transform _player;

	Coroutine _coroutine;

	public ShowNearestPlayerCollisions() : base(1800)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Show nearest player collisions");
	}

	public override void Execute()
	{
		isEnabled = !isEnabled;

		if (isEnabled)
		{
			// Example: a controller radius of 0.4 gives a search sphere of radius 0.6.
			playerRadius = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState).characterController.radius * 1.5f;
			_player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState).transform;
			_coroutine = UnitySingleton<DebugManager>.Instance.StartNewCoroutine(CheckNearestPlayerCollisions());
		}
		else
		{
			UnitySingleton<DebugManager>.Instance.StopNewCoroutine(_coroutine);
			_coroutine = null;
		}
	}

	public override bool IsEnabled()
	{
		return this.isEnabled;
	}

	public override void OnGUI()
	{
		base.OnGUI();

		if (!isEnabled)
		{
			return;
		}

		string label = string.Empty;
		Transform p;
		for (int i = 0; i < nearestColliders.Length; i++)
		{
			label = nearestColliders[i].transform.name;
			p = nearestColliders[i].transform.parent;

			// Prefixes each parent's name in turn, so a collider named Blade under Boss/Arm is
			// shown as Boss/Arm/Blade.
			while (p != null)
			{
				label = label.Insert(0, p.name + "/");
				p = p.parent;
			}

			GUILayout.Label(i + " : " + label);
		}
	}

	string GetHierarchy(Transform t)
	{
		string output = string.Empty;

		Transform currentTransform = t;

		while (currentTransform)
		{
			output += currentTransform.name + " -> ";

			currentTransform = currentTransform.parent;
		}

		output += " root";

		return output;
	}

	IEnumerator CheckNearestPlayerCollisions()
	{
		while (isEnabled)
		{
			// The overlap query is refreshed at the end of every frame while the overlay is
			// enabled.
			nearestColliders = Physics.OverlapSphere(_player.position, playerRadius);

			yield return Yielders.EndOfFrame;
		}
	}

	public override bool Activable()
	{
		return UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState) != null;
	}
}
