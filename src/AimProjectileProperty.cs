/*
 * Steers a projectile toward an opposing pawn on every physics step, turning at a limited rate.
 * Both Init overloads choose the target once. It is the boss pawn when the projectile belongs to
 * the current player pawn, and the player pawn otherwise. FixedUpdate then gets a new heading from
 * Helper.GetAimDirection and reapplies the unchanged current speed.
 */
using UnityEngine;

public class AimProjectileProperty : ProjectileProperty
{
    public float rotationSpeed;

    private Transform _target = null;

    /// <summary>
    /// The dot product of the owner's right axis with the offset to the target is positive on the
    /// right side. A result of exactly zero, meaning straight ahead or behind, also counts as
    /// right.
    /// </summary>
    public bool isTargetOnTheRight
    {
        get
        {
            return Vector3.Dot(projectileOwner.transform.right, _target.position - projectileOwner.transform.position) >= 0f;
        }
    }

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);
        rotationSpeed = (info as AimProjectilePropertyInfo).rotationSpeed;

        // setup target
        if (projectileOwner.owner == PawnManager.Instance.GetCurrentPlayerPawn())
            _target = PawnManager.Instance.GetBossPawn(GameState.Arena).transform;
        else
            _target = PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform;
    }

    /// <summary>
    /// Overload for code-driven setup: it passes a null info to the base Init and takes the
    /// rotation speed directly.
    /// </summary>
    public void Init(Shootable shootable, float rotationSpeed)
    {
        base.Init(null, shootable, SPEType.AimProjectileProperty);
        this.rotationSpeed = rotationSpeed;

        // setup target
        if (projectileOwner.owner == PawnManager.Instance.GetCurrentPlayerPawn())
            _target = PawnManager.Instance.GetBossPawn(GameState.Arena).transform;
        else
            _target = PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform;
    }

    private void FixedUpdate()
    {
        // The current velocity and rotationSpeed let the helper limit how far the heading turns in
        // one step.
        Vector3 dir = Helper.GetAimDirection(projectileOwner.transform.position, _target.position, projectileOwner.mRigidbody.velocity, projectileOwner.currentSpeed, rotationSpeed);
        projectileOwner.SetVelocity(dir, projectileOwner.currentSpeed);
    }
}
