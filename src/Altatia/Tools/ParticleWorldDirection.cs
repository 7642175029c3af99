/*
 * Holds hidden toggles for editing a particle system's velocity and force settings; Awake keeps
 * the component out of builds.
 */
using UnityEngine;

namespace Altatia.Tools {
[RequireComponent(typeof(ParticleSystem))]
public class ParticleWorldDirection : MonoBehaviour
{
	[HideInInspector]
	public bool EditVelocity;
	[HideInInspector]
	public bool EditVelocityMax;
	[HideInInspector]
	public bool EditForce;
	[HideInInspector]
	public bool EditForceMax;

	void Awake()
	{
		this.hideFlags = HideFlags.DontSaveInBuild;
	}
}

}
