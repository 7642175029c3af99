/*
 * Shockwave variant that pushes rather than damages. A hit starts a sound-wave effect on the
 * player, which is driven each frame while they stay inside the ring and stopped when they leave
 * or the wave deactivates.
 */
using UnityEngine;

public class SoundWave : Shockwave
{
    private SpecialShotSettings.SoundWave _settings;

    public override void Awake()
    {
        base.Awake();
        _settings = Tweakables.instance.specialShotSettings.soundWave;
    }

    protected override void OnPlayerHit()
    {
        // No reset timer here; Update clears playerHit once the player leaves the band.
        playerHit = true;
        GameEventManager.MCStartReceiveSoundWaveHit();
    }

    protected override void Update()
    {
        base.Update();

        // hit go lentement
        if (playerHit)
        {
            Vector3 hitDirection = (player.transform.position - transform.position).normalized;
            // A player exactly at the centre has no direction, so the wave's forward is used.
            if (hitDirection == Vector3.zero)
            {
                hitDirection = transform.forward;
            }
            GameEventManager.MCReceiveSoundWaveHit(hitDirection, radiusSpeed * _settings.SoundWaveEffectSpeedRatio);

            // check distance for next frame
            if (playerSqRadius > startSqDistance && playerSqRadius < endSqDistance)
            {
                playerHit = true;
            }
            else
            {
                playerHit = false;
                GameEventManager.MCStopReceiveSoundWaveHit();
            }
        }
    }

    public override void Desactivate()
    {
        if (playerHit)
        {
            playerHit = false;
            GameEventManager.MCStopReceiveSoundWaveHit();
        }
        base.Desactivate();
    }
}
