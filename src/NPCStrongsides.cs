/*
 * Places each strongside's radial shader controller at (0, yOffset, 0) in its parent's space on
 * Awake.
 */
using UnityEngine;

public class NPCStrongsides : MonoBehaviour 
{
	public RadialSide[] strongsides;
	public float yOffset = 0.25f;

	void Awake () 
	{
		for(int i = 0; i < strongsides.Length; i++)
		{
			strongsides[i].radialShaderController.transform.localPosition = new Vector3(0, yOffset, 0);
		}
	}
	
}
