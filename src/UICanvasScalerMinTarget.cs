/*
 * Turns the CanvasScaler off while the screen is smaller than the reference resolution and back on
 * once it reaches it, so the UI is not scaled below its reference size. It also runs in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasScaler))]
public class UICanvasScalerMinTarget : MonoBehaviour {

    private CanvasScaler _canvasScaler;

    // Use this for initialization
    void Start () {
        _canvasScaler = GetComponent<CanvasScaler>();
    }

    // Update is called once per frame
    void Update () {
        if (_canvasScaler.uiScaleMode == CanvasScaler.ScaleMode.ScaleWithScreenSize)
        {
            // Compares a weighted size, width*(1-m)+height*m. For example, with m 0.5, reference
            // 1920x1080 and screen 1280x720, 1000 < 1500, so the scaler is disabled. Other match
            // modes use m = 1, which compares heights only.
            float scaleFact = (_canvasScaler.screenMatchMode == CanvasScaler.ScreenMatchMode.MatchWidthOrHeight) ? _canvasScaler.matchWidthOrHeight : 1.0f;
            if (_canvasScaler.enabled && (Screen.width * (1 - scaleFact) + Screen.height * scaleFact <
                                        _canvasScaler.referenceResolution.x * (1 - scaleFact) + _canvasScaler.referenceResolution.y * scaleFact))
            {
                _canvasScaler.enabled = false;
            }
            if (!_canvasScaler.enabled && (Screen.width * (1 - scaleFact) + Screen.height * scaleFact >=
                                        _canvasScaler.referenceResolution.x * (1 - scaleFact) + _canvasScaler.referenceResolution.y * scaleFact))
            {
                _canvasScaler.enabled = true;
            }
        }
	}
}
