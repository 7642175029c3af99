/*
 * Single life-bar block drawn by a shader with a "_Progress" value. It runs in the editor as well,
 * so inspector changes show without entering play mode. Awake gives each bar image its own clone
 * of lifeBarMaterial. Every frame the block's size, colours and shader values are pushed from its
 * public fields, and in play mode a checkbox can trigger a test glow blink.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[ExecuteInEditMode]
public class UILifeBlock : MonoBehaviour
{
	//Life bar properties

	public Material lifeBarMaterial;

    public enum Direction
    {
        FromLeftToRight,
        FromRightToLeft
    }

    private RectTransform rectTr;

    private Coroutine glowBlinkRoutine;

	public Direction direction;

	public Image instantBarImage;

	public Image progressBarImage;

    public Image glowImage;

	[Range(0, 1)]
	public float glowIntensity;

	public bool glowBlinkCr;

	[Range(0,1)]
	public float noiseSmoothness = 0.2f;

	public float width = 200f;

	public float height = 20f;

	[Range(0, 1)]
	public float instantBarValue = 1f;

	public Color instantBarColor = Color.white;

	[Range(0, 1)]
	public float progressBarValue = 1f;

	public Color progressBarColor = Color.black;

	public Color glowColor = Color.white;



	[Range(0, 1), Tooltip("Is the glow size based on InstantBar or ProgressBar (lerp 0 to 1)")]
	public float glowSizeInstantProgress = 1f;

    private void Awake()
	{
        if(rectTr == null)
        {
            rectTr = GetComponent<RectTransform>();
        }

        if (instantBarImage != null && lifeBarMaterial != null)
        {
            // The instant and progress bars get separate clones, so their "_Progress" values
            // differ and the shared template asset is not changed.
            instantBarImage.material = GetUniqueMaterial(lifeBarMaterial);
        }

        if (progressBarImage != null && lifeBarMaterial != null)
        {
            progressBarImage.material = GetUniqueMaterial(lifeBarMaterial);
        }

        glowIntensity = 0f;
    }

    private void Update()
	{
        // Edit mode runs the same updates except the blink tester, which needs coroutines.
        if (Application.isPlaying)
        {
            RuntimeUpdate();
        }
        else
        {
            EditorUpdate();
        }
    }

    private void EditorUpdate()
    {
        UpdateSize();
        UpdateGlowColor();
        UpdateLifeBarColor();
        UpdateLifeBarProgress();
    }

    private void RuntimeUpdate()
    {
        UpdateSize();
        UpdateGlowColor();
        UpdateLifeBarColor();
        UpdateLifeBarProgress();
        GlowBlinkTester();
    }

    private Material GetUniqueMaterial(Material refMaterial)
    {
        var tmp = new Material(refMaterial);
        tmp.name = refMaterial.name + "_instance";

        return tmp;
    }

    private void UpdateSize()
    {
        if(rectTr != null)
        {
            // The rect width follows a blend of the two bar values. For example, instant 0.4,
            // progress 0.8 and blend 1 with width 200 gives 160. Abs keeps a negative width or
            // height setting from giving a negative size.
            rectTr.sizeDelta = new Vector2(Mathf.Abs(Mathf.Lerp(0f, width, (Mathf.Lerp(instantBarValue, progressBarValue, glowSizeInstantProgress)))), Mathf.Abs(height));
        }
    }

    private void UpdateGlowColor()
	{
		if (glowImage != null)
		{
			glowImage.color = new Color(glowColor.r, glowColor.g, glowColor.b, glowColor.a * glowIntensity);
		}
	}

	private void UpdateLifeBarColor()
	{
		if (instantBarImage != null)
		{
			instantBarImage.color =  new Color(instantBarColor.r, instantBarColor.g, instantBarColor.b, instantBarColor.a);
		}

		if(progressBarImage != null)
		{
			progressBarImage.color = new Color(progressBarColor.r, progressBarColor.g, progressBarColor.b, progressBarColor.a);
		}
	}


    private void UpdateLifeBarProgress()
    {
        // Without a template, Awake cloned nothing, so the shader values are not written into
        // whatever material the images already use.
        if (lifeBarMaterial == null)
            return;

        if (instantBarImage != null)
		{
            // An exact zero is sent as -0.1, while any positive value goes through unchanged.
            instantBarImage.material.SetFloat("_Progress", (instantBarValue == 0f) ? -0.1f : instantBarValue);
            instantBarImage.material.SetFloat("_Length", width);
            instantBarImage.rectTransform.sizeDelta = new Vector2(width, height);
            instantBarImage.material.SetFloat("_ProgressSmoothness", noiseSmoothness);
        }

        if(progressBarImage != null)
		{
            progressBarImage.material.SetFloat("_Progress", (progressBarValue == 0f) ? -0.1f : progressBarValue);
            progressBarImage.material.SetFloat("_Length", width);
            progressBarImage.rectTransform.sizeDelta = new Vector2(width, height);
            progressBarImage.material.SetFloat("_ProgressSmoothness", noiseSmoothness);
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

	private IEnumerator CR_GlowBlink(float delayDuration, float fadeDuration)
	{
		glowIntensity = 1f;
		
		yield return new WaitForSeconds(delayDuration);

		while (glowIntensity > 0f)
		{
			glowIntensity -= Time.deltaTime * (1f/fadeDuration);
			yield return null;
		}
	}

	private void GlowBlinkTester()
    {
		// Setting the flag in the inspector fires one blink and clears the flag, so it acts as a
		// button.
		if (glowBlinkCr)
		{
			glowBlinkCr = false;
			GlowBlink(0.1f, 0.5f);
		}
	}
}
