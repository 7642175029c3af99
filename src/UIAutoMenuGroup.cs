/*
 * Provides a menu group that completes its open and close transitions by itself during Update,
 * with no animation in between.
 */
using UnityEngine;

public class UIAutoMenuGroup : UIMenuGroup
{
    bool open = false;

    protected override void OnOpenStart()
    {
        base.OnOpenStart();

        open = true;
    }

    public override void Update()
    {
        base.Update();

        // OnOpenEnd is called on every Update while open is set and the state is not yet Open.
        if(open && CurrentMenuState != MenuState.Open)
        {
            OnOpenEnd();
        }

        if(!open && CurrentMenuState == MenuState.Closing)
        {
            OnCloseEnd();
        }
    }

    protected override void OnCloseStart()
    {
        open = false;

        base.OnCloseStart();
    }
}
