/*
 * Links a scene object to a Projectile while the projectile runs: OnProjectileStart registers this
 * model on the projectile and marks it active, and OnProjectileEnd drops the reference and clears
 * the flag.
 */
using UnityEngine;

/// <summary>
/// Base class for external projectile model
/// </summary>
public class ExternalProjectileModel : MonoBehaviour
{
    public GameObject projectilePrefabToUse;

    public Projectile projectile { get; private set; }
    public bool active { get; private set; }

    /// <summary>
    /// Does nothing here; subclasses can override it to scale their model.
    /// </summary>
    public virtual void SetSize(float size)
    {
    }

    public virtual void OnProjectileStart(Projectile projectile)
    {
        projectile.externalProjectileModel = this;

        this.projectile = projectile;
        this.active = true;
    }

    public virtual void OnProjectileEnd()
    {
        projectile = null;
        this.active = false;
    }
}
