using UnityEngine;
using DG.Tweening;


	public class SoundWaveProjectile : Projectile
	{
		SpecialShotSettings.SoundWave _waveSettings;

		public bool playerInSoundWave { get; private set; }

		public override void Awake()
		{
			base.Awake();
			_waveSettings = Tweakables.instance.specialShotSettings.soundWave;
		}

		public override void Trigger()
		{
			// Set before base Trigger so the wave never hits pawns as a normal projectile; it only
			// drives the camera push.
			collideWithPawns = false;
			base.Trigger();
		}

		public override void ShootableUpdate()
		{
			base.ShootableUpdate();
			if (playerInSoundWave)
			{
				/// The player is still in the wave.
				/// => Tell the Mindscope manager to move the camera
				GameEventManager.MCReceiveSoundWaveHit(transform.forward, currentSpeed * _waveSettings.SoundWaveEffectSpeedRatio);
				/// Check whether the player is still in it
				if (Helper.GetSqrDistance2DFromPoints(playerPawn.transform.position, transform.position) >= radiusSize * radiusSize)
				{
					// Leaving is judged by flat distance against the wave radius, not by a trigger
					// exit event.
					playerInSoundWave = false;
					/// Player just left => Tell the Mindscope manager to reset the camera
					GameEventManager.MCStopReceiveSoundWaveHit();
				}
			}
		}

		void OnTriggerEnter(Collider collider)
		{
			GameplayObjectOwner goo = Helper.GetGameplayObjectOwnerComponent(collider.gameObject);
			if (goo != null
			&& goo.isPawn
			&& goo.pawn.IsPlayer())
			{
				/// We arrived too early. Do not take this trigger into account yet
				if (Helper.GetSqrDistance2DFromPoints(playerPawn.transform.position, transform.position) >= radiusSize * radiusSize)
				{
					return;
				}
				/// The player just entered our range => Tell the MC manager to start moving the camera
				playerInSoundWave = true;
				GameEventManager.MCStartReceiveSoundWaveHit();
			}
		}

		public override void Desactivate()
		{
			// Without this reset the camera would keep being pushed after the wave is gone.
			if (playerInSoundWave)
			{
				/// We just destroyed while the player was still in.
				/// => Tell the Mindscope manager to reset the camera
				playerInSoundWave = false;
				GameEventManager.MCStopReceiveSoundWaveHit();
			}
			base.Desactivate();
		}
	}
