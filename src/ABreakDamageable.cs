/*
 * Behavior tree action that, on start, applies the shared object's full current hit points as
 * direct damage to its Damageable, then succeeds on the first update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class ABreakDamageable : Action
{
    public SharedGameObject damageableGameObject;
	public ABreakDamageable() : base()
	{
	
	}
	
    public override void OnStart()
    {
        
        // If the shared object is unset, no damage is dealt, but the task still succeeds.
        if(damageableGameObject.Value != null)
        {
            Damageable damageable = damageableGameObject.Value.GetComponent<Damageable>();
            damageable.ApplyDamageDirect(damageable.hp, null);
        } 
	}
    
	#region implemented abstract members of Action
	public override TaskStatus OnUpdate()
	{
        return TaskStatus.Success;
	}
	#endregion
}
