/*
 * Insets a panel vertically by the HUD position offset from graphics settings, relative to the
 * anchors it had at Awake. If settings aren't ready yet it waits for them, then keeps following
 * HUDPositionChanged.
 */
using UnityEngine;

public class PanelSizeHandler : MonoBehaviour
{
	private float _offset;

	private RectTransform _panel;

	private float _defaultMinX;

	private float _defaultMaxX = 1f;

	private float _defaultMinY;

	private float _defaultMaxY = 1f;

	private void Awake()
	{
		_panel = GetComponent<RectTransform>();
		_defaultMinX = _panel.anchorMin.x;
		_defaultMaxX = _panel.anchorMax.x;
		_defaultMinY = _panel.anchorMin.y;
		_defaultMaxY = _panel.anchorMax.y;
		// If the settings aren't ready, it waits for the ready event, and OnSettingsReady
		// unsubscribes so it runs only once.
		if (SettingsManager.Instance.IsReady)
		{
			OnSettingsReady();
		}
		else
		{
			SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
		}
	}

	private void OnSettingsReady()
	{
		SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
		SettingsManager.Instance.Data._graphicsSettings.HUDPositionChanged += UpdateAnchors;
		UpdateAnchors(SettingsManager.Instance.Data._graphicsSettings.HUDPositionOffset);
	}

	private void OnDestroy()
	{
		SettingsManager.Instance.Data._graphicsSettings.HUDPositionChanged -= UpdateAnchors;
	}

	private void UpdateAnchors(float offset)
	{
		_offset = offset;
		_panel.anchorMin = new Vector2(_defaultMinX, _defaultMinY + _offset);
		// The inset is applied equally at both ends; for example, default Y anchors 0 to 1 with
		// offset 0.05 become 0.05 to 0.95. X is never changed.
		_panel.anchorMax = new Vector2(_defaultMaxX, _defaultMaxY - _offset);
	}
}
