/*
 * Asset holding the list of boss fight phases; Dispose disposes each phase in turn, and
 * currentPhaseName is a static shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossFightPhases : ScriptableObject
{
    public static string currentPhaseName = string.Empty;

    public List<BossFightPhase> phases;

    public void Dispose()
    {
        foreach(BossFightPhase phase in this.phases)
        {
            phase.Dispose();
        }
    }
}
