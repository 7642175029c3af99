/*
 * Stores a density and lock flag for a particle system, left out of builds.
 */
using UnityEngine;

namespace Altatia.Tools
{
[RequireComponent(typeof(ParticleSystem))]
public class ParticleDensity : MonoBehaviour
{
	[HideInInspector]
	public float Density;
	public bool LockDensity;

	void Awake()
	{
		this.hideFlags = HideFlags.DontSaveInBuild;
	}
}

}
