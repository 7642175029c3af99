/*
 * Serializable flagstone timing in seconds: how long one activation lasts, and the cooldown that
 * must pass after it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GPESettings
{
	[Tooltip("Flagstone activation length (in second)")]
	public float flagstoneActivationLength = 1.0f;
	[Tooltip("Flagstone cool down after activation  (in second)")]
	public float flagstoneCooldown = 2.0f;
}
