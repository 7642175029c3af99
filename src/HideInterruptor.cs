/*
 * Stays on while at least one pawn is hidden by this object's collider, as reported by global hide
 * events for any collider. A pawn list ignores repeats and events for other colliders. The first
 * distinct pawn turns it on, and removing the last one turns it off.
 */
using UnityEngine;
using System.Collections.Generic;

public class HideInterruptor : Interruptor {

	Collider _collider;
	List<Pawn> pawns = new List<Pawn>();
	
	protected override void Awake ()
	{
		base.Awake();

		_collider = GetComponent<Collider>();
		GameEventManager.OnColliderHidePawnOn += OnColliderHidePawnOn;
		GameEventManager.OnColliderHidePawnOff += OnColliderHidePawnOff;
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();

		GameEventManager.OnColliderHidePawnOn -= OnColliderHidePawnOn;
		GameEventManager.OnColliderHidePawnOff -= OnColliderHidePawnOff;
	}

	void OnColliderHidePawnOn(Collider c, Pawn pawn)
	{
		if( _collider == c && !pawns.Contains(pawn) )
		{
			if( pawns.Count == 0 )
			{
				TurnOn();
			}
			pawns.Add(pawn);
		}
	}

	void OnColliderHidePawnOff(Collider c, Pawn pawn)
	{
		if( _collider == c && pawns.Contains(pawn) )
		{
			pawns.Remove(pawn);
			if( pawns.Count == 0 )
			{
				TurnOff();
			}
		}
	}
}
