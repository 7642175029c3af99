/*
 * Holds one predicted projectile hit and its squared delay, with a null projectile and -1 meaning
 * no hit; GetHitImpulse reads the impulse from the projectile's hit resolver, or None when any
 * link is missing.
 */
using UnityEngine;

public class ImminentHit
{
	public Projectile projectile;
	public float sqrDelay;

	public static ImminentHit GetEmptyImminentHit()
	{
		ImminentHit hit = new ImminentHit();
		hit.projectile = null;
		hit.sqrDelay = -1f;
		return hit;
	}

	public void Reset()
	{
		projectile = null;
		sqrDelay = -1f;
	}

	public EImpulse GetHitImpulse()
	{
		if (projectile != null)
		{
			HitResolver resolver = projectile.hitResolver;
			if (resolver != null && resolver.hitProperties != null)
			{
				return resolver.hitProperties.hitImpulseForce;
			}
		}
		return EImpulse.None;
	}

	public override string ToString()
	{
		return projectile == null ? "No imminent hit" : "Projectile incoming in sqrt(" + sqrDelay + ") seconds";
	}
}
