/*
 * Serializable holder for a gravity vector, defaulting to 9.81 downward along Y.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentGravity 
{
	public Vector3 force = new Vector3 (0, -9.81f, 0);
	
	void SetForce(Vector3 newForce)
	{
		force = newForce;
	}
}
