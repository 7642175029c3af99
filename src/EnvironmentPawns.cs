/*
 * Tracks the main character and guardian pawns and, each frame through Update, pushes their state
 * into global shader values and wind-driven effects. The main character's shroud and dynamic bone
 * receive the current wind from EnvironmentManager.instance, and its position sets the world-limit
 * shader globals. Both pawns feed the foliage shaders with position, radius and weight. If a pawn
 * is unset, its shader globals keep their last values.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentPawns 
{
	public EnvironmentPawn mc;
	public EnvironmentPawn guardian;

	public void SetMC(EnvironmentPawn envPawn)
	{
		mc = envPawn;
	}
	
	public void SetGuardian(EnvironmentPawn envPawn)
	{
		guardian = envPawn;
	}

	public void Update()
	{
		if(mc)
		{
			if(mc.shroudInstance)
			{
                UpdateShroudMC();
            }
			if(mc.dynamicBone)
			{
				UpdateDynamicBoneMC();
			}
			UpdateWorldLimitsShaders();
		}
		
		UpdateFoliageShaders();
	}
	
	void UpdateFoliageShaders()
	{
		if(mc)
		{
			// The w component carries the pawn radius alongside its position.
			Shader.SetGlobalVector("_DuelsPawnMC", new Vector4(mc.transform.position.x, mc.transform.position.y, mc.transform.position.z, mc.radius));
			Shader.SetGlobalFloat("_DuelsPawnMC_Weight", mc.weight);
		}
		if(guardian)
		{
			Shader.SetGlobalVector("_DuelsPawnGuardian", new Vector4(guardian.transform.position.x, guardian.transform.position.y, guardian.transform.position.z, guardian.radius));
			Shader.SetGlobalFloat("_DuelsPawnGuardian_Weight", guardian.weight);
		}
	}

	void UpdateShroudMC()
	{
		Vector4 windShader;
		Vector3 normalVector = EnvironmentManager.instance.wind.force.normalized;
		float mag = EnvironmentManager.instance.wind.force.magnitude * mc.shroudWindMultiply;
		// Direction goes in xyz and scaled strength in w; for example, wind (3,0,4) with a
		// multiplier of 2 gives (0.6, 0, 0.8, 10).
		windShader = new Vector4(normalVector.x, normalVector.y, normalVector.z, mag);
		mc.shroudInstance.UpdateWind(windShader);
	}
	
	void UpdateDynamicBoneMC()
	{
		Vector3 normalVector = EnvironmentManager.instance.wind.force.normalized;
		// Only the wind direction is used, so the bone force has length dynamicBoneWindMultiply,
		// or is zero when there is no wind.
		normalVector *= mc.dynamicBoneWindMultiply;
		mc.dynamicBone.m_Force = normalVector;
	}
	
	void UpdateWorldLimitsShaders()
	{
		Shader.SetGlobalVector("_DuelsWorldLimitPos", mc.transform.position);
		Shader.SetGlobalFloat("_DuelsWorldLimitDist", mc.worldLimitRadius);
		Shader.SetGlobalFloat("_DuelsWorldLimitMul", mc.worldLimitMul);
	}
	
	
}
