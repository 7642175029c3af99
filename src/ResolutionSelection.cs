/*
 * Binds a selection counter to the list of display resolutions held in the graphics settings, and
 * shows each entry as width x height text. When settings become ready, and again whenever the
 * settings raise ResolutionChanged, OnResolutionChanged rebuilds the labels and moves the counter
 * to the matching entry. Picking an entry has two paths. Without confirmation it writes
 * PreferredResolution at once and notifies the settings manager. With confirmation it stores the
 * choice as pending data and forwards it to the linked refresh-rate selector, until the base class
 * confirms or reverts it. ManualRevert lets outside code push a resolution back without leaving
 * anything pending.
 */
using System;
using System.Linq;
using UnityEngine;

public class ResolutionSelection : SelectionSettingsHandler
{
    public RefreshRateSelection RefreshRateSelection;

    Resolution[] _resolutions;

    /// <summary>
    /// While Ready is false, RequireConfirmation in the base class evaluates false, so any index
    /// change handled during this call does not become a pending confirmation.
    /// </summary>
    public void ManualRevert(Vector2 resolution, int refreshRate)
    {
        Ready = false;

        SettingsManager.Instance.Data._graphicsSettings.PreferredResolution = resolution;

        // The Vector2 components are truncated to int; for example (1920.0, 1080.0) with
        // refreshRate 60 becomes 1920x1080 at 60.
        Resolution preferedResolution = new Resolution();
        preferedResolution.width = (int)resolution.x;
        preferedResolution.height = (int)resolution.y;
        preferedResolution.refreshRate = refreshRate;
        OnResolutionChanged(preferedResolution);
        // Cleared after the refresh so no pending value survives the revert, and
        // HasPendingModification then reports false.
        _dataToConfirm = null;

        Ready = true;
    }

    protected override void OnDestroy()
    {
        // Unsubscribing stops the settings from keeping a delegate to this destroyed component.
        SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged -= OnResolutionChanged;

        base.OnDestroy();
    }

    #region Settings
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.SaveIfChanged();
    }

    protected override void OnSettingsReady()
    {
        // Syncs the counter to the resolution in use before subscribing, so only later changes
        // arrive through the event.
        OnResolutionChanged(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution);
        SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged += OnResolutionChanged;

        base.OnSettingsReady();
    }

    /// <summary>
    /// Only width and height are matched; the refresh rate of current is ignored. If nothing
    /// matches, the counter is not moved; instead the last list entry becomes the preferred
    /// resolution and the change is announced. For example, current 1000x700 against [1280x720,
    /// 1920x1080] picks 1920x1080.
    /// </summary>
    public void OnResolutionChanged(Resolution current)
    {
        // Reloaded on each call so the labels and the index lookup use the list as it is now.
        _resolutions = SettingsManager.Instance.Data._graphicsSettings.Resolutions;

        //Set the values
        _selectionCounter._values = Array.ConvertAll(_resolutions, x => x.width + "x" + x.height);

        int index = _resolutions.ToList().FindIndex(r => current.width == r.width && current.height == r.height);
        if (index == -1)
        {
            index = _resolutions.Length - 1;
            SettingsManager.Instance.Data._graphicsSettings.PreferredResolution = (_resolutions[index].width * Vector2.right) + (_resolutions[index].height * Vector2.up);
            SettingsManager.Instance.NotifyChange();
        }
        else
        {
            _selectionCounter.CurrentIndex = index;
            _selectionCounter.Refresh();
        }
    }

    protected override void OnIndexChanged(int index)
    {
        // Skips calls made before the list is loaded or with an out-of-range index; the base
        // handler still runs either way.
        if (_resolutions != null && index < _resolutions.Length && index >= 0)
        {
            if (RequireConfirmation)
            {
                // The pending value is a Vector2 of width and height, which OnConfirmModification
                // unboxes.
                _dataToConfirm = (Vector2.right * _resolutions[index].width) + (Vector2.up * _resolutions[index].height);
                RefreshRateSelection.OnResolutionChanged(_resolutions[index]);
            }
            else
            {
                SettingsManager.Instance.Data._graphicsSettings.PreferredResolution = (Vector2.right * _resolutions[index].width) + (Vector2.up * _resolutions[index].height);
                SettingsManager.Instance.NotifyChange();
            }
        }

        base.OnIndexChanged(index);
    }

    /// <summary>
    /// Applies the last entry of the resolution list as the default, through the same
    /// confirm-or-direct split as OnIndexChanged. It returns true, where the base version returns
    /// false.
    /// </summary>
    public override bool OnRestoreDefault()
    {
        _resolutions = SettingsManager.Instance.Data._graphicsSettings.Resolutions;
        if (RequireConfirmation)
        {
            _dataToConfirm = (Vector2.right * _resolutions[_resolutions.Length - 1].width) + (Vector2.up * _resolutions[_resolutions.Length - 1].height);
            RefreshRateSelection.OnResolutionChanged(_resolutions[_resolutions.Length - 1]);
        }
        else
        {
            SettingsManager.Instance.Data._graphicsSettings.PreferredResolution = (_resolutions[_resolutions.Length - 1].width * Vector2.right) + (_resolutions[_resolutions.Length - 1].height * Vector2.up);
            SettingsManager.Instance.NotifyChange();
        }

        return true;
    }

    protected override void OnConfirmModification()
    {
        // Only reached when pending data is non-null, since ConfirmModification checks it first.
        SettingsManager.Instance.Data._graphicsSettings.PreferredResolution = (Vector2)_dataToConfirm;
        SettingsManager.Instance.NotifyChange();
    }

    protected override void OnRevertModification()
    {
        // Reloads the counter from the resolution actually in use, which discards the pending
        // choice; the base then clears _dataToConfirm.
        OnResolutionChanged(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution);
    }
    #endregion Settings
}
