/*
 * Runs in edit mode as well as play mode: ticking test runs one blocked-path query from pathStart
 * to pathEnd, then clears itself, and moves stoppingPosition to the reported stop point when the
 * path is blocked.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugBlockedPathTester : MonoBehaviour
{
	public GameObject pathStart;
	public GameObject pathEnd;
	public GameObject stoppingPosition;
	public bool test;
	public bool debugInEditMode = false;
	public bool includeBreakableGPE = true;

	void Update ()
	{
		if(test)
		{
			test = false;
			Vector3 stoppingPos;
			if(Helper.IsPathBlocked(pathStart.transform.position,pathEnd.transform.position, out stoppingPos, true, true, true, includeBreakableGPE, false, false))
			{
				stoppingPosition.transform.position = stoppingPos;
			}
		}
	}
}
