/*
 * Plays a timed scan effect on a player rig. StartScanEffect saves each skinned mesh renderer's
 * shared materials and gives it those materials plus ScanMaterial. Update advances a timer and
 * drives the scan material's progression from -1 to 1 over the duration, then calls StopScanEffect
 * at the end. StopScanEffect restores the saved arrays and stops the particles. Every frame,
 * LateUpdate pins particle markers to six bones and to offsets from the player, whether or not a
 * scan is running. Awake does the renderer and bone lookups, so Player must be assigned before it
 * runs.
 */
using UnityEngine;

namespace Altatia.VFX
{
	public class PlayerScanEffect : MonoBehaviour
	{
        /// <summary>
        /// Set in Awake; if several instances exist, the one that woke last is the one stored here.
        /// </summary>
        public static PlayerScanEffect Instance;

		public Transform Player;
		public Material ScanMaterial;

        public ParticleSystem ScanRectHead;
        public ParticleSystem ScanRectBody;
        public ParticleSystem ScanRectFootL;
        public ParticleSystem ScanRectFootR;
        public ParticleSystem ScanRectHandL;
        public ParticleSystem ScanRectHandR;

        public DroneScanDigits ScanDigits1, ScanDigits2;
        public Vector3 ScanDigits1Offset, ScanDigits2Offset;
        public ParticleSystem ScanSquares; 

        /// <summary>
        /// True from StartScanEffect until StopScanEffect; Update only advances the timer while it
        /// is set.
        /// </summary>
        [HideInInspector] public bool ScanActive;

        SkinnedMeshRenderer[] PlayerSMRs;
        /// <summary>
        /// One saved material array per entry of PlayerSMRs, at the same index; it is null whenever
        /// no scan has been started since the last StopScanEffect.
        /// </summary>
        Material[][] mBaseMaterials;
		float mScanDuration, mTimer;
        /// <summary>
        /// Normalized 0..1 progress that other code can read; StopScanEffect forces it to 1 even
        /// when the scan is cut short.
        /// </summary>
        [HideInInspector] public float ScanProgression = 0;

        /// <summary>
        /// Found by fixed hierarchy paths under Player; LateUpdate copies their world positions
        /// onto the matching scan particle systems every frame.
        /// </summary>
        Transform bn_head, bn_body, bn_foot_l, bn_foot_r, bn_hand_l, bn_hand_r;

        void Awake()
        {
			// singleton
            Instance = this;
			// ---

            ScanDigits1.gameObject.SetActive(false);
            ScanDigits2.gameObject.SetActive(false);

            GetPlayerReferences();
		}

        void GetPlayerReferences()
		{
            // The list is taken once here, and StartScanEffect only repeats the lookup when this
            // array is null or empty.
            PlayerSMRs = Player.GetComponentsInChildren<SkinnedMeshRenderer>();

            bn_head = Player.Find("bn_root/bn_VertebraeMiddle/bn_VertebraeTop/bn_Neck/bn_Head");
            bn_body = Player.Find("bn_root/bn_VertebraeMiddle");
            bn_hand_l = Player.Find("bn_root/bn_VertebraeMiddle/bn_VertebraeTop/bn_l_Clavicle/bn_l_Shoulder/bn_l_Elbow/bn_l_Wrist/bn_l_Middle_00");
            bn_hand_r = Player.Find("bn_root/bn_VertebraeMiddle/bn_VertebraeTop/bn_r_Clavicle/bn_r_Shoulder/bn_r_Elbow/bn_r_Wrist/bn_r_Middle_00");
            bn_foot_l = Player.Find("bn_root/bn_Hips/bn_l_Hip/bn_l_Knee/bn_l_Ankle");
            bn_foot_r = Player.Find("bn_root/bn_Hips/bn_r_Hip/bn_r_Knee/bn_r_Ankle");
        }

		void Update()
		{
            // DEBUG
			if (Input.GetKeyDown(KeyCode.H))
            {
                StartScanEffect(2f);
            }
            // ---

            if (ScanActive)
			{
				mTimer += Time.deltaTime;
                // With a 2 second duration, a timer of 0.5 gives 0.25, and the clamp holds the
                // value at 1 on the frame that overshoots. A zero duration with a positive timer
                // divides to infinity, which clamps to 1 and stops the scan on its first update.
                float progress = Mathf.Clamp01(mTimer / mScanDuration);
                ScanProgression = progress;

                // Remaps progress to -1..1: a progress of 0.25 sends -0.5, and 0.5 sends 0.
                ScanMaterial.SetFloat("_ScanProgression", Mathf.Lerp(-1, 1, progress));
				// Sent again every frame because the player can move while the scan runs.
				ScanMaterial.SetFloat("_PlayerWorldY", Player.position.y);

				// The stop happens on the same frame the last value of 1 is sent to the material.
				if (progress >= 1)
				{
					StopScanEffect();
				}
			}
		}

        void LateUpdate()
        {
            // Runs in LateUpdate, after animation has posed the bones, so the markers sit on the
            // current pose rather than the previous frame's.
            ScanRectHead.transform.position = bn_head.transform.position;
            ScanRectBody.transform.position = bn_body.transform.position;
            ScanRectHandL.transform.position = bn_hand_l.transform.position;
            ScanRectHandR.transform.position = bn_hand_r.transform.position;
            ScanRectFootL.transform.position = bn_foot_l.transform.position;
            ScanRectFootR.transform.position = bn_foot_r.transform.position;

            ScanDigits1.transform.position = Player.transform.position + ScanDigits1Offset;
            ScanDigits2.transform.position = Player.transform.position + ScanDigits2Offset;

            ScanSquares.transform.position = Player.transform.position + Vector3.up;
        }

        public void StartScanEffect(float Duration)
		{
            // Remembers whether this call restarts a running scan, because that decides whether
            // the saved base materials are kept.
            bool wasActive = ScanActive;
            ScanActive = true;

            // Retries the lookup in case no renderers were found when Awake ran.
            if (PlayerSMRs == null || PlayerSMRs.Length < 1) GetPlayerReferences();

            // A fresh start, or a change in renderer count, allocates empty slots, so the loop
            // below captures the current shared materials.
            if (!wasActive || mBaseMaterials == null || mBaseMaterials.Length != PlayerSMRs.Length)
                mBaseMaterials = new Material[PlayerSMRs.Length][];

            // append scan material
			for (int i = 0; i < PlayerSMRs.Length; i++)
            {
                var pSMR = PlayerSMRs[i];
                // Only captured while the slot is empty, so a restart reuses the arrays saved by
                // the first start.
                if (mBaseMaterials[i] == null) mBaseMaterials[i] = pSMR.sharedMaterials;
                // Assigning .materials gives each renderer its own instanced array. The base
                // materials keep their slots and the scan pass is appended after them. Calling
                // Start twice still appends only one scan pass.
                var mats = new Material[mBaseMaterials[i].Length + 1];
                mBaseMaterials[i].CopyTo(mats, 0);
                mats[mats.Length - 1] = ScanMaterial;
                pSMR.materials = mats;
            }

			// A restart resets the timer, so the full new duration plays from zero.
			mScanDuration = Duration;
			mTimer = 0;

            ScanProgression = 0;

            ScanDigits1.gameObject.SetActive(true);
            ScanDigits2.gameObject.SetActive(true);
            ScanRectHead.Play();
            ScanRectBody.Play();
            ScanRectHandL.Play();
            ScanRectHandR.Play();
            ScanRectFootL.Play();
            ScanRectFootR.Play();
            ScanSquares.Play();
        }

        public void StopScanEffect()
		{
            // Can also be called directly before the timer finishes.
            ScanActive = false;
            ScanProgression = 1;

            // remove scan material
            for (int i = 0; mBaseMaterials != null && i < PlayerSMRs.Length && i < mBaseMaterials.Length; i++)
            {
                // Drops the scan pass by restoring the base materials saved at start.
                if (mBaseMaterials[i] != null) PlayerSMRs[i].materials = mBaseMaterials[i];
            }
            // Cleared so the next StartScanEffect captures fresh base materials instead of reusing
            // these.
            mBaseMaterials = null;

            ScanRectHead.Stop();
            ScanRectBody.Stop();
            ScanRectHandL.Stop();
            ScanRectHandR.Stop();
            ScanRectFootL.Stop();
            ScanRectFootR.Stop();
            ScanSquares.Stop();
        }
	}
}
