/*
 * Hides the renderer while close combat mode is on and shows it when the mode is off, listening to
 * GameEventManager only while enabled.
 */
using UnityEngine;

public class DisableRendererOnCCM : MonoBehaviour
{
    Renderer _renderer;

    void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }

    void OnEnable()
    {
        GameEventManager.OnCloseCombatModeChange += HandleOnCloseCombatModeChange;
    }
    void OnDisable()
    {
        GameEventManager.OnCloseCombatModeChange -= HandleOnCloseCombatModeChange;
    }

	void HandleOnCloseCombatModeChange (bool value)
	{
		// The renderer is looked up again if Awake found none; if it is still missing there is
		// nothing to toggle.
		if(_renderer == null)
            _renderer = GetComponent<Renderer>();

        if(_renderer == null)
         	return;   

		_renderer.enabled = !value;
	}
}
