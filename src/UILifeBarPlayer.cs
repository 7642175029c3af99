/*
 * Spreads two overall bar values across the UILifeBlock children every frame, ten blocks per full
 * bar, and drives a glow image from a blinking intensity. Callers set the public values or call
 * GlowBlink, and Update applies the results.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UILifeBarPlayer : MonoBehaviour
{
    private UILifeBlock[] lifeBlocks;

    private Coroutine glowBlinkRoutine;

    public Image glowImage;

    [Range(0, 1)]
    public float glowIntensity;

    [Range(0, 1)]
    public float instantBarValue = 1f;

    public Color instantBarColor = Color.white;

    [Range(0,1)]
    public float progressBarValue = 1f;

    public Color progressBarColor = Color.black;

    public Color glowColor = Color.green;

    private void Awake()
    {
        lifeBlocks = gameObject.GetComponentsInChildren<UILifeBlock>();
    }

    private void Update()
    {
        for (int i = 0; i < lifeBlocks.Length; i++)
        {
            // Each block gets the part of value*10 above its index. For example, 0.35 fills blocks
            // 0 to 2, half fills block 3 and empties the rest. Blocks past the tenth always get 0.
            lifeBlocks[i].instantBarValue = Mathf.Clamp01((instantBarValue * 10f) - i);
            lifeBlocks[i].progressBarValue = Mathf.Clamp01((progressBarValue * 10f) - i);
            lifeBlocks[i].instantBarColor = instantBarColor;
            lifeBlocks[i].progressBarColor = progressBarColor;
        }

        if (glowImage != null)
        {
            // The glow keeps its colour, and only its alpha is scaled by the current intensity.
            glowImage.color = new Color(glowColor.r, glowColor.g, glowColor.b, glowColor.a * glowIntensity);
		}
    }

    public void GlowBlink(float delayDuration, float fadeDuration)
	{
		if (glowBlinkRoutine != null)
		{
			StopCoroutine(glowBlinkRoutine);
		}
		glowBlinkRoutine = StartCoroutine(CR_GlowBlink(delayDuration, fadeDuration));
	}

	/// <summary>
	/// Only changes glowIntensity; Update turns it into a colour. The fade takes about fadeDuration
	/// seconds after the delay.
	/// </summary>
	private IEnumerator CR_GlowBlink(float delayDuration, float fadeDuration)
	{
		glowIntensity = 1f;

		yield return Yielders.WaitForSeconds(delayDuration);

		while (glowIntensity > 0f)
		{
			glowIntensity -= Time.deltaTime * (1f / fadeDuration);
			yield return null;
		}
	}
}
