/*
 * A debug label for the 3D render texture resolution. It is refreshed through
 * RenderTextureManager's change event and once through its ready callback.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIDebug3DRenderResolution : MonoBehaviour
{
    public Text text;
    private RenderTextureManager _manager = null;

    private void OnEnable()
    {
        text.enabled = true;
        RenderTextureManager.OnTextureResolutionChanged += OnResolutionChanged;
        RenderTextureManager.RenderTextureManagerReady( OnResolutionChanged );
    }
    private void OnDisable()
    {
        RenderTextureManager.OnTextureResolutionChanged -= OnResolutionChanged;
    }
    private void OnResolutionChanged()
    {
        // Preset resolutions show their enum name. Custom shows the quality ratio as a percentage
        // (0.75 prints 75%) and the resulting width and height.
        if ( RenderTextureManager.Resolution != RenderTextureResolution.custom )
        {
            text.text = "Resolution : " + RenderTextureManager.Resolution.ToString( "G" );
        }
        else
        {
            text.text = "Ratio : " + ( SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality * 100 ) + "% = " + RenderTextureManager.GetResolutionWidth( RenderTextureManager.Resolution ) + "x" + RenderTextureManager.GetResolutionHeight( RenderTextureManager.Resolution );
        }
    }
}
