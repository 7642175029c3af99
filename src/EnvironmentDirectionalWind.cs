/*
 * Computes a wind vector each frame and publishes it to shaders as the global
 * _EnvironmentWindForce. With variations off the wind is just mainForce. With them on, a random
 * target offset is picked inside the min/max box at random intervals, and the current offset eases
 * toward it and is added to mainForce. Update is public and also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EnvironmentDirectionalWind : MonoBehaviour
{
	public Vector3 mainForce;
	public bool useVariations;
	public Vector3 force;
	public float changeEverySecondsMin = 1f;
	public float changeEverySecondsMax = 2f;
	public Vector3 minVariation = new Vector3(-10f, 0f, -10f);
	public Vector3 maxVariation = new Vector3(10f, 0f, 10f);
	float changeEverySeconds;
	Vector3 variation;
	Vector3 targetVariation;
	Vector3 vel;
	float timer;

	public void Init()
	{
		force = mainForce;
		changeEverySeconds = changeEverySecondsMin;
		variation = minVariation;
	}
	
    public void Update()
	{
		if(!useVariations)
		{
			force = mainForce;
			SetGlobalShaderValues();
			return;
		}
		
		timer += Time.deltaTime;	
		if(timer > changeEverySeconds)
		{
			timer = 0;
			// Each axis lerps with its own Random.value; for example, min -10, max 10 and a roll
			// of 0.75 give 5.
			targetVariation.x = Mathf.Lerp(minVariation.x, maxVariation.x, Random.value);
			targetVariation.y = Mathf.Lerp(minVariation.y, maxVariation.y, Random.value);
			targetVariation.z = Mathf.Lerp(minVariation.z, maxVariation.z, Random.value);
			changeEverySeconds = Mathf.Lerp(changeEverySecondsMin, changeEverySecondsMax, Random.value);
		}
		// The smoothing time equals the newly drawn interval, so the offset takes roughly the
		// whole interval to settle on its target.
		variation.x = Mathf.SmoothDamp(variation.x, targetVariation.x, ref vel.x, changeEverySeconds);		
		variation.y = Mathf.SmoothDamp(variation.y, targetVariation.y, ref vel.y, changeEverySeconds);
		variation.z = Mathf.SmoothDamp(variation.z, targetVariation.z, ref vel.z, changeEverySeconds);
		
		force = mainForce + variation;
		
		SetGlobalShaderValues();	
	}

	void SetGlobalShaderValues()
	{
		Shader.SetGlobalVector("_EnvironmentWindForce", force);
	}
}
