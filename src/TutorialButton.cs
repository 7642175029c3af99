/*
 * A selectable that raises the static OnPlayMovie event with its TutorialID when selected, and
 * again on double-click after the base handling and a submit sound.
 */
using UnityEngine;
public class TutorialButton : UISelectable
{
    public delegate void PlayMovieTrigger(int tutorialID);
    public static event PlayMovieTrigger OnPlayMovie;

    private int _tutorialID = 0;
    public int TutorialID
    {
        get { return _tutorialID; }
        set { _tutorialID = value; }
    }

    protected override void OnSelected()
    {
        if (OnPlayMovie != null)
            OnPlayMovie(TutorialID);
    }

    protected override void OnDoubleClick()
    {
        base.OnDoubleClick();
        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
        if (OnPlayMovie != null)
            OnPlayMovie(TutorialID);
    }
}
