/*
 * Flips the static CShouldBeStunned.autoGuardImpact flag each time it runs, and the command cannot
 * be bound to a key.
 */
using UnityEngine;

public class AutoGuardImpact : DebugCommand
{
	public AutoGuardImpact() : base(4000)
	{
	}

	public override string GetDisplayName()
	{
		return string.Format("Auto guard impact");
	}

	public override void Execute()
	{
		CShouldBeStunned.autoGuardImpact = !CShouldBeStunned.autoGuardImpact;
	}

	public override bool Bindable()
	{
		return false;
	}
}
