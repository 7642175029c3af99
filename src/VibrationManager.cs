/*
 * Drives gamepad rumble from three per-motor sources, with x for the left motor and y for the
 * right. The first is a persistent base level that callers add and remove. The second holds
 * per-frame values set by scaled-time fade coroutines or direct calls, and the third holds
 * per-frame values from unscaled coroutines. Each Update sums and clamps them, sends them to the
 * active InControl device and clears both per-frame vectors, so coroutines must write again every
 * frame. Only the gamepad input type vibrates, and leaving it stops everything.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class OneMotorVibration
{
	/// <summary>
	/// Peak strength of one motor; a value of 0 or less is skipped by PlayVibration.
	/// </summary>
	[Range(0, 1f)] public float value;
	/// <summary>
	/// Total seconds including fadeIn and fadeOut; the hold phase lasts duration minus both fades.
	/// </summary>
	public float duration = 0.2f;
	public float fadeIn;
	public float fadeOut;
}

[System.Serializable]
public class VibrationSettings
{
	public OneMotorVibration left;
	public OneMotorVibration right;
}
 
public class VibrationManager : UnitySingleton<VibrationManager> 
{
	private InControl.InputDevice lastActiveDevice;
	
	// frameVibration is reset after a call to Vibrate
	private Vector2 frameVibration = new Vector2(0f, 0f);
	// unscaledVibration is reset after a call to Vibrate
	private Vector2 unscaledVibration = new Vector2(0f, 0f);
	// baseVibration is kept intact unless explicitly modified
	private Vector2 baseVibration = new Vector2(0f, 0f);

	// the last input control device type collected
	private InputControlManager.EControlInputDeviceType currentControlInputDeviceType;
	
	public override void Init()
	{
		base.Init();
		// Seeds the device type so that play requests are accepted or refused correctly before the
		// first change event.
		currentControlInputDeviceType = UnitySingleton<InputControlManager>.Instance.currentInputDeviceType;
		GameEventManager.OnControlDeviceTypeChanged += OnControlDeviceTypeChanged;
		GameEventManager.OnInputGamepadTypeSwitched += OnInputGamepadTypeSwitched;
	}

	// update the current input device
	// kill all existing vibrations if it was a gamepad
	// reset max values when switching to gamepad
	private void OnControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType newInputDeviceControlType)
	{
		// Only the previous type is checked, so switching from gamepad to gamepad also stops
		// everything.
		if (currentControlInputDeviceType == InputControlManager.EControlInputDeviceType.Gamepad)
		    StopAllVibration();
		if (newInputDeviceControlType == InputControlManager.EControlInputDeviceType.Gamepad)
		{
			frameVibration.x = 0f;
			frameVibration.y = 0f;
			unscaledVibration.x = 0f;
			unscaledVibration.y = 0f;
		}
		currentControlInputDeviceType = newInputDeviceControlType;
	}

	private void OnInputGamepadTypeSwitched()
	{
	}

	// request changes on the device according to current values
	void Update()
	{
		if (currentControlInputDeviceType != InputControlManager.EControlInputDeviceType.Gamepad) return;
		InControl.InputDevice currentActiveDevice = InControl.InputManager.ActiveDevice;
		// When the active device reports the name "None", the first connected device is used
		// instead.
		if (currentActiveDevice.Name.Equals("None") && InControl.InputManager.Devices != null && InControl.InputManager.Devices.Count > 0)
		{
			currentActiveDevice = InControl.InputManager.Devices[0];
		}

		if (lastActiveDevice != currentActiveDevice)
		{
			// Silences the device being left so it does not keep its last rumble.
			if (lastActiveDevice != null)
				lastActiveDevice.Vibrate(0f);
			lastActiveDevice = currentActiveDevice;
		}

		if (currentActiveDevice != null)
		{
			float menuVibration = 1f;
			// While vibration is disabled in tweakables or settings, or time is frozen at scale 0,
			// only unscaled vibration is sent; base and scaled frame values are dropped.
			if (!Tweakables.instance.vibrationSettings._disableVibration && SettingsManager.Instance.Data._inputSettings.Vibration && TimeManager.timeScale != 0)
			{
				// Example: base 0.3, frame 0.5 and unscaled 0.4 on the left give 1.2, which is
				// clamped to 1.
				currentActiveDevice.Vibrate(Mathf.Clamp((baseVibration.x + frameVibration.x + unscaledVibration.x) * menuVibration, 0f, 1f), Mathf.Clamp((baseVibration.y + frameVibration.y + unscaledVibration.y) * menuVibration, 0f, 1f));
			}
			else
			{
				currentActiveDevice.Vibrate(Mathf.Clamp(unscaledVibration.x * menuVibration, 0f, 1f), Mathf.Clamp(unscaledVibration.y * menuVibration, 0f, 1f));
			}
			
		}
		// Clearing after sending makes frame values last one Update; a coroutine's end-of-frame
		// write is consumed by the next frame's Update.
		frameVibration.x = 0f;
		frameVibration.y = 0f;
		unscaledVibration.x = 0f;
		unscaledVibration.y = 0f;
	}

	void OnDestroy()
	{
		if (lastActiveDevice != null)
            lastActiveDevice.Vibrate(0f);		
		GameEventManager.OnControlDeviceTypeChanged -= OnControlDeviceTypeChanged;
		GameEventManager.OnInputGamepadTypeSwitched -= OnInputGamepadTypeSwitched;
	}

	/***********
	 *
	 * General
	 * 
	 ***********/
	// stop all baseVibration as well as motor vibration requests
	public void StopAllVibration()
	{
		if (lastActiveDevice != null)
            lastActiveDevice.Vibrate(0f);
        
        // Stops every running fade coroutine of both kinds on this component; per-frame values
        // clear at the next Update.
        base.StopAllCoroutines();
		baseVibration = Vector3.zero;
    }

	// add vibration to baseVibration
	public void AddVibration(float vibration)
	{
		// Adds to both motors. The base level stays until a matching remove or StopAllVibration
		// and may leave the 0 to 1 range; Update clamps the sum.
		baseVibration += Vector2.one * vibration;
	}

	// remove vibration from baseVibration
	public void RemoveVibration(float vibration)
	{
		baseVibration -= Vector2.one * vibration;
	}

	// add vibrations to baseVibration
	public void AddVibration(Vector2 vibrations)
	{
		baseVibration += vibrations;
	}

	// remove vibrations from baseVibration
	public void RemoveVibration(Vector2 vibrations)
	{
		baseVibration -= vibrations;
	}

	// add vibration that will be reset to 0 after this frame's call to Vibrate
	public void AddFrameVibration(float vibration)
	{
		frameVibration += Vector2.one * vibration;
	}

	// add vibrations that will be reset to 0 after this frame's call to Vibrate
	public void AddFrameVibration(Vector2 vibrations)
	{
		frameVibration += vibrations;
	}

	/***********
	 *
	 * Scaled motor vibrations
	 *
	 ***********/
	public void PlayVibration(OneMotorVibration settings)
	{
		PlayVibration(settings, settings);
	}
	public void PlayVibration(VibrationSettings settings)
	{
		PlayVibration(settings.left, settings.right);
	}
    public void PlayVibration(OneMotorVibration leftVibration, OneMotorVibration rightVibration)
    {
        // Null settings or a value of 0 or less start no coroutine for that motor.
        if(leftVibration != null && leftVibration.value > 0)
            PlayLeftVibration(leftVibration);
        if (rightVibration != null && rightVibration.value > 0)
            PlayRightVibration(rightVibration);
    }
    public void PlayLeftVibration(OneMotorVibration settings)
    {
        // Requests made on other input types are dropped, not queued.
        if (currentControlInputDeviceType != InputControlManager.EControlInputDeviceType.Gamepad) return;
        StartCoroutine(VibrationCoroutine(settings, true));
    }
    public void PlayRightVibration(OneMotorVibration settings)
    {
        if (currentControlInputDeviceType != InputControlManager.EControlInputDeviceType.Gamepad) return;
        StartCoroutine(VibrationCoroutine(settings, false));
    }
	/// <summary>
	/// Fades one motor through three timed phases in scaled time, so slow motion stretches it and a
	/// time scale of 0 halts it. Example: value 0.8, duration 0.2, fadeIn and fadeOut 0.05 give a
	/// 0.05 s ramp, a 0.1 s hold and a 0.05 s fade; halfway through the ramp it writes 0.4.
	/// </summary>
	IEnumerator VibrationCoroutine(OneMotorVibration settings, bool isLeft)
	{
		// A fade of 0 skips its loop, so the division below never sees 0.
		for (float currentTime = 0; currentTime<settings.fadeIn; currentTime+=Time.deltaTime)
		{
			float wantedVibration = settings.value * currentTime / settings.fadeIn;
			AssignVibration(ref frameVibration, wantedVibration, isLeft);
			yield return Yielders.EndOfFrame;
		}
		// If the two fades add up to at least duration, the hold phase is skipped.
		for (float currentTime = 0; currentTime<settings.duration - settings.fadeIn - settings.fadeOut; currentTime+=Time.deltaTime)
		{
			float wantedVibration = settings.value;
			AssignVibration(ref frameVibration, wantedVibration, isLeft);
			yield return Yielders.EndOfFrame;
		}
		for (float currentTime = 0; currentTime<settings.fadeOut; currentTime+=Time.deltaTime)
		{
			float wantedVibration = settings.value * (1 - currentTime / settings.fadeOut);
			AssignVibration(ref frameVibration, wantedVibration, isLeft);
			yield return Yielders.EndOfFrame;
		}
	}

	/***********
	 *
	 * Unscaled motor vibrations
	 *
	 ***********/
	public void PlayUnscaledVibration(OneMotorVibration settings)
	{
		PlayUnscaledVibration(settings, settings);
	}
	public void PlayUnscaledVibration(VibrationSettings settings)
	{
		PlayUnscaledVibration(settings.left, settings.right);
	}
    public void PlayUnscaledVibration(OneMotorVibration leftVibration, OneMotorVibration rightVibration)
    {
        if(leftVibration != null && leftVibration.value > 0)
            PlayLeftUnscaledVibration(leftVibration);
        if (rightVibration != null && rightVibration.value > 0)
            PlayRightUnscaledVibration(rightVibration);
    }
    public void PlayLeftUnscaledVibration(OneMotorVibration settings)
    {
        if (currentControlInputDeviceType != InputControlManager.EControlInputDeviceType.Gamepad) return;
        StartCoroutine(UnscaledVibrationCoroutine(settings, true));
    }
    public void PlayRightUnscaledVibration(OneMotorVibration settings)
    {
        if (currentControlInputDeviceType != InputControlManager.EControlInputDeviceType.Gamepad) return;
        StartCoroutine(UnscaledVibrationCoroutine(settings, false));
    }
	/// <summary>
	/// Same three phases as VibrationCoroutine, but timed with unscaled delta time and written to
	/// unscaledVibration, so it keeps running while time is frozen.
	/// </summary>
	IEnumerator UnscaledVibrationCoroutine(OneMotorVibration settings, bool isLeft)
	{
		for (float currentTime = 0; currentTime<settings.fadeIn; currentTime+=Time.unscaledDeltaTime)
		{
			float wantedVibration = settings.value * currentTime / settings.fadeIn;
			AssignVibration(ref unscaledVibration, wantedVibration, isLeft);
			yield return Yielders.EndOfFrame;
		}
		for (float currentTime = 0; currentTime<settings.duration - settings.fadeIn - settings.fadeOut; currentTime+=Time.unscaledDeltaTime)
		{
			float wantedVibration = settings.value;
			AssignVibration(ref unscaledVibration, wantedVibration, isLeft);
			yield return Yielders.EndOfFrame;
		}
		for (float currentTime = 0; currentTime<settings.fadeOut; currentTime+=Time.unscaledDeltaTime)
		{
			float wantedVibration = settings.value * (1 - currentTime / settings.fadeOut);
			AssignVibration(ref unscaledVibration, wantedVibration, isLeft);
			yield return Yielders.EndOfFrame;
		}
    }

    /// <summary>
    /// Keeps the larger request per motor, so overlapping effects on one motor don't add: 0.4 and
    /// 0.7 in the same frame give 0.7.
    /// </summary>
    private static void AssignVibration(ref Vector2 vibration, float wantedVibration, bool isLeft)
    {
	    if (isLeft)
	    {
	        if (wantedVibration> vibration.x)
	        {
	            vibration.x = wantedVibration;
	        }
	    }
	    else
	    {
	        if (wantedVibration> vibration.y)
	        {
	            vibration.y = wantedVibration;
	        }
	    }
    }
}
