/*
 * Animates one shield pole's visuals. While active, a LineRenderer ray curves each frame from the
 * pole to a point on the boss's spherical shield VFX, with a particle system placed at its end.
 * Spawn, hit and destruction run as coroutines started by name; they set animator triggers, toggle
 * emission and fade the ray's start colour. Hits tint renderers from a gradient according to the
 * remaining HP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WingShieldPoleVFX : MonoBehaviour 
{
	#region Private Attributes
	
	VFXSphericalEnergyShield		shieldVfx;
	int								seed;
	Transform						wingShieldPole;
	public bool						isActive { get; private set; }
	
	ParticleSystem.EmissionModule	shieldEmission;
	ParticleSystem.EmissionModule	poleEmission;
	
	#endregion
	
	#region Animation Attributes

	[Header("Model Parameters")]
	public Animator					poleAnimator;
	public Renderer[]				hitFeedbackRenderers;
	public Gradient					hitFeedbackColors;
	public string					idleTrigger = "Idle";
	public string					hitTrigger = "Hit";
	public string					destroyTrigger = "Destroy";
	public float					destroyTime = 1.5f;
	float							fullHp;
	float							currentHp;


	[Header("VFX Parameters")]
	public string					spawnTrigger = "Spawn";
	public LineRenderer				poleRay;
	public Color					poleRayColor;
	public Color					poleRayClearColor;
	public float					rayOffsetSpeed = -2;
	public float					rayTiling = 0.2f;
	public ParticleSystem			shieldParticle;
	public ParticleSystem			poleParticle;
	public float					midPointVerticalOffset = 8;

	#endregion
	
	
	#region MonoBehaviour Callbacks
	
	// Use this for initialization
	void Start () 
	{
		shieldVfx = Helper.FindComponent(PawnManager.Instance.GetBossPawn(GameState.Arena), typeof(VFXSphericalEnergyShield), true) as VFXSphericalEnergyShield;
		// Int Random.Range excludes its maximum, so seed is 0 to 1233; it offsets the ray wobble
		// so poles do not move in step.
		seed = Random.Range(0, 1234);
		// The pole is remembered so Destruction can reparent to it after TriggerDestruction
		// detaches this object.
		wingShieldPole = transform.parent;
		isActive = true;

		shieldEmission = shieldParticle.emission;
		poleEmission = poleParticle.emission;
	}
	
	void Update () 
	{
		if(isActive)
		{
			DoRayAnimation();
		}
	}
	
	#endregion
	
	
	#region VFX Animations

	public void TriggerSpawn(float hp)
	{
		Regen(hp);
		// Started by name, matching how TriggerHit stops Hit by name.
		StartCoroutine("Spawn");
	}

	public void Regen(float hp)
	{
		fullHp = currentHp = hp;
		SetFeedbackRenderersColor(hitFeedbackColors.Evaluate(0f));
	}
	
	IEnumerator Spawn()
	{
		shieldEmission = shieldParticle.emission;
		shieldEmission.enabled = true;
		poleEmission = poleParticle.emission;
		poleEmission.enabled = true;
		
		poleRay.SetColors(poleRayClearColor, poleRayClearColor);
		
		poleAnimator.SetTrigger(spawnTrigger);
		float timer = 0;
		while(timer < 1)
		{
			// The timer grows by 4 per second, so the ray's start colour fades in over about 0.25
			// seconds.
			timer += Time.deltaTime * 4;
			poleRay.SetColors(Color.Lerp(poleRayClearColor, poleRayColor, timer), poleRayClearColor);
			yield return null;
		}

		isActive = true;
		poleAnimator.SetTrigger(idleTrigger);
	}

	public void TriggerHit(float hp)
	{
		currentHp = hp;
		StopCoroutine("Hit");
		StartCoroutine("Hit");
	}

	IEnumerator Hit()
	{
		poleAnimator.SetTrigger(hitTrigger);
		SetFeedbackRenderersColor(hitFeedbackColors.Evaluate(1f));
		yield return null;
		// The settled colour runs from red at 0 HP to the gradient's start at full HP; e.g. 5 of
		// 10 HP gives the halfway blend.
		Color finalColor = Color.Lerp(Color.red, hitFeedbackColors.Evaluate(0f), currentHp / fullHp);

		float timer = 1;
		while(timer >= 0)
		{
			// Falling by 6 per second, the flash fades from the gradient's end back to the settled
			// colour in about 1/6 second.
			timer -= Time.deltaTime * 6;
			SetFeedbackRenderersColor(Color.Lerp(finalColor, hitFeedbackColors.Evaluate(1f), timer));
			yield return null;
		}
		SetFeedbackRenderersColor(finalColor);
	}

	void SetFeedbackRenderersColor(Color color)
	{
		for (int i = 0; i < hitFeedbackRenderers.Length; i++)
		{
			// Renderer.material gives each renderer its own material instance, so these tints do
			// not reach the shared material.
			hitFeedbackRenderers[i].material.SetColor("_TintColor", color);
		}
	}


	public void TriggerDestruction()
	{
		// Detaching keeps this object and its coroutine running after the pole's GameObject is
		// deactivated.
		transform.parent = null;
		StartCoroutine("Destruction");
	}

	IEnumerator Destruction()
	{
		shieldEmission = shieldParticle.emission;
		shieldEmission.enabled = false;
		poleEmission = poleParticle.emission;
		poleEmission.enabled = false;
		
		poleAnimator.SetTrigger(destroyTrigger);
		yield return Yielders.WaitForSeconds(destroyTime);
		float timer = 0;
		while(timer < 1)
		{
			timer += Time.deltaTime * 4;
			poleRay.SetColors(Color.Lerp(poleRayColor, poleRayClearColor, timer), poleRayClearColor);
			yield return null;
		}

		isActive = false;
		transform.parent = wingShieldPole;
	}

	#endregion
	
	
	#region VFX Methods
	
	void DoRayAnimation()
	{			
		// One point per whole unit of distance: 20.7 units gives 20 points, with both ends set
		// directly and points 1 to 18 sampled on a quadratic curve at t=i/20.
		int numberOfPoints = GetPointCount();
		poleRay.SetVertexCount(numberOfPoints);
		Vector3 poleRayOrigin = poleRay.transform.position;
		Vector3 poleRayTarget = ClosestPointOnSphere();
		
		Vector3 middlePoint = (poleRayOrigin + poleRayTarget) * 0.5f;
        // The curve's control point sits above the target and wobbles by up to one unit per axis.
        middlePoint = new Vector3(middlePoint.x, poleRayTarget.y + midPointVerticalOffset, middlePoint.z);  // Raises the middle point.
        middlePoint += new Vector3(Mathf.Sin(seed + (Time.time * 5f)), Mathf.Cos(seed + (Time.time * 5f)), Mathf.Cos(seed + (Time.time * 5f)));
		
		poleRay.SetPosition(0, poleRay.transform.position);
		
		for (int i = 1; i < numberOfPoints - 1; i++)
		{
			Vector3 p0 = Vector3.Lerp(poleRayOrigin, middlePoint, (float)i / (float)numberOfPoints);
			Vector3 p1 = Vector3.Lerp(middlePoint, poleRayTarget, (float)i / (float)numberOfPoints);
			
			poleRay.SetPosition(i, Vector3.Lerp(p0, p1, (float)i / (float)numberOfPoints));
		}
		
		poleRay.material.SetTextureOffset("_MainTex", new Vector2(Time.time * rayOffsetSpeed, 0));
		// Tiling scales with the point count, so the texture keeps a similar density per unit
		// length.
		poleRay.material.SetTextureScale("_MainTex", new Vector2(numberOfPoints * rayTiling, 1));
		
		poleRay.SetPosition(numberOfPoints - 1, poleRayTarget);
		
		shieldParticle.transform.position = poleRayTarget;
		shieldParticle.transform.forward = (middlePoint - poleRayTarget).normalized;
		
	}
	
	float GetDistance()
	{
		return Vector3.Distance(poleRay.transform.position, shieldVfx.transform.position);
	}
	
	int GetPointCount()
	{
		return (int) GetDistance();
	}
	
	Vector3 ClosestPointOnSphere()
	{
		Vector3 direction = (poleRay.transform.position - shieldVfx.transform.position).normalized;
		// The direction is reduced to its horizontal part with y forced to 1, placing the point
		// 6.9 units from the shield centre; direction (1,0,0) gives about (4.88,4.88,0) from the
		// centre.
		Vector3 point = shieldVfx.transform.position + (new Vector3(direction.x, 1, direction.z).normalized * 13.8f * 0.5f);
		
		return point;
	}
	
	#endregion
}
