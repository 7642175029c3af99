/*
 * Shows the current debug pattern name for either the attack or the defense side, chosen by
 * patternType. It blanks the Text when that side's display flag is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDebugPatternMove : MonoBehaviour
{
    public enum UIDebugPatternMoveType
    {
        Attack,
        Defense
    }

    public UIDebugPatternMoveType patternType;

    private Text text;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void Update()
    {
        // && binds tighter than ||, so each type is paired only with its own flag.
        if ( patternType == UIDebugPatternMoveType.Attack&& BrowseBossPatterns.shouldDisplayDebugPatternName
            ||patternType == UIDebugPatternMoveType.Defense && SwitchDefensePattern.shouldDisplayDebugPatternName)
        {
            text.text = patternType == UIDebugPatternMoveType.Attack ? BrowseBossPatterns.currentDebugPatternName : SwitchDefensePattern.currentDebugPatternName;
        }
        else
        {
            text.text = string.Empty;
        }
    }
}
