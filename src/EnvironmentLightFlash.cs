/*
 * Makes a light flash at random by alternating two phases. In the flash phase, color and intensity
 * follow flashCurve over a random duration. In the wait phase, which also has a random length,
 * nothing changes, and an optional sound plays at the start of each flash. Both phases share
 * flashingTimer, which runs from 0 to 1 at a rate of 1/flashingDuration, so a 0.5 s duration
 * advances it by 2 per second.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class EnvironmentLightFlash : MonoBehaviour
{
	public AnimationCurve flashCurve;
	public Color minColor = Color.clear;
	public Color maxColor = Color.white;
	public float minIntensity = 0.0f;
	public float maxIntensity = 1.0f;
	public float minFrequency = 0.2f;
	public float maxFrequency = 1.2f;
	public float waitMinFrequency = 0.1f;
	public float waitMaxFrequency = 0.2f;
	bool flashing;
	float flashingTimer;
	float flashingDuration = 1.0f;
	float flashingIntensity = 1.0f;

	void Awake()
	{
		if(GetComponent<Light>())
		{
			GetComponent<Light>().intensity = 0.0f;
		}
		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().playOnAwake = false;
		}
	}

	void Update()
	{
		if(flashing)
		{
			flashingTimer += Time.deltaTime * (1.0f/flashingDuration);
			// A curve output of 0 gives minColor and zero intensity, and 1 gives maxColor and
			// maxIntensity.
			GetComponent<Light>().color = Color.Lerp(minColor, maxColor, flashCurve.Evaluate(flashingTimer));
			GetComponent<Light>().intensity = Mathf.Lerp(0, maxIntensity, flashCurve.Evaluate(flashingTimer));
			if(flashingTimer > 1.0f)
			{
				StopFlashing();
			}
		}
		else
		{
			flashingTimer += Time.deltaTime * (1.0f/flashingDuration);
			if(flashingTimer > 1.0f)
			{
				// The first flash starts after one second, because flashingDuration begins at 1.
				StartNewFlash();
			}
		}
	}

	void StartNewFlash()
	{
		flashingDuration = Random.Range(minFrequency, maxFrequency);
		flashingIntensity = Random.Range(minIntensity, maxIntensity);
		flashingTimer = 0;
		flashing = true;
		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.3f);
			// Volume follows the random intensity roll, clamped into the 0 to 1 range that
			// AudioSource volume uses.
			GetComponent<AudioSource>().volume = Mathf.Clamp01(flashingIntensity);
			GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		}
	}

	void StopFlashing()
	{
		flashing = false;
		flashingTimer = 0f;
		flashingDuration = Random.Range(waitMinFrequency, waitMaxFrequency);
	}
}
