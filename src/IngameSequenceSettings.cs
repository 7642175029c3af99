/*
 * Asset grouping IngameSequenceProperties arrays: one each for grab, melee, phase change and game
 * over.
 */
using UnityEngine;

public class IngameSequenceSettings : ScriptableObject
{
    public IngameSequenceProperties[] grabSettings;
    public IngameSequenceProperties[] meleeSettings;
    public IngameSequenceProperties[] phaseChangeSettings;
    public IngameSequenceProperties[] gameOverSettings;
}
