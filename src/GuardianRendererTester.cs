/*
 * Test driver: left click plays the hit flash and right click the parry flash on the linked
 * renderer, with automatic fading enabled.
 */
using UnityEngine;

public class GuardianRendererTester : MonoBehaviour
{
	public GuardianRenderer guardianRenderer;

	void Start()
	{
		guardianRenderer.SetManualInnerHighlight(false);
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			guardianRenderer.DoHit();
		}

		if (Input.GetMouseButtonDown(1))
		{
			guardianRenderer.DoParry();
		}
	}
}
