/*
 * Renders registered cameras into one shared RenderTexture shown through a UI Image, so the game
 * can draw at a size other than the screen's. The graphics settings decide the mode: quality 1
 * selects none, which gives no texture, and any other quality selects a custom size equal to the
 * screen size times quality. Setting Resolution loads or creates the texture, points the Image's
 * material at it and notifies handlers through OnTextureResolutionChanged. The Image shows only
 * while a handler is registered and a texture exists. Handlers wait for Awake through
 * RenderTextureManagerReady, and static helpers map positions between screen and texture pixels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RenderTextureManager : MonoBehaviour
{

    private const string renderTexturePath = "Textures/RenderTextures/";
    private const string renderTextureMaterialPath = "Textures/RenderTextures/Materials/";
    private const string renderTexturePrefix = "3DRenderTexture";

    /// <summary>
    /// Set by the most recent Awake; every static member acts on this instance.
    /// </summary>
    protected static RenderTextureManager Instance;

    public delegate void RenderTextureDelegate();


    private bool _isRenderTextureManagerReady = false;

    private static event Action OnRenderTextureManagerReady;

    /// <summary>
    /// Runs the callback at once if Awake has already finished, otherwise queues it for Awake to
    /// run.
    /// </summary>
    public static void RenderTextureManagerReady(Action callback)
    {
        if (Instance != null && Instance._isRenderTextureManagerReady)
        {
            callback();
        }
        else
        {
            OnRenderTextureManagerReady += callback;
        }
    }

    public UnityEngine.UI.Image _image = null;

    [SerializeField]
    protected RenderTextureResolution _resolution;
    public static RenderTextureResolution Resolution
    {
        get
        {
            if (Instance != null)
                return Instance._resolution;

            return RenderTextureResolution.none;
        }
        set
        {
            if (Instance != null)
            {
                // Custom is reapplied even when it is already selected, because its width and
                // height may have changed.
                if (value != Instance._resolution || value == RenderTextureResolution.custom)
                {
                    Instance.SetResolution(value);
                    Instance.OnResolutionSet();
                }
            }
        }
    }

    private RenderTexture _currentRenderTexture;

    public static RenderTextureDelegate OnTextureResolutionChanged;
	
	private List<RenderTextureHandler> _textureHandlers;

    public LevelsData _levelsData;
    /// <summary>
    /// Stays -1 until UpdatePCCustomResolution computes a size.
    /// </summary>
    private int customWidth = -1;
    private int customHeight = -1;

    public static int GetResolutionWidth(RenderTextureResolution r)
	{
		switch (r)
		{
            case RenderTextureResolution.p1080:
                return 1920;
            case RenderTextureResolution.p900:
                return 1600;
            case RenderTextureResolution.p720:
                return 1280;
            case RenderTextureResolution.p540:
                return 960;
            case RenderTextureResolution.custom:
                return Instance.customWidth;
            default:
				return -1;
		}
	}

	public static int GetResolutionHeight(RenderTextureResolution r)
	{
		switch (r)
		{
            case RenderTextureResolution.p1080:
                return 1080;
            case RenderTextureResolution.p900:
                return 900;
            case RenderTextureResolution.p720:
                return 720;
            case RenderTextureResolution.p540:
                return 540;
            case RenderTextureResolution.custom:
                return Instance.customHeight;
            default:
                return -1;
		}
	}

	public static Vector2 GetAdaptedScreenPosition(Vector2 originalScreenPosition)
	{
		if (Resolution == RenderTextureResolution.none)
			return originalScreenPosition;		

		// Scales a screen position into texture pixels; with a 1600x900 target on a 1920x1080
		// screen, (960, 540) becomes (800, 450).
		originalScreenPosition.y *= (float)GetResolutionHeight(Resolution) / (float)Screen.height;
		originalScreenPosition.x *= (float)GetResolutionWidth(Resolution) / (float)Screen.width;

		return originalScreenPosition;
	}

	public static Vector2 GetInverseAdaptedScreenPosition(Vector2 originalScreenPosition)
	{
		if (Resolution == RenderTextureResolution.none)
			return originalScreenPosition;		
		
		// The reverse mapping: in the same setup (800, 450) returns to (960, 540).
		originalScreenPosition.y *= (float)Screen.height / (float)GetResolutionHeight(Resolution);
		originalScreenPosition.x *= (float)Screen.width / (float)GetResolutionWidth(Resolution);

		return originalScreenPosition;
	}
	
	private void Awake()
	{
		Instance = this;
        // Created before the ready callbacks run, because each handler's callback adds itself to
        // this list and toggles the Image.
        _textureHandlers = new List<RenderTextureHandler>();

        ToggleImageIfNecessary();
        _isRenderTextureManagerReady = true;
        if (OnRenderTextureManagerReady != null)
            OnRenderTextureManagerReady();
        // Cleared after running, so each queued callback runs once.
        OnRenderTextureManagerReady = null;

        SettingsManager.Instance.Data._graphicsSettings.ResolutionQualityChanged += OnResolutionQualityChanged;
        SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged += OnResolutionChanged;
        UpdatePCCustomResolution(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution, SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality);
        // Notifies handlers even when the settings left the resolution unchanged, for example
        // quality 1 with the resolution already at none.
        OnResolutionSet();
    }

    private void OnResolutionSet()
    {
        if (OnTextureResolutionChanged != null)
        {
            OnTextureResolutionChanged();
        }
    }

    private void OnDisable()
    {
        SettingsManager.Instance.Data._graphicsSettings.ResolutionQualityChanged -= OnResolutionQualityChanged;
        SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged -= OnResolutionChanged;
    }

    private void OnDestroy()
    {
        _image.material.mainTexture = null;
        if (OnTextureResolutionChanged != null)
            OnTextureResolutionChanged = null;
    }

    public static void AddCamera(RenderTextureHandler handler)
	{
		if(Instance != null)
		{
			Instance._textureHandlers.Add(handler);
			Instance.ToggleImageIfNecessary();
		}
	}

	public static void RemoveCamera(RenderTextureHandler handler)
	{
		if (Instance != null)
		{
            if (Instance._textureHandlers.Contains(handler))
            {
                Instance._textureHandlers.Remove(handler);
            }
			Instance.ToggleImageIfNecessary();
		}
	}
	
	protected void SetResolution(RenderTextureResolution res)
	{
		_resolution = res;
		
		// The Image stays hidden while the texture is swapped and is shown again only if
		// ToggleImageIfNecessary's conditions hold afterwards.
		_image.enabled = false;

        FreeCurrentTexture();

        _currentRenderTexture = LoadRenderTexture(_resolution);
        UpdateTextureMaterial();

        ToggleImageIfNecessary();
    }

    private void FreeCurrentTexture()
    {
        // Release frees the texture's GPU memory; the reference is then replaced by the new load.
        if (_currentRenderTexture != null)
            _currentRenderTexture.Release();
    }

    public void UpdateTextureMaterial()
    {
        _image.material.mainTexture = _currentRenderTexture;
    }

	private RenderTexture LoadRenderTexture(RenderTextureResolution res)
	{
		switch(res)
		{
            case RenderTextureResolution.p540:
				// Preset sizes load RenderTexture assets from Resources, custom builds a new
				// texture with a 24-bit depth buffer, and none or any other value gives null.
				return Resources.Load<RenderTexture>(renderTexturePath + renderTexturePrefix + "540p");
			case RenderTextureResolution.p720:
				return Resources.Load<RenderTexture>(renderTexturePath + renderTexturePrefix + "720p");
			case RenderTextureResolution.p900:
				return Resources.Load<RenderTexture>(renderTexturePath + renderTexturePrefix + "900p");
			case RenderTextureResolution.p1080:
				return Resources.Load<RenderTexture>(renderTexturePath + renderTexturePrefix + "1080p");
            case RenderTextureResolution.custom:
                return new RenderTexture(customWidth, customHeight, 24);
            default:
				return null;
		}
	}

	public static RenderTexture GetRenderTexture()
	{
		return Instance._currentRenderTexture;
	}

	protected void ToggleImageIfNecessary()
	{
        _image.enabled = _textureHandlers.Count != 0 && _resolution != RenderTextureResolution.none && _currentRenderTexture != null;
	}

    private void OnResolutionQualityChanged(float q)
    {
        UpdatePCCustomResolution(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution, q);
    }
    
    private void OnResolutionChanged(Resolution res)
    {
        UpdatePCCustomResolution(res, SettingsManager.Instance.Data._graphicsSettings.ResolutionQuality);
    }

    private void UpdatePCCustomResolution(Resolution res, float quality)
    {
        // Quality 1 means full size, so the render texture is dropped.
        if (quality == 1)
        {
            if (Resolution != RenderTextureResolution.none)
            {
                Resolution = RenderTextureResolution.none;
            }
        }
        else
        {
            // A 1920x1080 screen at quality 0.75 gives 1440x810; the int casts truncate any
            // fraction.
            int newWidth = (int)(res.width * quality);
            int newHeight = (int)(res.height * quality);

            //if any of them are changed, change custom and resolution
            if (newWidth != customWidth || newHeight != customHeight || Resolution != RenderTextureResolution.custom)
            {
                customWidth = newWidth;
                customHeight = newHeight;
                Resolution = RenderTextureResolution.custom;
            }
        }
    }
}
