/*
 * Keeps a static registry of live highlighters. Any caller can move the first registered
 * highlighter whose id matches to a world position; a call with no match, or before any Start has
 * run, does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DebugPositionHighlighter : MonoBehaviour
{
    private static List<DebugPositionHighlighter> highlighters;

    public int highlighterId;

    private void Start()
    {
        if (highlighters == null)
        {
            highlighters = new List<DebugPositionHighlighter>();
        }

        // Removed again in OnDestroy, so destroyed highlighters leave the list.
        highlighters.Add(this);
    }

    private void OnDestroy()
    {
        if (highlighters != null)
        {
            highlighters.Remove(this);
        }
    }

    public static void SetHighlighterPosition(Vector3 worldPosition, int id = 0)
    {
        if (highlighters != null)
        {
            foreach (var highlighter in highlighters)
            {
                // Only the first match moves; later highlighters with the same id are ignored.
                if (highlighter.highlighterId == id)
                {
                    highlighter.transform.position = worldPosition;
                    break;
                }
            }
        }
    }
}
