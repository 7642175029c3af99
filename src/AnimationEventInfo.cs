using UnityEngine;

/// <summary>
/// Shot data fired by an animation event: the clip it belongs to, its normalized time in it, and
/// the difficulty whose set of events it is part of.
/// </summary>
public class AnimationEventInfo : ScriptableObject
{
    public AnimationClip clip;
    public float time;
    public GameDifficulty difficulty = GameDifficulty.Medium;

    /// <summary>
    /// The receiving method of the event: Fire followed by the data name, e.g. FireProjectile for
    /// ProjectileInfo.
    /// </summary>
    public virtual string GetFunctionName()
    {
        return "Fire" + GetType().Name.Replace("Info", "");
    }
}
