/*
 * Saves the target's own active flag through the ResetComponent save hook and puts that flag back
 * on every game reset.
 */
using UnityEngine;

public class GameObjectReset : ResetComponent 
{
    public GameObject target;

    private bool   enabledState;

    #region GameEvents

    protected override void OnGameReset()
    {
        target.SetActive(enabledState);

        base.OnGameReset();
    }

    protected override void OnSaveState ()
    {
        enabledState = target.activeSelf;

        base.OnSaveState();
    }

    #endregion
}
