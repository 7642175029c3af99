/*
 * A singleton that copies the current boss pattern move name into its Text every frame, and leaves
 * the text unchanged while that name is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossPatternMove : UnitySingleton<UIBossPatternMove>
{
    private Text text;

    public override void Init()
    {
        base.Init();
        text = GetComponent<Text>();
    }

    private void Update()
    {
        if ( AExecuteBehaviorPattern.currentPatternMoveName != null&&
            text != null)
        {
            text.text = AExecuteBehaviorPattern.currentPatternMoveName;
        }
    }
}
