/*
 * Provides an animated menu group for keyboard bindings that shows an input blocker while a
 * binding is being listened for. It refuses to close while the blocker is active. The blocker is
 * hidden again on enable, on cancel and whenever a player action binding is updated.
 */
using UnityEngine;

public class UIControlKeyboardMenuGroup : UIAnimatorMenuGroup
{
    public GameObject bindingSelectionInputBlocker;

    protected override void OnEnable()
    {
        base.OnEnable();
        bindingSelectionInputBlocker.SetActive(false);
        GameEventManager.OnUpdatePlayerActionBinding += OnUpdatePlayerActionBinding;
    }

    protected override void OnDisable()
    {
        GameEventManager.OnUpdatePlayerActionBinding -= OnUpdatePlayerActionBinding;
        base.OnDisable();
    }

    protected override bool CanClose()
    {
        return !bindingSelectionInputBlocker.activeSelf;
    }

    public void OnBindingListeningStart()
    {
        bindingSelectionInputBlocker.SetActive(true);
    }

    public void OnBindingListeningCancel()
    {
        bindingSelectionInputBlocker.SetActive(false);
    }

    void OnUpdatePlayerActionBinding(InControl.PlayerAction concernedAction, bool playSound)
    {
        bindingSelectionInputBlocker.SetActive(false);
    }
}
