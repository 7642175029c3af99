/*
 * Makes a projectile nearly transparent while it is far from the player and fully visible once the
 * player comes within unhideDistance. Toggling begins only after hideTime has passed. The
 * renderers are cached once in Awake, and their colour alpha is changed in place.
 */
using UnityEngine;

public class StealthProjectileProperty : ProjectileProperty
{
    public float hideTime;
    public float unhideDistance;
    private float unhideSqDistance;

    private float _timer;
    private bool _hidden;
    private Renderer[] _renderers;
    private void Awake()
    {
        _renderers = GetComponentsInChildren<Renderer>();
    }

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);

        StealthPropertyInfo stealthInfo = info as StealthPropertyInfo;
        this.hideTime = stealthInfo.hideTime;
        this.unhideDistance = stealthInfo.unhideDistance;
        // Stored squared so the update can compare squared distances. A distance of 4 becomes 16.
        this.unhideSqDistance = unhideDistance * unhideDistance;

        _timer = 0;
        // Undoes any transparency left from an earlier use before the flag is reset.
        if (_hidden)
        {
            SetHidden(false);
        }
        _hidden = false;
    }

    public override void PropertyUpdate()
    {
        base.PropertyUpdate();
        if (_timer >= hideTime)
        {
            // The two checks are exclusive on the same distance, so at most one of them changes
            // the state in a frame.
            if (_hidden && (projectileOwner.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).sqrMagnitude <= unhideSqDistance)
            {
                SetHidden(false);
            }
            if (_hidden == false && (projectileOwner.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).sqrMagnitude > unhideSqDistance)
            {
                SetHidden(true);
            }
        }
        else
        {
            _timer += Time.deltaTime;
        }
    }

    private void SetHidden(bool hide)
    {
        Color color;
        foreach (Renderer concern in _renderers)
        {
            // Reading Renderer.material gives each renderer its own material instance, so only
            // this projectile's alpha changes.
            color = concern.material.GetColor("_Color");
            color.a = hide ? 0.1f : 1f;
            concern.material.SetColor("_Color", color);
        }
        this._hidden = hide;
    }

    public override void Desactivate()
    {
        base.Desactivate();
        StopAllCoroutines();
    }
}
