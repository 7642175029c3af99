/*
 * Saves whether the object's Collider is enabled and whether it is a trigger, and sets both back
 * on game reset.
 */
using UnityEngine;

public class ResetCollider : ResetComponent
{
    private bool _active;
    private bool _isTrigger;

    #region GameEvents

    protected override void OnGameReset()
    {
        GetComponent<Collider>().enabled = _active;
        GetComponent<Collider>().isTrigger = _isTrigger;

        base.OnGameReset();
    }

    protected override void OnSaveState()
    {
        _active = this.GetComponent<Collider>().enabled;
        _isTrigger = this.GetComponent<Collider>().isTrigger;
        base.OnSaveState();
    }

    #endregion
}
