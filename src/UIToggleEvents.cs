/*
 * Turns a Toggle's value change into two inspector events, ToggleOn for true and ToggleOff for
 * false, wired in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIToggleEvents : Toggle
{
    public UnityEvent ToggleOn;
    public UnityEvent ToggleOff;

    // ---------------------------------------

    protected override void Awake()
    {
        base.Awake();
        onValueChanged.AddListener(OnValueChanged);
    }

    // -----------------------------------------

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removes every runtime listener on onValueChanged, not only the one added in Awake.
        onValueChanged.RemoveAllListeners();
    }

    // -----------------------------------------

    private void OnValueChanged(bool value)
    {
        if (value)
        {
            ToggleOn.Invoke();
        }
        else
        {
            ToggleOff.Invoke();
        }
    }
}
