/*
 * Fades an outline on this object's Highlighter in and out. outerHighlight is the target state,
 * set directly, through SetOuterHightlight, or by an outline request for this object or an
 * ancestor. Each Update moves outerHighlightLerp toward 1 or 0 and shows the color with its alpha
 * scaled by that value. The see-through mode is sent to the Highlighter only when it differs from
 * the last applied one.
 */
using HighlightingSystem;
using UnityEngine;

public class HighlighterRenderer : MonoBehaviour
{
	protected Highlighter highlighter;
	protected float outerHighlightLerp;

	public bool outerHighlight = true;
	public Color outerHighlightColor = Color.cyan;
	public float outerHightlightLerpDuration = 0.25f;
	public bool outerHightlightSeeThrough = true;
	protected bool _outerHightlightSeeThrough = true;

	protected void Awake()
	{
		highlighter = GetComponent<Highlighter>();
		if (highlighter == null)
			highlighter = gameObject.AddComponent<Highlighter>();

		SetOuterHightlight(false);
		// Inverting the applied copy forces the next Update to push the see-through setting;
		// OnEnable does the same after each re-enable.
		_outerHightlightSeeThrough = !outerHightlightSeeThrough;

		GameEventManager.OnOutlineRequest += OnOutlineRequest;
    }

    private void OnDestroy()
    {
        GameEventManager.OnOutlineRequest -= OnOutlineRequest;
    }

    private void OnEnable()
	{
		_outerHightlightSeeThrough = !outerHightlightSeeThrough;
	}

	private void Update()
	{
		UpdateOuterHighlight();
	}

	public void SetOuterHightlight(bool value)
	{
		// Materials are reinitialised only on an off-to-on change.
		if (!outerHighlight && value)
			highlighter.ReinitMaterials();

		outerHighlight = value;
	}

	public void SetOuterHightlightColor(Color color)
	{
		outerHighlightColor = color;
	}

	public void SetOuterHightlightSeeThrough(bool value)
	{
		outerHightlightSeeThrough = value;
	}

	private void UpdateOuterHighlight()
	{
		if (_outerHightlightSeeThrough != outerHightlightSeeThrough)
		{
			_outerHightlightSeeThrough = outerHightlightSeeThrough;
			if (_outerHightlightSeeThrough)
				highlighter.SeeThroughOn();
			else
				highlighter.SeeThroughOff();
		}

		if (!outerHighlight && outerHighlightLerp == 0.0f)
			return;

		if (outerHighlight)
			outerHighlightLerp += Time.unscaledDeltaTime * (1.0f / outerHightlightLerpDuration);
		else
			outerHighlightLerp -= Time.unscaledDeltaTime * (1.0f / outerHightlightLerpDuration);

		outerHighlightLerp = Mathf.Clamp01(outerHighlightLerp);

		Color zeroAlphaOuterHighlightColor = outerHighlightColor;
		zeroAlphaOuterHighlightColor.a = 0.0f;
		Color resOuterHighlightColor = Color.Lerp(zeroAlphaOuterHighlightColor, outerHighlightColor, outerHighlightLerp);

		if (outerHighlightLerp > 0.0f)
			highlighter.On(resOuterHighlightColor);
		else
			highlighter.Off();
    }

    private void OnOutlineRequest(GameObject gameObject, bool outline)
    {
        // IsChildOf also matches when the requested object is this object itself.
        if (transform.IsChildOf(gameObject.transform))
        {
            outerHighlight = outline;
        }
    }
}
