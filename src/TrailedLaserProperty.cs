/*
 * While the laser fires, lays pooled Trailed zones matching the current beam, a new one each time
 * the beam tip has moved sideways far enough from the last zone. The first update always lays one.
 * The distance is checked against the player's radius, so a new zone comes once the space beside
 * the last one could let the player through.
 */
using UnityEngine;

public class TrailedLaserProperty : LaserProperty
{
    #region Properties

    public bool isLaserOnTheRight
    {
        // True when the beam tip lies on the right of the last zone or on its centre line.
        get { return Vector3.Dot(_lastTrailedGO.transform.right, laserOwner.transform.position + laserOwner.transform.forward * laserOwner.currentLaserLength - _lastTrailedGO.transform.position) >= 0; }
    }

    #endregion

    #region Fields
    public float lifeTime = 1f;

    public GameObject FXPrefab;

    private GameObject _lastTrailedGO;
    private Trailed _newTrailed;
    private float _playerSqrWidth;
    private Vector3 _startGap;
    private Vector3 _endGap;
    private Vector3 _laserEndPoint;
    #endregion

    #region Init/Destroy
    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);
        _playerSqrWidth = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).characterController.radius;
        // Kept squared and scaled: radius 0.5 gives 0.25 × 0.85 = 0.2125, so a new zone needs a
        // gap of about 0.46.
        _playerSqrWidth *= _playerSqrWidth;
        _playerSqrWidth *= 0.85f; 
        FXPrefab = (info as TrailedPropertyInfo).FXPrefab;
        lifeTime = (info as TrailedPropertyInfo).lifeTime;
    }
    #endregion

    #region Updates
    public override void PropertyUpdate()
    {
        base.PropertyUpdate();
        UpdateLaserTrailed();
    }

    private void UpdateLaserTrailed()
    {
        if (GapEnough())
        {
            _newTrailed = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Trailed>(FXPrefab);
            _lastTrailedGO = _newTrailed.gameObject;

            Vector3 position, localScale;
            // The zone covers the beam: its width by its current length, centred halfway along it.
            localScale = new Vector3(laserOwner.width, 1, laserOwner.currentLaserLength);
            position = laserOwner.transform.position + laserOwner.transform.forward * laserOwner.currentLaserLength * 0.5f;

            Vector3 forward = laserOwner.transform.forward;

            // Particles scale with the beam's share of its maximum length; 100 at length 3 of 6
            // gives 50.
            var psm = (int)(FXPrefab.GetComponent<ParticleSystem>().maxParticles *
                     (laserOwner.currentLaserLength / laserOwner.maxLength));

            _newTrailed.Init(position, localScale, forward, lifeTime, psm, laserOwner.owner.transform);
        }
    }

    private bool GapEnough()
    {
        if (_lastTrailedGO == null)
        {
            return true;
        }

        _laserEndPoint = laserOwner.transform.position + laserOwner.transform.forward * laserOwner.currentLaserLength;

        // _startGap is the old zone's far corner on the side facing the beam tip, and _endGap is
        // the tip's corner on the side facing back toward the old zone.
        _startGap = _lastTrailedGO.transform.position + _lastTrailedGO.transform.forward * _lastTrailedGO.transform.localScale.z * 0.5f;
        _startGap += isLaserOnTheRight ? _lastTrailedGO.transform.right * _lastTrailedGO.transform.localScale.x * 0.5f : -_lastTrailedGO.transform.right * _lastTrailedGO.transform.localScale.x * 0.5f;

        _endGap = _laserEndPoint;
        _endGap += isLaserOnTheRight ? -laserOwner.transform.right * laserOwner.width * 0.5f : laserOwner.transform.right * laserOwner.width * 0.5f;

        // If the beam's edge is farther from the tip than the old corner is, the beam still
        // overlaps the old zone and nothing is added.
        if ((_laserEndPoint - _endGap).sqrMagnitude > (_laserEndPoint - _startGap).sqrMagnitude)
        {
            return false;
        }

        return (_startGap - _endGap).sqrMagnitude >= _playerSqrWidth;
    }
    #endregion
}
