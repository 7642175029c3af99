/*
 * Keeps projectiles inside a sphere centred on the RockShield singleton. Each physics step scans
 * the active projectiles, and environment-colliding ones outside the radius either bounce inward
 * or, if they cannot bounce but are MC-owned, are destroyed. Bounced instance IDs stay in a list
 * for removeWaitTime seconds, so a projectile that is still outside is not reflected again on
 * every step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BouncingWorldLimit : MonoBehaviour 
{
	#region Public Attributes
	
	public float				radius = 32.225f;
	
	private List<int> inTriggerList = new List<int>();
	
	#endregion
	
	
	#region Attributes
	
	static readonly float		removeWaitTime = 0.15f;
	
	#endregion
	
	
	#region Monobehaviour API
	
	void FixedUpdate()
	{
		Projectile projectile;
		Vector3 shieldPosition = RockShield.Instance.transform.position;
		float out_distance = 0f;
		for (int i = 0; i < ActiveProjectilesManager.Instance.activeProjectiles.Count; i++)
		{
			projectile = ActiveProjectilesManager.Instance.activeProjectiles[i];
			if (projectile.collideWithEnvironment)
			{
				if (projectile.canBounce || projectile.ownedByMC)
				{
					// Is out of limit
					out_distance = (projectile.transform.position - shieldPosition).sqrMagnitude;
					// Squared distances avoid a square root; the default limit is 32.225² ≈
					// 1038.45.
					if (out_distance >= radius * radius)
					{
						// Push inside
						if (projectile.canBounce)
						{
							Bounce(projectile);
							
							StartCoroutine(WaitAndRemoveFromTriggerList(projectile.GetInstanceID()));
						}
						else
							projectile.Destroy();
					}
				}
			}
		}
	}
	
	void Bounce(Projectile projectile)
	{
		if (inTriggerList.Contains(projectile.GetInstanceID()) == true)
			return;
		
		// Get projectile velocity
		float speed = projectile.currentSpeed;
		Vector3 velocity = projectile.GetLastVelocity();
		// Check if projectile has a parent
		if (projectile.projectileParent != null)
		{
			velocity += projectile.projectileParent.GetLastVelocity();
			speed = velocity.magnitude;
		}

		Vector3 incVelocity = velocity;
		// The normal points inward, from the projectile toward the shield centre; flattened
		// projectiles drop its vertical part so they bounce horizontally.
		Vector3 normalVector = (RockShield.Instance.transform.position - projectile.transform.position).normalized;
		Vector3 newVelocity = Vector3.zero;

		if (projectile.flattened)
		{
			normalVector.y = 0f;
			normalVector = normalVector.normalized;
		}

		float incNormalAngle = Vector3.Dot(incVelocity, normalVector);
		
		// A dot product below -0.1 means the projectile is moving outward, so the velocity is
		// mirrored: v=(1,0,0) with n=(-1,0,0) gives a dot of -1, and 2n+v=(-1,0,0). Otherwise the
		// direction is only bent toward the centre, and the speed is kept in both cases.
		if (incNormalAngle < -0.1f)
		{
			newVelocity = -2 * incNormalAngle * normalVector + incVelocity;
		}
		else
		{
			newVelocity = incVelocity.normalized + normalVector;
		}
		
		// Apply new velocity to projectile
		projectile.SetVelocity(newVelocity.normalized, speed);
		projectile.hasAlreadyBounce = true;
        inTriggerList.Add(projectile.GetInstanceID());
	}

	IEnumerator WaitAndRemoveFromTriggerList(int projectileInstanceID)
	{
		yield return Yielders.WaitForSeconds(removeWaitTime);

		inTriggerList.Remove(projectileInstanceID);
	}
	
	#endregion
}
