using UnityEngine;

public class SpecialShootInfo : AnimationEventInfo 
{
    public GameObject prefab;
    public bool drawGizmos = false;

    // Default scriptables
    public ScriptableObject[] scriptables;



    // Particular uses
    public bool useCustomHitProperties = false;
    public HitProperties customProperties;

    // Need to disable some specials for some death animations
    public bool disableForGameSequences = true;


    public bool disableWhenBossIsWeakened = false;

    #region Functions
    /// <summary>
    /// Unity animation events call this by name, so the receiving component must define a
    /// FireSpecial method.
    /// </summary>
    public override string GetFunctionName()
    {
        return "FireSpecial";
    }

    #endregion
}
