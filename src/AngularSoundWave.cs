/*
 * When the wave reaches the player, sends a start event, then each frame pushes a sound-wave hit
 * toward the player through GameEventManager. The push lasts while the player's squared radius
 * stays strictly between the wave's start and end squared distances. A stop event closes it, and
 * deactivation also sends that stop event if a push is still running.
 */
using UnityEngine;

public class AngularSoundWave : AngularWave
{
    #region Fields
    private SpecialShotSettings.SoundWave _settings;
    #endregion

    #region Init/Destroy
    public override void Awake()
    {
        base.Awake();
        _settings = Tweakables.instance.specialShotSettings.soundWave;
    }
    #endregion

    #region Updates
    protected override void OnPlayerHit()
    {
        playerHit = true;
        GameEventManager.MCStartReceiveSoundWaveHit();
    }

    protected override void Update()
    {
        base.Update();


        if (playerHit)
        {
            var direction = (player.transform.position - transform.position).normalized;

            // With the player exactly at the wave's origin the normalized vector is zero, so the
            // wave's forward keeps the push direction defined.
            if (direction == Vector3.zero)
            {
                direction = transform.forward;
            }

            GameEventManager.MCReceiveSoundWaveHit(direction, radiusSpeed * _settings.SoundWaveEffectSpeedRatio);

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
    #endregion

    #region IPoolable
    public override void Desactivate()
    {
        if (playerHit)
        {
            playerHit = false;
            GameEventManager.MCStopReceiveSoundWaveHit();
        }

        base.Desactivate();
    }
    #endregion

}
