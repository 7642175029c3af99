/*
 * Provides base behaviour for settings screens driven by a SelectionCounter on the same object.
 * Awake subscribes to the counter's index and label events, then runs OnSettingsReady either
 * immediately or once the settings manager signals readiness. Subclasses override the virtual
 * hooks to read and write their own setting. When confirmation is on, a subclass stores the choice
 * in _dataToConfirm and the static event tells listeners a change awaits approval.
 * ConfirmModification or RevertModification then applies or undoes the change and clears the
 * pending value.
 */
using UnityEngine;

[RequireComponent(typeof(SelectionCounter))]
public class SelectionSettingsHandler : MonoBehaviour
{
    [SerializeField]
    private bool _requireConfirmation = false;

    public bool HasPendingModification { get { return _dataToConfirm != null; } }
    /// <summary>
    /// False until both this handler and its counter are ready, so choices made during setup never
    /// count as pending.
    /// </summary>
    public bool RequireConfirmation { get { return _requireConfirmation && Ready && _selectionCounter.Ready; } }

    #region Naive Events
    public delegate void SettingsRequireModifications(SelectionSettingsHandler current);
    public static event SettingsRequireModifications OnSettingNeedingConfirmationModified;
    #endregion Naive Events

    public bool Ready;

    protected SelectionCounter _selectionCounter;
    /// <summary>
    /// Holds a boxed pending value whose type each subclass chooses; null means nothing awaits
    /// confirmation.
    /// </summary>
    protected object _dataToConfirm;

    private void Awake()
    {
        _selectionCounter = GetComponent<SelectionCounter>();
        _selectionCounter.OnIndexChanged.AddListener(OnIndexChanged);
        _selectionCounter.OnLabelChanged.AddListener(OnLabelChanged);

        if (SettingsManager.Instance.IsReady)
            OnSettingsReady();
        else
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
    }

    protected virtual void OnDestroy()
    {
        _selectionCounter.OnIndexChanged.RemoveListener(OnIndexChanged);
        _selectionCounter.OnLabelChanged.RemoveListener(OnLabelChanged);
    }

    protected virtual void OnSettingsReady()
    {
        // Removes itself so the hook does not run again when it was registered as a listener.
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;

        Ready = true;
    }

    protected virtual void OnIndexChanged(int index)
    {
        //Check for modifications that need externl confirmation
        if (RequireConfirmation && OnSettingNeedingConfirmationModified != null)
            OnSettingNeedingConfirmationModified(this);
    }

    protected virtual void OnLabelChanged(string label) { }

    public virtual bool OnRestoreDefault()
    {
        return false;
    }

    #region Modifications Confirm/Revert
    public void ConfirmModification()
    {
        // Checks the serialized flag rather than RequireConfirmation, so a pending value can be
        // applied or undone whatever the current Ready state.
        if (_requireConfirmation && _dataToConfirm != null)
        {
            OnConfirmModification();
            _dataToConfirm = null;
        }
    }

    public void RevertModification()
    {
        if (_requireConfirmation && _dataToConfirm != null)
        {
            OnRevertModification();
            _dataToConfirm = null;
        }
    }

    protected virtual void OnConfirmModification()
    {
    }

    protected virtual void OnRevertModification()
    {
    }
    #endregion Modifications Confirm/Revert
}
