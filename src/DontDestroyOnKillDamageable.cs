using UnityEngine;

/// <summary>
/// Damageable that is technically dead, but that should not be destroyed for any reason.
/// This is used when you know another object will take care of removing its object from the scene.
/// For instance, when grabbing an enemy, its damageable will remain alive during the whole cinematic to the end.
/// When the enemy is dropped back into the world or destroyed, the enemy will be itself cleaning up. Killing this damageable only has to fire events.
/// When an enemy is destroyed through its damageable, the whole game object is removed. A dead enemy is not existing anymore.
/// </summary>
public class DontDestroyOnKillDamageable : Damageable 
{
	/// <summary>
	/// Killing this damageable keeps the game object; only the effects of reaching zero HP apply.
	/// </summary>
	protected override bool ShouldDestroyOnKill()
	{
		return false;
	}
}
