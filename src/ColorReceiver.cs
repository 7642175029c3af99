/*
 * Tweens a named color on this object with iTween when its interruptor switches. Switching on
 * always fades to colorOn, and switching off fades to colorOff only when useColorOff is set. Both
 * reuse one argument table built on enable, changing only its color entry.
 */
using UnityEngine;
using System.Collections;

public class ColorReceiver : Receiver {

    public string colorName;
    public Color colorOn;
    public bool useColorOff = false;
    public Color colorOff;
    public float switchTime;

    private Hashtable colorHash;

    protected override void OnEnable()
    {
        base.OnEnable();
        // initialize iTween
        colorHash = new Hashtable();
        colorHash["name"] = "ColorTween";
        colorHash["NamedColorValue"] = colorName;
        colorHash["time"] = switchTime;
        colorHash["easetype"] = iTween.EaseType.linear;
        colorHash["color"] = colorOn;
    }
	protected override void OnSwitchOn()
	{
		base.OnSwitchOn();
		iTween.StopByName(gameObject, "ColorTween");
		colorHash["color"] = colorOn;
		iTween.ColorTo(gameObject, colorHash);
	}

	protected override void OnSwitchOff()
	{
		base.OnSwitchOff();
		if(useColorOff)
        {
			colorHash["color"] = colorOff;
			iTween.StopByName(gameObject, "ColorTween");
			iTween.ColorTo(gameObject, colorHash);
        }
	}
}
