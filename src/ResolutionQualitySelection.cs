/*
 * Offers the resolution scale factors in resolutionQualitys as percentage entries and stores the
 * chosen factor as the resolution quality, holding it for confirmation when required.
 * OnResolutionQualityChanged rebuilds the labels and selects the stored factor, both on load and
 * on revert.
 */
using System.Linq;
using UnityEngine;

public class ResolutionQualitySelection : SelectionSettingsHandler
{
    public float[] resolutionQualitys = new float[] { 0.5f, 0.75f, 1f };

    public int defaultIndex = 2;

    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
        {
            SettingsManager.Instance.SaveIfChanged();
        }
    }

    protected override void OnSettingsReady()
    {
        OnResolutionQualityChanged(SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality);
        base.OnSettingsReady();
    }

    public void OnResolutionQualityChanged(float quality)
    {
        // Each factor is multiplied by 100 and truncated, so 0.5, 0.75 and 1 read 50%, 75% and
        // 100%.
        _selectionCounter._values = resolutionQualitys.ToList().ConvertAll((float s) => (int)(s * 100f) + "%").ToArray();
        // Matching uses exact float equality. A stored 0.6 finds nothing, so index -1 becomes the
        // last entry and 1 is stored and flagged as changed.
        int qualityIndex = resolutionQualitys.ToList().FindIndex((float s) => s == quality);
        if (qualityIndex == -1)
        {
            qualityIndex = resolutionQualitys.Length - 1;
            SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality = resolutionQualitys[qualityIndex];
            SettingsManager.Instance.NotifyChange();
        }
        _selectionCounter.CurrentIndex = qualityIndex;
        // Refresh is needed because assigning an unchanged index raises no label event.
        _selectionCounter.Refresh();
    }

    protected override void OnIndexChanged(int index)
    {
        if (resolutionQualitys != null && index < resolutionQualitys.Length && index >= 0)
        {
            if (RequireConfirmation)
            {
                _dataToConfirm = resolutionQualitys[index];
            }
            else
            {
                SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality = resolutionQualitys[index];
                SettingsManager.Instance.NotifyChange();
            }
        }
        base.OnIndexChanged(index);
    }

    public override bool OnRestoreDefault()
    {
        // Selects defaultIndex, which is 2 unless changed and means 100% with the default factors,
        // then refreshes in case the index was already selected.
        _selectionCounter.CurrentIndex = defaultIndex;
        _selectionCounter.Refresh();
        return true;
    }

    protected override void OnConfirmModification()
    {
        SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality = (float)_dataToConfirm;
        SettingsManager.Instance.NotifyChange();
    }

    protected override void OnRevertModification()
    {
        OnResolutionQualityChanged(SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality);
    }
}
