/*
 * Fires the sniper shot renderer once from start to end whenever trigger is set, then resets
 * trigger.
 */
using UnityEngine;

public class VFXSniperShotAnimator : MonoBehaviour
{
	public VFXSniperShotRenderer vfx;

	public bool trigger = false;

	public Transform start;
	public Transform end;

	public float duration = 0.1f;

	void Update ()
	{
		if (trigger && vfx != null)
		{
			vfx.Trigger(start.position, end.position, duration);
			trigger = false;
		}
	}
}
