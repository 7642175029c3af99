/*
 * Holds scene-wide environment settings and keeps global shader values current. In play mode it
 * registers itself as the static instance and initializes wind in Awake. It then seeds lighting,
 * world-limit, foliage and projectile shader globals in Start, and updates wind and pawns each
 * frame. In edit mode it skips all of that and rewrites the default shader globals every frame.
 * Enable and Disable toggle the path or arena object by name.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EnvironmentManager : MonoBehaviour 
{
	public static EnvironmentManager instance;
	[HideInInspector] public EnvironmentGravity gravity;
	[HideInInspector] public EnvironmentWind wind;
	[HideInInspector] public EnvironmentOvercast overcast;
	[HideInInspector] public EnvironmentPawns pawns;
	[HideInInspector] public GameObject pathPart;
	[HideInInspector] public GameObject arenaPart;

	public float groundHeightForProjectiles = -1000.0f;
	public float groundSmoothForProjectiles = 1.0f;

	void Awake () 
	{
		if(!Application.isPlaying)
			return;
				
		// Set only in play mode; EnvironmentPawns reads wind force through this instance, so it
		// must be set before the pawns update.
		instance = this;
		
		wind.Init();

	}

	void Start()
	{
		if(!Application.isPlaying)
			return;
		InitLightingModel();
		InitWorldLimitsShaders();
		InitFoliageShaders();
		InitProjectileSpriteShaders();
	}

	void InitLightingModel()
	{
		Vector4 shaderValue = new Vector4(0.62f, 0.64f, 0.5f, 1f);
		Shader.SetGlobalVector("_DuelsLightRamp", shaderValue);
	}

	void Update()
	{
		if(Application.isPlaying)
		{
			// Wind is updated before pawns, and the pawn updates read wind.force.
			wind.Update();
			pawns.Update();
		}
		else
		{
			InitWorldLimitsShaders();
			InitFoliageShaders();
			InitProjectileSpriteShaders();
		}
	}

	void InitWorldLimitsShaders()
	{
		// These defaults stay in effect until EnvironmentPawns.Update overwrites them, which it
		// does only while an mc pawn is set.
		Shader.SetGlobalVector("_DuelsWorldLimitPos", Vector3.zero);
		Shader.SetGlobalFloat("_DuelsWorldLimitDist", 1000.0f);
		Shader.SetGlobalFloat("_DuelsWorldLimitMul", 2.0f);
	}

	void InitFoliageShaders()
	{
		Shader.SetGlobalVector("_EnvironmentWindForce", Vector3.zero);
		Shader.SetGlobalVector("_DuelsPawnMC", Vector4.one);
		Shader.SetGlobalVector("_DuelsPawnGuardian", Vector4.one);
		Shader.SetGlobalFloat("_DuelsPawnMC_Weight", 1.0f);
		Shader.SetGlobalFloat("_DuelsPawnGuardian_Weight", 1.0f);
	}
	
	void InitProjectileSpriteShaders()
	{		
		// Packs the smoothing value into x and the ground height into y; z and w are zero.
		Shader.SetGlobalVector("_ProjectileSpriteWorldParams", new Vector4(groundSmoothForProjectiles, groundHeightForProjectiles, 0.0f, 0.0f));
	}

	public void Enable(string environmentPart)
	{
		// Names are matched exactly, and any other string changes nothing.
		if(environmentPart == "Path")
		{
			pathPart.SetActive(true);
		}
		if(environmentPart == "Arena")
		{
			arenaPart.SetActive(true);
		}
	}

	public void Disable(string environmentPart)
	{
		if(environmentPart == "Path")
		{
			pathPart.SetActive(false);
		}
		if(environmentPart == "Arena")
		{
			arenaPart.SetActive(false);
		}
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1f, 1f, 1f, 0.4f);
		Gizmos.DrawCube(new Vector3(0f, groundHeightForProjectiles, 0f), new Vector3(10000, 0.2f, 10000f));
	}
}
