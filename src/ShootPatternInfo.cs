/*
 * Asset that groups a boss's shootables and specials, both as direct arrays and as three arrays of
 * time groups, plus heal projectile options for each difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootPatternInfo : ScriptableObject
{
    public ShootableInfo[] shootables;
    public SpecialShootInfo[] specials;

    public ShootPatternTimeGroup[] shootablesGroup;
    public ShootPatternTimeGroup[] walkShootablesGroup;
    public ShootPatternTimeGroup[] furierShootablesGroup;

    /// <summary>
    /// HideInInspector hides these serialized lists from the Inspector. Each list starts empty
    /// rather than null.
    /// </summary>
    [HideInInspector]
    public List<HealProjectileOption> mediumHealProjOptions = new List<HealProjectileOption>();
    [HideInInspector]
    public List<HealProjectileOption> easyHealProjOptions = new List<HealProjectileOption>();
    [HideInInspector]
    public List<HealProjectileOption> hardHealProjOptions = new List<HealProjectileOption>();
}
