/*
 * Leaves footprint decals under a character's feet on footstep events. Each event posts a footstep
 * sound, then a short downward raycast from the chosen foot finds the ground. The first group
 * whose layer mask holds the hit collider's layer either spawns a pooled decal, plus optional
 * particles, oriented along the foot, or, for a NoFootstep group, spawns nothing. Awake needs a
 * grandparent object whose name contains "MC" and disables the component otherwise.
 */
using System;
using UnityEngine;

namespace Altatia.VFX
{
	public class VFXFootstepsDecal : MonoBehaviour
	{
		private const float RAY_LENGTH = 0.2f;

        [Serializable]
        public class FootstepGroup
        {
            public GameObject LeftFootstepDecalPrefab;
            public GameObject RightFootstepDecalPrefab;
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

        public Vector2 footprintOffset = new Vector2(0.05f, 0.02f);
        public SfxFootstep sfxWalk;

        public FootstepGroup[] FootstepGroups;

        private Transform mPlayer;

		void Awake()
		{
            // Moves the first NoFootstep group found before the last slot to the end, so groups
            // that also list the same layer are matched before it; an empty array skips the loop.
            int indexToPush = -1;
            for (int i = 0; i < FootstepGroups.Length - 1; i++)
            {
                FootstepGroup group = FootstepGroups[i];
                if (group.NoFootstep)
                {
                    indexToPush = i;
                    break;
                }
            }

            if (indexToPush >= 0)
            {
                FootstepGroup temp = FootstepGroups[indexToPush];
                FootstepGroups[indexToPush] = FootstepGroups[FootstepGroups.Length - 1];
                FootstepGroups[FootstepGroups.Length - 1] = temp;
            }

            // The grandparent's up axis later sets the ray direction.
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
		}

		void OnDisable()
		{
			GameEventManager.OnVFXFootstep -= OnFootstepEvent;
		}

		private void OnFootstepEvent(bool isLeftFoot, bool run)
		{
            // The run flag is not passed on here, so the footstep sound gets false.
            RaycastFootstep(isLeftFoot, false);
		}

        private void RaycastFootstep(bool isLeftFoot, bool run = false)
        {
            Vector3 footPosition = isLeftFoot ? leftFoot.position : rightFoot.position;

            Vector3 rayDir = -mPlayer.up;

            // Lifts the origin 0.1 units along the player's up axis, so the 0.2-unit ray covers
            // from 0.1 above to 0.1 below the foot.
            footPosition += rayDir * -0.1f;

            if (sfxWalk != null)
            {
                sfxWalk.PostFootstep(footPosition, run);
            }

            RaycastHit hit;
            if (Physics.Raycast(footPosition, rayDir, out hit, RAY_LENGTH))
            {
                if (FootstepGroups != null && FootstepGroups.Length > 0 && hit.collider != null) {
                    for (int i = 0; i < FootstepGroups.Length; i++) {
                        FootstepGroup group = FootstepGroups[i];
                        var collider = hit.collider;
                        // Tests the bit for the collider's layer in the group's mask; e.g. layer 3
                        // checks the bit with value 8.
                        if ((group.AffectedLayers.value & (1 << collider.gameObject.layer)) > 0) {
                            if (!group.NoFootstep)
                                CreateFootprint(isLeftFoot ? leftFoot : rightFoot, hit, group);
                            break;
                        }
                    }
                }
            }
        }

		private void CreateFootprint(Transform foot, RaycastHit hit, FootstepGroup group)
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
			
			// Flattening on world y keeps the footprint's heading horizontal; the offset then
			// pushes it footprintOffset.x forward and footprintOffset.y up, which is 5 cm and 2 cm
			// by default.
			direction.y = 0;
			direction = direction.normalized;
			
			Vector3 offset = direction * footprintOffset.x;
			offset.y = footprintOffset.y;

			// LookRotation points the decal toward the toes, with its up axis along the surface
			// normal.
			AddDecal(hit.point + offset, Quaternion.LookRotation(direction, hit.normal), foot == leftFoot ? group.LeftFootstepDecalPrefab : group.RightFootstepDecalPrefab, group);
		}
		
        private void AddDecal(Vector3 pos, Quaternion rotation, GameObject decalPrefab, FootstepGroup group)
		{
            if (decalPrefab == null)
                return;

            
            // A missing pooled instance only logs a warning; the particles are still spawned.
            var decal = UnitySingleton<PoolManager>.Instance.GetNewGameObject<VFXFadeDecal>(decalPrefab);
            if (decal != null)
            {
                // Activating the decal first runs its OnEnable reset, and then the decal is
                // placed.
                decal.gameObject.SetActive(true);
                decal.transform.position = pos;
                decal.transform.rotation = rotation;
            }
            else {
                Debug.LogWarning("[VFXFootstepsDecal] Couldn't get pooled instance of " + decalPrefab.name);
            }

            if (group.FootstepVFX != null) {
                var footstepVFX = UnitySingleton<PoolManager>.Instance.GetNewGameObject<VFXAutoDeactivateParticles>(group.FootstepVFX);
                if (footstepVFX != null)
                {
                    footstepVFX.transform.position = pos;
                    footstepVFX.gameObject.SetActive(true);
                }
            }
		}
	}
}
