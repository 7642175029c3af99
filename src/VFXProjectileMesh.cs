/*
 * Mesh variant that restarts in Normal and fires an animator trigger named after each new State.
 */
using UnityEngine;

public class VFXProjectileMesh : VFXProjectile {

	public override void Reset ()
	{
		base.Reset ();
		SetState (State.Normal);
	}

	public override void SetState (State newState)
	{
        base.SetState(newState);
		
		if (animator == null)
			return;

		animator.SetTrigger (state.ToString());
	}

}
