using UnityEngine;

/// <summary>
/// Picks the phase asset for the current difficulty.
/// </summary>
public class SetBossFightPhases : MonoBehaviour
{
    public ScriptableObject bossFightPhases;
    public ScriptableObject walkBossFightPhases;
    public ScriptableObject furierBossFightPhases;

    /// <summary>
    /// Easy and Hard use their own assets only when those are assigned, and otherwise fall back
    /// to bossFightPhases. Each cast requires a BossFightPhases asset.
    /// </summary>
    public BossFightPhases GetBossFightPhases()
    {
        GameDifficulty d = UnitySingleton<GameManager>.Instance.CurrentDifficulty;
        if (d == GameDifficulty.Easy && walkBossFightPhases != null)
        {
            return (BossFightPhases)walkBossFightPhases;
        }

        if (d == GameDifficulty.Hard && furierBossFightPhases)
        {
            return (BossFightPhases)furierBossFightPhases;
        }

        return (BossFightPhases)bossFightPhases;
    }
}
