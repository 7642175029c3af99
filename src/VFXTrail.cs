/*
 * Lays a trail of individually emitted particles. Init sets start lifetime, size (twice the
 * radius) and colour on the ParticleSystem, and StartTrail resets the point list. Each AddPoint
 * then emits one particle there, rotated by the horizontal direction of travel. Update ends the
 * trail once it has more than one point and no live particles remain.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ParticleSystem))]
public class VFXTrail : MonoBehaviour 
{
	List<Vector3> points;

	/// <summary>
	/// Buffer for GetParticles, used only to count live particles; at most 1000 are copied each
	/// call.
	/// </summary>
	ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
	bool hasStarted = false;

	public void Init(float lifetime, float radius, Color color)
	{
		GetComponent<ParticleSystem>().startLifetime = lifetime;
		GetComponent<ParticleSystem>().startSize = radius * 2f;
		GetComponent<ParticleSystem>().startColor = color;
	}

	public void StartTrail()
	{
		points = new List<Vector3>();
		hasStarted = true;
	}

	void Update()
	{   
		if(!hasStarted) return;

		if(points.Count > 1 && !IsVisible()) 
			StopTrail();
	}

	public void StopTrail()
	{
		hasStarted = false;
		points.Clear();
	}

	public bool IsVisible()
	{
		return (GetComponent<ParticleSystem>().GetParticles(particles) > 0) ? true : false;
	}
	
	public void AddPoint(Vector3 pos)
	{
		Vector3 dir = Vector3.forward;
		float angle = 0;

		if(points.Count > 1)
		{
			float dist = Vector3.Distance(pos, points[points.Count - 1]);
			// Points closer to the last point than half the particle size (one radius) are
			// skipped. The first two points bypass this check and get angle 0.
			if(dist < GetComponent<ParticleSystem>().startSize * 0.5f) return;

			dir = (pos - points[points.Count - 1]);
			// Flattening Y keeps the rotation about the vertical axis only, so slopes do not
			// change the angle.
			dir.y = 0;
			dir = dir.normalized;
			angle = Vector3.Angle(dir, Vector3.forward);
			
			// Vector3.Angle is unsigned, so the sign of the cross product's Y decides which side
			// of forward the direction lies on.
			if(Vector3.Cross(dir, Vector3.forward).y > 0) angle = -angle;
		}
		
		points.Add(pos);
		CreateParticle(pos, angle);
   	}
	
	void CreateParticle (Vector3 pos, float angle)
	{
		ParticleSystem.Particle p = new ParticleSystem.Particle();
		p.startColor = GetComponent<ParticleSystem>().startColor;
		p.startSize = GetComponent<ParticleSystem>().startSize;
		p.startLifetime = GetComponent<ParticleSystem>().startLifetime;

		ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
		emitParams.position = pos;
		emitParams.rotation = angle;
		// A per-particle random seed, so each emitted particle gets its own random variation from
		// the system's modules.
		emitParams.randomSeed = (uint)Random.Range(0,1234);
		GetComponent<ParticleSystem>().Emit(emitParams, 1);  
    }    
}
