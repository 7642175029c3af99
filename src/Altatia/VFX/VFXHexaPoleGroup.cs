/*
 * The first time the player's position falls inside the trigger box, every listed hexa pole comes
 * out after its own delay. Awake marks each pole as belonging to a trigger group. OnEnable looks
 * up the player for the configured game state. Update waits for the containment test and fires
 * only once. The editor context menu can regenerate the delays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace Altatia.VFX {
	public class VFXHexaPoleGroup : MonoBehaviour {

		public GameState mcGameState;
		private GameObject mPlayer;
		public BoxCollider Trigger;
		private bool mTriggered = false;

		public HexaPoleGroup[] TriggeredPoles;

		[Serializable]
		public class HexaPoleGroup {
			public VFXHexaPole pole;
			public float delay = 0;
		}

		[ContextMenu("Randomize Delays")]
		private void RandomizeDelays(){
			float orderSeparation = 0.25f;
			float delayDeviation = 0.15f;

			List<HexaPoleGroup> mList = new List<HexaPoleGroup> (TriggeredPoles);

			// Fisher-Yates shuffle, so the poles rise in a random order.
			for (int i = 0; i < mList.Count; i++) {
				HexaPoleGroup P = mList [i];
				int randomIndex = UnityEngine.Random.Range (i, mList.Count);
				mList [i] = mList [randomIndex];
				mList [randomIndex] = P;
			}

			for (int i = 0; i < mList.Count; i++) {
				// The shuffled position sets the base delay in 0.25 s steps, with up to ±0.15 s of
				// jitter. The third pole gets 0.5 s ± 0.15, and the first can get a slightly
				// negative delay.
				mList [i].delay = i * orderSeparation + UnityEngine.Random.Range (-delayDeviation, delayDeviation);
			}

			mList.Clear ();
			mList = null;

		}

		void Awake(){
			if (mcGameState == GameState.None) {
				Debug.LogError ("Error: a VFXHexaPole still has a mcGameState of None.", gameObject);
			}

			foreach (HexaPoleGroup h in TriggeredPoles) {
				h.pole.InTriggerGroup = true;
			}
		}

		void OnEnable(){
			if (mPlayer == null) {
				mPlayer = PawnManager.Instance.GetPlayerGameObject (mcGameState);
			}
		}

		void Update () {
			if (!mTriggered && mPlayer != null) {
				if(Trigger.bounds.Contains(mPlayer.transform.position)){
					mTriggered = true;

					for(int i = 0; i<TriggeredPoles.Length; i++){
						TriggeredPoles[i].pole.ComeOut(TriggeredPoles[i].delay);
					}
				}
			}
		}
	}
}
