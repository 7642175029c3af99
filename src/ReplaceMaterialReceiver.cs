/*
 * Sets this object's renderer material to _materialOn or _materialOff as its interruptor switches.
 * The renderer is fetched once in Awake.
 */
using UnityEngine;

public class ReplaceMaterialReceiver : Receiver {

    public Material _materialOn;
    public Material _materialOff;
    
	private Renderer _renderer;

	protected override void Awake ()
	{
		base.Awake();
		_renderer = GetComponent<Renderer>();
	}

	protected override void OnSwitchOn ()
	{
		base.OnSwitchOn();
		_renderer.sharedMaterial = _materialOn;
	}

	protected override void OnSwitchOff ()
	{
		base.OnSwitchOff();
        _renderer.sharedMaterial = _materialOff;
	}
}
