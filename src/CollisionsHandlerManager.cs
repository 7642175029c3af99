/*
 * Keeps a registry of CollisionsHandler objects and drives them centrally: each Update calls
 * CHUpdate on every registered handler in insertion order, and each LateUpdate calls CHLateUpdate
 * the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionsHandlerManager : UnitySingleton<CollisionsHandlerManager>
{
	private List<CollisionsHandler> _collisionsHandlerList;

	public override void Init()
	{
		base.Init();
		// The capacity of 1000 only preallocates space; the list grows past it.
		_collisionsHandlerList = new List<CollisionsHandler>(1000);
	}

	public void AddElement(CollisionsHandler collisonsHandler)
	{
		_collisionsHandlerList.Add(collisonsHandler);
	}

	public void RemoveElement(CollisionsHandler collisionHandler)
	{
		_collisionsHandlerList.Remove(collisionHandler);
	}

    private void Update()
    {
        for (int iCnt = 0; iCnt < _collisionsHandlerList.Count; iCnt++)
        {
		    _collisionsHandlerList[iCnt].CHUpdate();
        }
	}

    private void LateUpdate()
    {
        for (int iCnt = 0; iCnt < _collisionsHandlerList.Count; iCnt++)
        {
            _collisionsHandlerList[iCnt].CHLateUpdate();
        }
	}
}
