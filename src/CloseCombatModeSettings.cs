/*
 * Serializable close combat tuning: a radius and edge width in whole units, a flag for drawing the
 * ground circle at full radius, a trigger radius and a dodge exit time in seconds.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class CloseCombatModeSettings
{
	[Tooltip("Close combat radius")]
	public int closeCombatRadius = 8;

	[Tooltip("Inner width from limit where MC is considered on the edge")]
	public int closeCombatEdgeWidth = 1;

	[Tooltip("If set to true, circle on ground will always be max close combat radius")]
	public bool closeCombatShowFixedCircle = true;

	[Tooltip("Close combat trigger radius")]
	public int closeCombatTriggerRadius = 5;

	[Tooltip("Close combat double back dodge threshold time")]
	public float closeCombatDoubleBackDodgeThresholdExitTime = 0.5f;
}
