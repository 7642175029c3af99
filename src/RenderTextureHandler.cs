/*
 * Points this object's Camera at the manager's shared render texture. Once the manager is ready,
 * whether already or later, an enabled handler registers itself, follows resolution changes and
 * applies the current texture; a null texture detaches the camera instead. Disabling unregisters
 * and detaches only if registration happened.
 */
using UnityEngine;

public class RenderTextureHandler : MonoBehaviour
{

    private Camera _camera;
    private RenderTexture _texture;

    private bool _isReady;
    private bool _isTextureSet;
    public bool IsTextureSet
    {
        get { return _isTextureSet; }
    }


    private void Awake()
    {
        _camera = GetComponent<Camera>();
    }

    private void OnEnable()
    {
        RenderTextureManager.RenderTextureManagerReady(OnRenderTextureReady);
    }

    private void OnRenderTextureReady()
    {
        // The ready callback can arrive after this component was disabled again, so it registers
        // only while still enabled.
        if (enabled)
        {
            _isReady = true;
            RenderTextureManager.AddCamera(this);
            RenderTextureManager.OnTextureResolutionChanged += OnResolutionChanged;
            OnResolutionChanged();
        }
    }

    private void OnDisable()
    {
        if (_isReady)
        {
            RenderTextureManager.OnTextureResolutionChanged -= OnResolutionChanged;
            RenderTextureManager.RemoveCamera(this);
            ReleaseCamera();
        }
    }

    private void OnResolutionChanged()
    {
        _texture = RenderTextureManager.GetRenderTexture();
        if (_texture != null)
        {
            _camera.targetTexture =  _texture;
            _isTextureSet = true;
        }
        else
            ReleaseCamera();
    }

    private void ReleaseCamera()
    {
        if (_camera != null && _camera.targetTexture != null)
        {
            _camera.targetTexture = null;
        }
        _isTextureSet = false;
    }
}
