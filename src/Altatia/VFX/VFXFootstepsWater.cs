/*
 * Drives water effects for a character: a ripple particle system follows the character at water
 * height and emits faster while it moves, and footstep events spawn pooled splash particles where
 * a downward ray from the foot meets a surface. Footsteps match groups by layer in the same way as
 * the decal version, with the first NoFootstep group moved last in Awake. A grandparent whose name
 * contains "MC" serves as the player; without it the component disables itself.
 */
using System;
using UnityEngine;

namespace Altatia.VFX
{
	public class VFXFootstepsWater : MonoBehaviour
	{
		private const float RAY_LENGTH = 2.2f;

        [Serializable]
        public class WaterGroup
        {
            [Tooltip("Particles to play on each footstep, leave empty if you don't want any particles")]
            public GameObject FootstepVFX;
            [Tooltip("Which layers to affect with this footstep type")]
            public LayerMask AffectedLayers;
            [Tooltip("Toggle if you want these layers to not have any footstep")]
            public bool NoFootstep;
        }

		public Transform leftFoot;
		public Transform leftToe;

		public Transform rightFoot;
		public Transform rightToe;

        [Header("CONSTANT RIPPLES")]
        public ParticleSystem ConstantRipples;
        private ParticleSystem.EmissionModule constantRipplesEmission;

        [Header("FOOTSTEPS")]
        [Tooltip("Layers to ignore (typically at least Player)")]
        public LayerMask IgnoredLayers;

        public SfxFootstep sfxWalk;

        public WaterGroup[] WaterGroups;
        public float EmitRateIdle = 1f, EmitRateMoving = 2f;

        private Transform mPlayer;
        private Vector3 mLastPlayerPos;

		void Awake()
		{
            if (ConstantRipples != null) {
                // The emission module is a handle that writes straight through to the particle
                // system, so caching it lets Update change the rate.
                constantRipplesEmission = ConstantRipples.emission;
            }

            int indexToPush = -1;
            for (int i = 0; i < WaterGroups.Length - 1; i++)
            {
                WaterGroup group = WaterGroups[i];
                if (group.NoFootstep)
                {
                    indexToPush = i;
                    break;
                }
            }

            if (indexToPush >= 0)
            {
                WaterGroup temp = WaterGroups[indexToPush];
                WaterGroups[indexToPush] = WaterGroups[WaterGroups.Length - 1];
                WaterGroups[WaterGroups.Length - 1] = temp;
            }

            if (this.transform.parent != null && this.transform.parent.parent != null && (this.transform.parent.parent).name.Contains("MC"))
                mPlayer = this.transform.parent.parent;
            else {
                Debug.LogWarning("VFXFootstepsDecal: wrong hierarchy found in parents, deactivating VFXFootstepsDecal script.");
                this.enabled = false;
            }
		}

		void OnEnable()
		{
			GameEventManager.OnVFXFootstep += OnFootstepEvent;
            ConstantRipples.Play();
		}

		void OnDisable()
		{
			GameEventManager.OnVFXFootstep -= OnFootstepEvent;
		}

        void Update() {
            // Emit density if the character is moving
            if ((mPlayer.position - mLastPlayerPos).magnitude > 0.01f) {
                // Movement is measured per frame; above 0.01 units the moving rate is used, e.g.
                // EmitRateMoving 2 rather than EmitRateIdle 1.
                constantRipplesEmission.rate = new ParticleSystem.MinMaxCurve(EmitRateMoving);
            } else {
                constantRipplesEmission.rate = new ParticleSystem.MinMaxCurve(EmitRateIdle);
            }
            mLastPlayerPos = mPlayer.position;

            // Snap constant ripples to water level
            RaycastHit hit;
            // The ray starts 1 unit above the player and runs 2 units down, so it only finds Water
            // colliders within 1 unit above or below.
            int levelMask = 1 << LayerMask.NameToLayer("Water");
            if (Physics.Raycast(mPlayer.transform.position + Vector3.up * 1f, Vector3.down, out hit, 2f, levelMask))
            {
                if (hit.collider != null) {
                    // Takes the water height in world space, then zeroes local x and z so the
                    // ripples stay centered under their parent.
                    ConstantRipples.transform.position = new Vector3(ConstantRipples.transform.position.x, hit.point.y, ConstantRipples.transform.position.z);
                    ConstantRipples.transform.localPosition = new Vector3(0, ConstantRipples.transform.localPosition.y, 0);
                }
            }
        }

		private void OnFootstepEvent(bool isLeftFoot, bool run)
		{
           // The run flag is dropped here, so the sound gets false.
           RaycastFootstep(isLeftFoot, false);
		}

        private void RaycastFootstep(bool isLeftFoot, bool run = false)
        {
            Vector3 footPosition = isLeftFoot ? leftFoot.position : rightFoot.position;

            Vector3 rayDir = -mPlayer.up;

            // Raising the origin 2 units along the player's up axis, with a 2.2-unit ray, covers
            // from 2 above to 0.2 below the foot, so a water surface above a submerged foot is
            // still hit.
            footPosition += rayDir * -2f;

            if (sfxWalk != null)
            {
                sfxWalk.PostFootstep(footPosition, run);
            }

            RaycastHit hit;
            // ~IgnoredLayers tests every layer except the ignored ones, such as the player's own.
            if (Physics.Raycast(footPosition, rayDir, out hit, RAY_LENGTH, ~IgnoredLayers))
            {
                if (WaterGroups != null && WaterGroups.Length > 0 && hit.collider != null) {
                    for (int i = 0; i < WaterGroups.Length; i++) {
                        WaterGroup group = WaterGroups[i];
                        var collider = hit.collider;
                        // The first group whose mask holds the hit layer decides; a NoFootstep
                        // match stops the search with no effect.
                        if ((group.AffectedLayers.value & (1 << collider.gameObject.layer)) > 0) {
                            if (!group.NoFootstep)
                                CreateFootprint(isLeftFoot ? leftFoot : rightFoot, hit, group);
                            break;
                        }
                    }
                }
            }
        }

		private void CreateFootprint(Transform foot, RaycastHit hit, WaterGroup group)
		{
			Vector3 direction;
			
			if (foot == leftFoot)
			{
				direction = leftToe.position - leftFoot.position;
			}
			else
			{
				direction = rightToe.position - rightFoot.position;
			}

			direction.y = 0;
			direction = direction.normalized;

            Vector3 pos = hit.point;

            if (group.FootstepVFX != null)
            {
                var footstepVFX = UnitySingleton<PoolManager>.Instance.GetNewGameObject<VFXAutoDeactivateParticles>(group.FootstepVFX);
                // The splash faces the flattened foot-to-toe heading with world up and is placed
                // before it is switched on.
                footstepVFX.transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
                footstepVFX.transform.position = pos;
                footstepVFX.gameObject.SetActive(true);
            }
		}
	}
}
