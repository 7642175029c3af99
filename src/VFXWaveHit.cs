/*
 * Shows a directional ring hit. Each frame it faces along direction and writes size, inner mask
 * and angle to the ring controller. In play mode, with a ParticleSystem attached, it also emits
 * particles along the ring arc in bursts paced by fps. Awake and OnEnable each reload the named
 * material from Resources, clone it and tint the clone, and enabling or disabling toggles the
 * quad's renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXWaveHit : MonoBehaviour
{
		public RingShaderController ringController;
		public Vector3 direction = Vector3.forward;
		public float size = 1f;
		public float angle = 20f;
		public string materialName = "RingClip";
		public float width = 0.25f;
		public Color materialColor;
		public float particlesDensity = 0.05f;
		public float particleSize = 0.5f;
		public float particleSizeRandomness = 0.2f;
		public bool filledWidth = true;
		public float fps = 30f;

		private float mElapsedTime = 0f;

		private void Awake()
		{
				Init();
		}

		private void OnEnable()
		{
				Init();

				ringController.quad.GetComponent<Renderer>().enabled = true;
		}

		private void OnDisable()
		{
				ringController.quad.GetComponent<Renderer>().enabled = false;
		}

		private void Init()
		{
				ringController.quad.material = Resources.Load(
						"Materials/" + materialName ,
						typeof (Material) ) as Material;
				// The clone becomes the shared material, so the tint applies only to this ring.
				Material material = new Material( ringController.quad.sharedMaterial );
				material.name = material.name + "sharedClone";
				ringController.quad.sharedMaterial = material;
				ringController.quad.sharedMaterial.color = materialColor;
		}

		private void Update()
		{
				UpdateDirection();

				ringController.range = size;
				ringController.innerMaskRange = size - width;
				ringController.angle = angle;

				if (!Application.isPlaying)
						return;

				if (!GetComponent<ParticleSystem>())
						return;

				mElapsedTime += Time.deltaTime;
				// With fps 30, a burst fires once at least 1/30 s has built up. Subtracting keeps
				// the remainder, but at most one burst fires per frame.
				if (mElapsedTime < 1f / fps)
						return;

				mElapsedTime -= 1f / fps;

				SpawnParticles();
		}

		private void UpdateDirection()
		{
				if (direction != Vector3.zero) {
						// A zero direction cannot be normalized, so the current facing is kept.
						transform.forward = direction.normalized;
				}
		}

		private void SpawnParticles()
		{
				if (filledWidth) {
						// Fills the band with arcs in half-particle steps. Width 1 and
						// particleSize 0.25 give range 4, so 9 arcs at depths from size-1 to size
						// in 0.125 steps. Width 0.25 with particleSize 0.5 gives range 0, a single
						// arc at the band centre.
						int range = (int) ( width / particleSize );
						for (int i = -range; i < range + 1; ++i)
								SpawnParticlesArc( ( size - width * 0.5f ) + particleSize * 0.5f * i );
				} else {
						SpawnParticlesArc( size - width * 0.5f );
				}
		}

		private void SpawnParticlesArc( float depth )
		{
				//Spawn particles here
				float arcRadians = 2 * Mathf.PI * ( angle / 360 );
				// Centres the arc on 90 degrees from +X before subtracting the yaw: angle 20 and
				// yaw 0 give anglef 80 and particles spanning 80 to 100 degrees, around +Z.
				float anglef = 90f - angle * 0.5f;
				float offset = ( transform.eulerAngles.y - anglef ) * Mathf.PI / 180f;

				// The count scales with arc angle, radius and density: angle 20, depth 1 and
				// density 0.05 give 1. A count truncated to 0 skips the arc, which also keeps the
				// division below from using zero.
				int particlesToEmit = (int) ( angle * depth * particlesDensity );

				if (particlesToEmit == 0)
						return;

				//Emit x particles
				for (int i = 0; i < particlesToEmit + 1; ++i) {
						// The loop emits particlesToEmit + 1 particles so both arc ends get one; a
						// count of 1 places one particle at each edge.
						float anglei = arcRadians / particlesToEmit * i - offset;
						Vector3 positioni = new Vector3( Mathf.Cos( anglei ) , 0 , Mathf.Sin( anglei ) ) * depth;

						ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
						emitParams.startColor = GetComponent<ParticleSystem>().startColor;
						emitParams.startSize = particleSize + UnityEngine.Random.Range( -particleSizeRandomness , particleSizeRandomness );
						emitParams.startLifetime = GetComponent<ParticleSystem>().startLifetime;
						// Positions are in world space, offset from the object's position; size
						// varies by up to particleSizeRandomness either way, and rotation is
						// random.
						emitParams.position = transform.position + positioni;
						emitParams.rotation = UnityEngine.Random.Range( 0f , 360f );
						GetComponent<ParticleSystem>().Emit( emitParams , 1 );
				}
		}

}
