/*
 * Steers a projectile in random yaw turns while keeping it inside a straight corridor. Init copies
 * the launch position and rotation of the projectile's owner onto a separate reference object.
 * Each update turns the heading by a random angle once a random gap has elapsed. When the
 * projectile drifts more than half the width sideways from the reference's forward axis, it is
 * aimed back toward a point ahead on that axis. Speed magnitude is kept on every change.
 */
using UnityEngine;

public class RandomDirectionProjectileProperty : ProjectileProperty
{
    public float startGapTime;
    public float endGapTime;
    public float width;
    public int startAngle;
    public int endAngle;
    public bool showLimit;
    public GameObject reference;

    private float _nextChangeTime;
    private float _timer;
    private float _halfWidth;
    private Vector3 _referencePosition;

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);

        RandomDirectionInfo rdi = info as RandomDirectionInfo;
        this.startAngle = rdi.startAngle;
        this.endAngle = rdi.endAngle;
        this.startGapTime = rdi.startGapTime;
        this.endGapTime = rdi.endGapTime;
        this.width = rdi.width;
        // A width of 10 allows a sideways offset of up to 5 on either side of the corridor axis.
        this._halfWidth = this.width * 0.5f;

        // Unity treats a destroyed object as null, so reuse after Desactivate creates a fresh
        // reference.
        if (reference == null)
        {
            reference = new GameObject();
        }
        reference.transform.position = projectileOwner.transform.position;
        reference.transform.rotation = projectileOwner.transform.rotation;

        NewTimer();
    }

    public override void PropertyUpdate()
    {
        base.PropertyUpdate();
        if (_timer >= _nextChangeTime)
        {
            // Integer Random.Range excludes its max, hence the +1. Angles -30 and 30 give any
            // whole degree from -30 to 30, applied to the current forward so turns add up.
            NewTimer();
            //pick a random direction between these angles
            this.projectileOwner.SetVelocity(Quaternion.AngleAxis(Random.Range(startAngle, endAngle + 1), Vector3.up) * this.projectileOwner.transform.forward, projectileOwner.mRigidbody.velocity.magnitude);
        }

        // Runs after the timed turn, so a corridor correction in the same frame overrides it.
        if (OutOfLimit())
        {
            NewTimer();
            this.projectileOwner.SetVelocity(GetRedirectedVector(), projectileOwner.mRigidbody.velocity.magnitude);
        }

        _timer += Time.deltaTime;
    }

    private void NewTimer()
    {
        this._timer = 0;
        this._nextChangeTime = Random.Range(startGapTime, endGapTime);
    }

    private bool OutOfLimit()
    {
        // Also caches the local position that GetRedirectedVector reads, so this check must run
        // first.
        this._referencePosition = reference.transform.InverseTransformPoint(this.projectileOwner.transform.position);
        return Mathf.Abs(this._referencePosition.x) > this._halfWidth;
    }

    private Vector3 GetRedirectedVector()
    {
        // Drops the local x to project the projectile onto the corridor axis, then aims 5 to 50
        // units ahead along it.
        Vector3 thisPositionAtMask = reference.transform.TransformPoint(new Vector3(0f, this._referencePosition.y, this._referencePosition.z));
        Vector3 aimPoint = thisPositionAtMask + reference.transform.forward * Random.Range(5f, 50f);
        return (aimPoint - this.projectileOwner.transform.position).normalized;
    }

    public override void Desactivate()
    {
        base.Desactivate();
        if(reference != null)
        {
            Destroy(reference);
        }
    }
}
