using UnityEngine;

/// <summary>
/// The player's and the bosses' character controllers stop blocking each other while the player
/// dodges, a boss teleports or is invisible, and for a short while after a boss avoids a bullet.
/// </summary>
public class PawnsCollisionManager : UnitySingleton<PawnsCollisionManager>
{
    public float avoidBulletDuration = 0.5f;

    bool mcDodging, npcTeleporting, npcInvisible;
    float avoidBulletTimer;
    bool ignoring;

    public void OnMCDodge(bool dodging) { mcDodging = dodging; Refresh(); }
    public void OnNPCTeleport(bool teleporting) { npcTeleporting = teleporting; Refresh(); }
    public void OnNPCInvisible(bool invisible) { npcInvisible = invisible; Refresh(); }

    public void OnNPCAvoidBullet()
    {
        avoidBulletTimer = avoidBulletDuration;
        Refresh();
    }

    void Update()
    {
        if (avoidBulletTimer > 0)
        {
            avoidBulletTimer -= Time.deltaTime;
            Refresh();
        }
    }

    void Refresh()
    {
        bool ignore = mcDodging || npcTeleporting || npcInvisible || avoidBulletTimer > 0;
        if (ignore == ignoring)
            return;
        ignoring = ignore;
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(NORRELIAStrings.layerPlayerCharController), LayerMask.NameToLayer(NORRELIAStrings.layerNPCCharController), ignore);
    }
}
