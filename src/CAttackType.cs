using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CAttackType : Conditional
{
	public SharedInt		attackTypeRef;
	public BossPhase.EAttackType	wantedAttackType;
	
	// Return if ref attack type has the good value or not
	public override TaskStatus	OnUpdate()
	{
		// The shared int is compared with the enum's numeric value.
		return ((int)wantedAttackType == attackTypeRef.Value) ? TaskStatus.Success : TaskStatus.Failure;
	}
}
