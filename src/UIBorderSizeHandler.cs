/*
 * Keeps a border material's _Width and _Height at two pixels, expressed as a fraction of this
 * Image's rect. It recomputes when the graphics resolution changes, or, with no settings manager,
 * once from the screen size on enable. The resolution passed to the handler is ignored, because
 * the sizes always come from the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBorderSizeHandler : MonoBehaviour
{
    private const int _borderPixelSize = 2;

    private Image _image;
    private Material _border;

    private void Awake()
    {
        _image = GetComponent<Image>();

        _border = _image.material;
    }

    private void OnEnable()
    {
        if (SettingsManager.Instance != null)
        {
            SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged += OnResolutionChanged;
            // Applies the current size at once instead of waiting for the next change.
            OnResolutionChanged(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution);
        }
        else
        {
            Resolution tempRes = new Resolution();
            tempRes.width = Screen.width;
            tempRes.height = Screen.height;
            OnResolutionChanged(tempRes);
        }
    }

    private void OnDisable()
    {
        if (SettingsManager.Instance != null)
        {
            SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged -= OnResolutionChanged;
        }
    }

    private void OnDestroy()
    {
        // Zeroes both border properties when the component is destroyed.
        _border.SetFloat("_Width", 0);
        _border.SetFloat("_Height", 0);
    }

    private void OnResolutionChanged(Resolution res)
    {
        UpdateBorderSize();
    }

    private void UpdateBorderSize()
    {
        _border.SetFloat("_Width", GetWidth());
        _border.SetFloat("_Height", GetHeight());
    }

    private float GetWidth()
    {
        // Integer 2 divided by the float width gives a fraction of the rect; for example, a
        // 400-unit-wide rect yields 0.005.
        float width = _borderPixelSize / (base.transform as RectTransform).rect.width;

        return width;
    }

    private float GetHeight()
    {
        float height = _borderPixelSize / (base.transform as RectTransform).rect.height;

        return height;
    }
}
