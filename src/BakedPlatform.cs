/*
 * Draws the stored bounds in the scene view as a yellow wire box, with a small sphere at its
 * center.
 */
using UnityEngine;

[System.Serializable]
public class BakedPlatform : MonoBehaviour {

	public Bounds bounds;
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(bounds.center, 0.1f);
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}
}
