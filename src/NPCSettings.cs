/*
 * Serializable NPC tuning: pad light bar colors for each boss, fight start and deflect values, and
 * recover-hit thresholds for normal, easy and hard modes. GetPS4PadLightBarColor builds a
 * name-to-color map from the color fields on its first call and caches it, so later edits to those
 * fields are not reflected in the lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NPCSettings
{
	/// <summary>
	/// Built lazily and null until the first color lookup. Unity does not serialize this private
	/// dictionary, so a freshly loaded instance always starts with it null.
	/// </summary>
	private Dictionary<string, Color> npcColors;

    [Header("PS4 pad light bar colors")]
    public Color lawPadColor;
    public Color nemesisPadColor;
    public Color wisePadColor;
    public Color scalePadColor;
    public Color fatherPadColor;
    public Color wingPadColor;
    public Color avengerPadColor;
    public Color voicePadColor;
    public Color mazePadColor;
    public Color challengerPadColor;
    public Color hornPadColor;
    public Color mothershipPadColor;
    public Color bernardPadColor;

	public bool rightStickToStart = true;

    [Tooltip("Timer before the NPC wakes up")]
    public float fightStartIdleDuration = 0.5f;

    [Tooltip("New projectile speed when deflected by NPC")]
    public int NPCProjectileDeflectSpeed = 20;

    [Header("Recover hits")]
    [Tooltip("Hit anim length when player is supposed to be able to chain.")]
    public float recoverHitAnimDuration = 1.0f;
    [Tooltip("Hit anim length when player is not supposed to be able to chain.")]
    public float shortHitAnimDuration = 0.1f;
    /// <summary>
    /// Example with the normal defaults: a recover progress of 0.3 is above 0.25, which rules out 4
    /// hits, but below 0.50, so 3 hits are still allowed. The easy and hard defaults are identical.
    /// </summary>
    [Tooltip("Max % of recover progress to allow 4 hits.")]
    public float maxRecover4Hits = 0.25f;
    [Tooltip("Max % of recover progress to allow 3 hits.")]
    public float maxRecover3Hits = 0.50f;
    [Tooltip("Max % of recover progress to allow 2 hits.")]
    public float maxRecover2Hits = 0.75f;
    [Tooltip("Max % of recover progress to allow 4 hits.")]
    public float easyMaxRecover4Hits = 0.40f;
    [Tooltip("Max % of recover progress to allow 3 hits.")]
    public float easyMaxRecover3Hits = 0.70f;
    [Tooltip("Max % of recover progress to allow 2 hits.")]
    public float easyMaxRecover2Hits = 0.99f;
    [Tooltip("Max % of recover progress to allow 4 hits.")]
    public float hardMaxRecover4Hits = 0.40f;
    [Tooltip("Max % of recover progress to allow 3 hits.")]
    public float hardMaxRecover3Hits = 0.70f;
    [Tooltip("Max % of recover progress to allow 2 hits.")]
    public float hardMaxRecover2Hits = 0.99f;
    [Tooltip("Amount of life of wing fury poles in easy mode.")]
    public float wingPoleEasyMaxHP = 10f;

    public NPCSettings ShallowCopy()
    {
        // MemberwiseClone copies every field, so the colors and numbers become independent values,
        // but npcColors is the same dictionary object as the original's if it was already built.
        return (NPCSettings)this.MemberwiseClone();
    }

    public Color GetPS4PadLightBarColor(string pawnName)
    {
        // Keys are fixed capitalized names and lookup is case-sensitive, so "nemesis" does not
        // match "Nemesis".
        if (npcColors == null)
        {
            npcColors = new Dictionary<string, Color>();
            npcColors.Add("Law", lawPadColor);
            npcColors.Add("Nemesis", nemesisPadColor);
			npcColors.Add("Wise", wisePadColor);
			npcColors.Add("Scale", scalePadColor);
			npcColors.Add("Father", fatherPadColor);
			npcColors.Add("Wing", wingPadColor);
			npcColors.Add("Avenger", avengerPadColor);
			npcColors.Add("Voice", voicePadColor);
			npcColors.Add("Maze", mazePadColor);
			npcColors.Add("Challenger", challengerPadColor);
			npcColors.Add("Horn", hornPadColor);
			npcColors.Add("Mothership", mothershipPadColor);
            npcColors.Add("Bernard", bernardPadColor);
		}

		// A null pawnName makes ContainsKey throw ArgumentNullException. Any other unknown name
		// logs a warning and returns white.
		if (npcColors.ContainsKey(pawnName))
		{
			return npcColors[pawnName];
		}
		else
		{
			Debug.LogWarning("Warning: asking for PS4 pad light bar color for pawn name " + pawnName + ", which is not available.");
			return Color.white;
		}
    }
}
