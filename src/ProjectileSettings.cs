/*
 * Serializable tuning for projectiles and heal pickups: the collision detection mode flag, height,
 * pickup lifetime and movement, lifetime randomization, collider-to-visual ratios, overlap check
 * limits, a cap on frozen MC projectiles, high-velocity cast layer masks, trail segmentation angle
 * and debug colors. Two of the ratios are serialized but hidden from the inspector, so they cannot
 * be edited there.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class ProjectileSettings
{
	[Tooltip("Do projectiles need to use \"Continuous Dynamic\" rigidbody detection mode ? (use \"Discrete\" instead")]
	public bool useContinousDynamicRigidbodyCollisionDetectionMode;

	[Tooltip("relative to pawn's pivot")]
	public float projectileHeight = 1.2f;

	[Tooltip("Heal Pickup lifetime")]
	public int healPickUpLifetime = 5;

	[Tooltip("Heal Pickup speed")]
	public int healPickUpSpeed = 4;

	[Tooltip("Heal Pikcup acceleration")]
	public float healPickupAcceleration = 1f;

	[Tooltip("distance from the player where the heal pick-up start following the player")]
	public float healPickMagnetismStartDistance = 2;

	[Tooltip("Heal pick up's hit collider to visual ratio")]
	public float healPickupHitCollisionToVisualRatio = 1f;

	[Tooltip("Limit life time needed to randomize projecitle's end of life")]
	public int projectileLifeTimeForRandomization = 5;

	/// <summary>
	/// Example from the tooltip formula: a 5 second lifetime with a gap of 0.4 ends anywhere from
	/// 4.6 to 5.4 seconds.
	/// </summary>
	[Tooltip("LifeTime = LifeTime - [-value, +value]")]
	public float projectileLifeTimeRandomGapValue = 0.4f;

	[Tooltip("Projectile distance to reach correct height")]
	public int projectileHeightReachDistance = 5;

	[Tooltip("bouncing projectiles's starting invincibility time")]
	public float bouncingProjectileStartingInvincibilityTime = 0.75f;
	
	[Tooltip("OBSOLETE SOON - Tweak sprite size based on projectile's HitCollider (1 = perfect match, 1.25 = bigger sprite)")]
	public float spriteSizeRatio = 1.0f;

	[HideInInspector]
	public float hitCollisionToVisualRatio = 1f;
	
	[HideInInspector]
	public float destructibleCollisionToVisualRatio = 1f;

    /// <summary>
    /// At 0.4, a projectile of radius 1 is tested for overlap as if its radius were 0.4.
    /// </summary>
    [Tooltip("Optimization : ratio of the radius take into account when checking if a projectile overlap another")]
	public float overlapSystemRadiusRatio = 0.4f;

    [Tooltip("Optimization : max duration where the overlap system is active on a projectile")]
	public float overlapSystemCheckDuration = 0.6f;

    [Tooltip("Max number of MC's projectiles active")]
	public int maxFrozenMCProjectiles = 50;

	/// <summary>
	/// LayerMask values are sets of layers chosen in the inspector. MC and NPC projectiles each
	/// have their own mask for high-velocity casts.
	/// </summary>
	public LayerMask highVelocityCastLayerMaskMC;

	public LayerMask highVelocityCastLayerMaskNPC;

	[Tooltip("Max difference degree to create a new trail segment")]
	public float projectileTrailMaxDiffDegree = 10f;

	public Color[] projGroupDebugColors;

	public float aimProjectilesValidityWaitTime = 1.5f;
}
