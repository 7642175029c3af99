/*
 * Serializable laser tuning that holds one ratio of collision radius to visual size, which the
 * inspector slider keeps between 0.05 and 1.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class LaserSettings
{
	[Tooltip("Radius for the collision compared to the visual")]
	[Range(0.05f, 1f)]
	public float collisionRadiusRatio = 0.5f;
}
