/*
 * Shows this object only while the boss is in specificStance, updating on each stance change.
 */
using UnityEngine;

public class StanceSpecificGameObject : MonoBehaviour
{
	public int specificStance;

	private void Awake()
	{
		// Subscribing in Awake, not OnEnable, keeps the handler live while the object is inactive,
		// so it can reactivate itself.
		GameEventManager.OnBossStanceChanged += this.HandleOnBossStanceChanged;
	}

	private void OnDestroy()
	{
		GameEventManager.OnBossStanceChanged -= this.HandleOnBossStanceChanged;
	}

	private void HandleOnBossStanceChanged(int formerStance, int newStance)
	{
		base.gameObject.SetActive(newStance == this.specificStance);
	}
}
