/*
 * Registers this object as an MC target on enable and unregisters it on disable whenever
 * CanBeMCTarget, which subclasses override, returns true.
 */
using UnityEngine;

public class ProxyDamageable : MonoBehaviour 
{
	public virtual bool CanBeMCTarget()
	{
		return true;
	}
	public virtual void OnEnable ()
	{
		if (CanBeMCTarget()) {
			GameEventManager.DamageableMCTargetEnable (this);
		}
	}
	
	public virtual void OnDisable ()
	{
		if (CanBeMCTarget()) {
			GameEventManager.DamageableMCTargetDisable (this);
		}
	}
}
