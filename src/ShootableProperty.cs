/*
 * Base for components that add behaviour to a shootable and are reused through a pool. The
 * component's enabled flag doubles as its in-use flag. Init binds the owner and settings, and
 * Desactivate disables the component and clears pending. readyToUse is true only when the
 * component is neither enabled nor pending.
 */
using UnityEngine;


public abstract class ShootableProperty : MonoBehaviour, IPoolable
{

    public Shootable shootableOwner;
    public ShootablePropertyInfo spi { get; private set; }
    public SPEType speType { get; private set; }
    public bool pending { get; private set; }
    //The shootable end of life, here for clusters
    public virtual void OnShootableEndOfLife()
    {

    }

    public virtual void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        this.shootableOwner = shootable;
        this.spi = info;
        this.speType = speType;
    }

    public virtual void PropertyUpdate()
    {
    }

    public void SetPending(bool on)
    {
        // A pending property is switched off but still counts as taken, so readyToUse stays false.
        enabled = !on;
        this.pending = on;
    }

    public virtual void Desactivate()
    {
        this.pending = false;
        this.enabled = false;
    }

    public virtual void PoolableReset()
    {
        // Re-enabling marks the component as in use again when it is taken from the pool.
        enabled = true;
    }

    public virtual void OnGameReset()
    {
        Desactivate();
    }

    public virtual bool readyToUse
    {
        get { return !enabled && !pending; }
    }
    protected virtual void OnDestroy()
    {
    }
}
