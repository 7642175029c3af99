/*
 * Builds a scrolling end-credits screen from one localized text and plays it alongside timed
 * screen effects. InitText splits the text into lines, reads style markers and bracket tags, and
 * clones a reference Text object (or premade blocks) into a chain of CreditGroup containers laid
 * out downward. Launch runs when the game enters this object's state and resets the effects and
 * groups. Update then advances an elapsed clock and scrolls groups in creation order, so a pausing
 * group holds back every later one. It also fades in bars, filters and backgrounds, and leaves the
 * screen once every group is finished and the timing rules are met.
 */
#pragma warning disable 0114
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// One vertical run of credit lines that share one stay and one fade setting. Init measures its
/// children once, Reset rewinds it, and CreditsHandler.Update polls Scroll and IsFinished every
/// frame.
/// </summary>
public class CreditGroup
{
	/// <summary>
	/// Parent of the group's texts and blocks; moving its anchoredPosition is what scrolls them.
	/// </summary>
	public RectTransform groupRectTransform;

	/// <summary>
	/// Seconds the group holds still once its center reaches the middle; set from a STAY tag and 0
	/// by default.
	/// </summary>
	public float stayDuration;

	/// <summary>
	/// Seconds to fade out after the stay; any value above 0 switches Scroll and IsFinished to
	/// fade-based completion instead of leaving the top.
	/// </summary>
	public float fadeDuration;

	CanvasGroup canvasGroup;

	/// <summary>
	/// The group counts as centered when anchoredPosition.y + centerY reaches 0.
	/// </summary>
	float centerY;

	/// <summary>
	/// Lowest child edge minus the root height; the group has scrolled off when anchoredPosition.y
	/// + bottomY reaches 0.
	/// </summary>
	float bottomY;

	/// <summary>
	/// Only its sign matters: a negative value means the stay has not begun, and any non-negative
	/// value means it has.
	/// </summary>
	float stayStartDate;

	/// <summary>
	/// Built up from the deltaTime passed to Scroll, so fast-forwarding the credits shortens stays
	/// and fades too.
	/// </summary>
	float stayElapsedTime;

	/// <summary>
	/// Scans every child's top and bottom edge from anchoredPosition, sizeDelta and pivot. Example:
	/// a child at y -100 with height 40 and pivot 1 spans -140 to -100. With canvasHeight 600 this
	/// gives centerY -420 and bottomY -740, so the group centers at y 420 and leaves at y 740. It
	/// must run after the child sizes are final.
	/// </summary>
	public void Init(float canvasHeight)
	{
		// Starts from opposite extremes so the first child sets both bounds.
		float maxY = float.MinValue;
		float minY = float.MaxValue;
		for(int c = 0; c < groupRectTransform.childCount; c++)
		{
			RectTransform t = groupRectTransform.GetChild(c).GetComponent<RectTransform>();
			float tMaxY = t.anchoredPosition.y + t.sizeDelta.y * (1.0f - t.pivot.y);
			float tMinY = t.anchoredPosition.y - t.sizeDelta.y * t.pivot.y;
			if(tMaxY > maxY)
			{
				maxY = tMaxY;
			}
			if(tMinY < minY)
			{
				minY = tMinY;
			}
			// Removing each fitter freezes the measured size; Object.Destroy takes effect at the
			// end of the frame.
			ContentSizeFitter sizeFitter = t.gameObject.GetComponent<ContentSizeFitter>();
			GameObject.Destroy(sizeFitter);
		}
		centerY = ((maxY + minY) / 2.0f) - (canvasHeight / 2.0f);
		bottomY = minY - canvasHeight;
	}

	/// <summary>
	/// Rewinds the group for a new playback: stay not begun, back at the starting position, fully
	/// opaque. It also fetches the CanvasGroup that Scroll fades, so Reset must run before Scroll
	/// and the group object needs a CanvasGroup.
	/// </summary>
	public void Reset()
	{
		stayStartDate = -1.0f;
		stayElapsedTime = -1.0f;
		canvasGroup = groupRectTransform.GetComponent<CanvasGroup>();
		groupRectTransform.anchoredPosition = Vector2.zero;
		canvasGroup.alpha = 1.0f;
	}

	// return false when text is block in scrolling
	public bool Scroll(float deltaTime, float yOffset)
	{
		// Three phases: scroll until centered, hold for stayDuration, then either fade in place or
		// resume scrolling. A true result lets the caller go on to the next group.
		if(stayStartDate >= 0.0f)
		{
			// Time accumulates from the frame's delta, which is larger while the credits are
			// fast-forwarded.
			stayElapsedTime += deltaTime;
			if(fadeDuration > 0.0f && stayElapsedTime >= stayDuration)
			{
				// The extra 0.1 s keeps writing alpha a little past the nominal end, so after the
				// clamp the last write is 0.
				if(stayElapsedTime - stayDuration < fadeDuration + 0.1f)
				{
					// Example: stay 3, fade 2 and stayElapsedTime 4 give (4-3)/2 = 0.5, so alpha
					// becomes 0.5.
					float alpha = (stayElapsedTime - stayDuration) / fadeDuration;
					alpha = 1.0f - Mathf.Min(alpha, 1.0f);
					canvasGroup.alpha = alpha;
				}
				// A group with a fade never scrolls again; it stays faded in place and keeps later
				// groups blocked until it is finished, then lets them scroll on.
				return stayElapsedTime - stayDuration >= fadeDuration + 0.1f;
			}
			else
			{
				// Without a fade the group blocks until the stay is over, then falls through and
				// scrolls off normally.
				if(stayElapsedTime < stayDuration)
				{
					return false;
				}
			}
		}
		else
		{
			// if its the first time text is centered in a scroll
			if(stayStartDate < 0.0f)
			{
				// On the first frame the center crosses, the stay starts and the group does not
				// move that frame; with stayDuration 0 the pause lasts one frame.
				if(groupRectTransform.anchoredPosition.y + centerY >= 0.0f)
				{
					stayStartDate = Time.time;
					stayElapsedTime = 0.0f;
					return false;
				}
			}
		}
		groupRectTransform.anchoredPosition += new Vector2(0.0f, yOffset);

		return true;
	}

	/// <summary>
	/// Fade groups finish once the fade window plus 0.1 s has passed after the stay. Other groups
	/// finish once their lowest child has passed the top, as measured by bottomY.
	/// </summary>
	public bool IsFinished()
	{
		if(stayStartDate >= 0.0f && fadeDuration > 0.0f)
		{
			return stayStartDate >= 0.0f &&
					stayElapsedTime - stayDuration >= fadeDuration + 0.1f;
		}
		else
		{
			return groupRectTransform.anchoredPosition.y + bottomY >= 0.0f;
		}
	}
}

/// <summary>
/// Drives the credits and listens for the game-state change that launches it and for language
/// changes that force a rebuild.
/// </summary>
public class CreditsHandler : MonoBehaviour
{
	/// <summary>
	/// Effect timings are seconds on the credits' elapsed clock, which fast-forward also advances.
	/// </summary>
	[Header("Effects")]
	public float sideFadeInStartDelay = 12.0f;
	public float sideFadeInDuration = 10.0f;
	public float stripesFadeInStartDelay = 5.0f;
	public float stripesFadeInDuration = 10.0f;
	public float sepiaFadeInStartDelay = 5.0f;
	public float sepiaFadeInDuration = 20.0f;
	public float fullBlackBgFadeInStartDelay = 30.0f;
	public float fullBlackBgFadeInDuration = 10.0f;
	/// <summary>
	/// Extra wait after the full-black fade before leaving; 0 or less lets the screen leave as soon
	/// as the text is finished.
	/// </summary>
	public float fullBlackBgStayDuration = 30.0f;

	public RectTransform cinemascopeTop;
	public RectTransform cinemascopeBottom;
	public Image cinemascopeFullScreen;
	/// <summary>
	/// Camera filter components, reset in Launch and ramped in Update's sepia phase; any of them
	/// may be left unassigned.
	/// </summary>
	public CC_HueSaturationValue cameraSaturation;
	public CC_PhotoFilter cameraPhotoFilter;
	public CC_BrightnessContrastGamma cameraContrast;
	public Image sideBg;

	[Space(10.0f)]
	[Header("Text")]
	public string localizationKey = "FREEWORLD_CREDITS";

	[Header("Scroll")]
	public float textStartScrollDelay = 12.0f;
	public float textScrollSpeed = 25.0f;
	/// <summary>
	/// Time multiplier applied while a submit or direction input is held in the main menu.
	/// </summary>
	public float speedRatio = 8.0f;

	/// <summary>
	/// Parent of every created group; the rect height of its own parent is used as the screen
	/// height for centering.
	/// </summary>
	public RectTransform creditsGroup;
	/// <summary>
	/// Template cloned for each CreditGroup; it needs a RectTransform and a CanvasGroup.
	/// </summary>
	public GameObject emptySubgroupReference;

	/// <summary>
	/// Template Text cloned for every text paragraph. Its alignment is the default alignment, it
	/// needs a ContentSizeFitter, and it is hidden once the text is built.
	/// </summary>
	public GameObject textReferenceGameObject;

	[Header("Default text")]
	public int defaultFontSize = 32;
	public Color defaultFontColor = Color.white;

	[Header("Header text +")]
	public int headerFontSize = 52;
	public Color headerFontColor = Color.white;
	public float headerUnderlineSpace = 32.0f;
	/// <summary>
	/// Extra gap added above every header except the first one.
	/// </summary>
	public float newHeaderOverSpace = 80.0f;

	[Header("Name text =")]
	public Font boldFont;
	public int nameFontSize = 37;
	public Color nameFontColor = Color.white;
	public float nameUnderlineSpace;

	[Header("Role text ::")]
	public Font rgFont;
	public int roleFontSize = 32;
	public Color roleFontColor = Color.white;
	public float roleUnderlineSpace = 30.0f;

	[Header("Copyright text ~~")]
	public int copyrightFontSize = 24;
	public Color copyrightFontColor = Color.white;
	public float copyrightUnderlineSpace;

	/// <summary>
	/// The SPACE tag uses this height when it carries no value.
	/// </summary>
	[Header("Tags")]
	public int spaceDefaultHeight = 30;

	/// <summary>
	/// Minimum seconds between the text finishing and leaving; it applies only when
	/// fullBlackBgStayDuration is positive, and a negative value disables it.
	/// </summary>
	public float minDurationAfterTextsEnd;

	// Internal variables.
	float startDate = -1.0f;
	/// <summary>
	/// Time of the previous Update, used to derive the frame delta.
	/// </summary>
	float lastUpdateTime;
	/// <summary>
	/// Time when all groups were first seen finished; -1 until then.
	/// </summary>
	float creditsTextEndDate;
	/// <summary>
	/// Working colors whose alpha Update writes; their RGB comes from the Image at Launch.
	/// </summary>
	Color sideBgColor;
	Color cinemascopeFullScreenColor;

	string[] formatMarkers = { "+", "=", "::", "~~", "[" };

	[System.NonSerialized]
	string locKey;

	/// <summary>
	/// Groups in creation order, which is also top-to-bottom order and the order Update scrolls
	/// them in.
	/// </summary>
	List<CreditGroup> creditsSubgroups;

	/// <summary>
	/// Originals hidden after BLOCK tags copy them, kept so a language change can show them again.
	/// </summary>
	List<GameObject> originalPremadeBlocks;

	/// <summary>
	/// Set by InitText so repeated launches reuse the built text; cleared by a language change.
	/// </summary>
	bool initialized = false;

	Canvas canvas;
	/// <summary>
	/// pixelPerfect value saved at Launch and restored when the component is disabled.
	/// </summary>
	bool canvasDefaultPixelPerfectValue;

	GameState gameState;

	void Awake()
	{
		gameState = Helper.GetGameState(gameObject);
		GameEventManager.OnChangeGameState += HandleOnChangeGameState;
		UnitySingleton<LocalizationManager>.Instance.LanguageChanged += OnLanguageChanged;

		// Activate only if initialization haven't happenned during the same frame after OnChangeGameState (see Launch)
		// This would mean our game state has happenned BEFORE we even had a chance to initialize our credit system,
		// in that case we're gonna kill ourselve since we're not supposed to be awaken
		if(Time.time != startDate)
		{
			// Update stays off until Launch enables the component again.
			enabled = false;
		}

		canvas = GetComponentInParent<Canvas>();
		creditsTextEndDate = -1;
	}

	/// <summary>
	/// LocalizationManager may already be gone during teardown, hence the availability check.
	/// </summary>
	void OnDestroy()
	{
		if(UnitySingleton<LocalizationManager>.IsAvailable())
		{
			UnitySingleton<LocalizationManager>.Instance.LanguageChanged -= OnLanguageChanged;
		}
		GameEventManager.OnChangeGameState -= HandleOnChangeGameState;
	}

	/// <summary>
	/// Restores the canvas setting only if a launch happened, then marks the credits as not
	/// running.
	/// </summary>
	void OnDisable()
	{
		if(canvas && startDate > 0.0f)
		{
			canvas.pixelPerfect = canvasDefaultPixelPerfectValue;
		}

		startDate = -1.0f;
	}

	/// <summary>
	/// Starts the credits whenever the game enters the state this object belongs to.
	/// </summary>
	void HandleOnChangeGameState(GameState previousGameState, GameState nextGameState)
	{
		if(nextGameState == gameState)
		{
			Launch();
		}
	}

	/// <summary>
	/// Tears down the built text so the next Launch rebuilds it in the new language.
	/// </summary>
	void OnLanguageChanged(string newLanguage)
	{
		initialized = false;

		// Clean credits text objects
		if(creditsSubgroups != null && creditsSubgroups.Count > 0)
		{
			for(int s = 0; s < creditsSubgroups.Count; s++)
			{
				Destroy(creditsSubgroups[s].groupRectTransform.gameObject);
			}
			creditsSubgroups.Clear();
		}

		// Clean copied premade blocks
		if(originalPremadeBlocks != null && originalPremadeBlocks.Count > 0)
		{
			for(int o = 0; o < originalPremadeBlocks.Count; o++)
			{
				// Shows the originals again; the next InitText replaces the list itself.
				originalPremadeBlocks[o].SetActive(true);
			}
		}

		// Text reference deactivation can only happen when InitCredits is done,
		// But it didn't complete cuz language changed. So we need to do that here
		textReferenceGameObject.SetActive(true);
	}

	/// <summary>
	/// Builds all groups once. Each line is trimmed, then split again and again at the earliest
	/// marker. Markers at the start change the style or act as tags, and any text before the next
	/// marker becomes one Text object. Example: '=Name::Role' yields a name-styled 'Name', then a
	/// role-styled 'Role' placed below it.
	/// </summary>
	void InitText()
	{
		if(initialized)
		{
			return;
		}

		initialized = true;
		// Brings the reference Text's layout up to date before it is cloned and measured.
		Canvas.ForceUpdateCanvases();
		creditsSubgroups = new List<CreditGroup>();
		originalPremadeBlocks = new List<GameObject>();
		// Relies on creditsSubgroups being created just above, since it adds the new group to that
		// list.
		CreditGroup currentSubgroup = CreateNewSubgroup();

		// Init subgroup group rect transform
		RectTransform rootGroup = (RectTransform)creditsGroup.transform.parent;
		// This root height serves as the canvas height for every group's Init.
		float rootHeight = rootGroup.rect.height;

		// A suffix is appended when the build parameters or the DLC state call for it, which
		// selects a second text entry.
		locKey = localizationKey;
		if(Tweakables.instance.buildParameters.includeAvengerInStory ||
			Tweakables.instance.buildParameters.includeAvengerInPractice ||
			UnitySingleton<SocialManager>.Instance.GetBernardDLCState() ==
			DLCState.INSTALLED)
		{
			locKey += "_AVENGER";
		}

		string completeTextStr = UnitySingleton<LocalizationManager>.Instance.GetText(locKey);
		// Fix vertical alignment bug, by removing obscure return char
		completeTextStr = completeTextStr.Replace('\x000C', ' ');
		// Each element is one source line; blank lines produce nothing.
		string[] segmentedTextArray = completeTextStr.Split('\n');

		// Running y for the next placed object. It starts at 0, only decreases, and carries over
		// between groups so they stay stacked.
		float latestCreatedTextHeight = 0;
		GameObject latestCreatedTextGameObject;

		// we spawn the first header text whitout offset
		bool firstHeaderSpawn = true;

		string textToAdd = string.Empty;
		Font paragraphFont = boldFont;
		int paragraphFontSize = headerFontSize;
		Color paragraphFontColor = headerFontColor;
		TextAnchor alignment = textReferenceGameObject.GetComponent<Text>().alignment;
		TextAnchor finalAlignment = alignment;
		float paragraphUnderlineSpace = 0;
		// Declared outside the loops, so a FONTSIZEMOD tag scales every later paragraph until
		// another such tag.
		float fontSizeModifier = 1.0f;

		for(int lineIndex = 0; lineIndex < segmentedTextArray.Length; lineIndex++)
		{
			string lineText = segmentedTextArray[lineIndex];

			// Each pass emits at most one Text or block. Styles reset at the top of the pass, so a
			// style marker applies only to the text that follows it.
			while(!string.IsNullOrEmpty(lineText))
			{
				latestCreatedTextGameObject = null;
				paragraphFont = rgFont;
				paragraphFontSize = defaultFontSize;
				paragraphFontColor = defaultFontColor;
				finalAlignment = alignment;
				paragraphUnderlineSpace = 0;
				textToAdd = string.Empty;

				// Text sanitization
				// Remove '\r' end line marker that is rendered in web builds from text files
				lineText = lineText.Replace('\r'.ToString(), string.Empty);
				// Remove useless spaces in the begining
				while(!(lineText.Length <= 0) && lineText.StartsWith(" "))
				{
					lineText = lineText.Substring(1);
				}
				// Remove useless spaces at the end
				while(!(lineText.Length <= 0) && lineText.EndsWith(" "))
				{
					lineText = lineText.Substring(0, lineText.Length - 1);
				}

				bool findText = true;
				while(findText)
				{
					// Here we find out if any marker is in the string and we try to get the one that is the closest
					// to the start of the string (if there are multiple markers).
					// If there are :: and ~~, for exemple, this loop will select the first one in the string.
					// If the first one found is not at the start of the string,
					// it means there is some text before the marker,
					// hence we need to render that text before processing the marker.
					string foundMarker = string.Empty;
					int foundMarkerIndex = -1;

					for(int i = 0; i < formatMarkers.Length; i++)
					{
						int tempIndexFound = lineText.IndexOf(formatMarkers[i]);
						if(tempIndexFound >= 0)
						{
							if(foundMarkerIndex < 0 || foundMarkerIndex > tempIndexFound)
							{
								foundMarker = formatMarkers[i];
								foundMarkerIndex = tempIndexFound;
							}
						}
					}

					// Characters consumed for a marker at position 0: one by default, two for the
					// two-character markers, and up to the closing bracket for a tag.
					int processedCharactersCount = 1;

					// No marker was found so we apply all paragraph properties and exit the loop
					if(foundMarkerIndex < 0)
					{
						findText = false;
						textToAdd = lineText;
						lineText = string.Empty;
					}
					// The found marker is located at the start of the text
					// meaning we need to process the marker to edit paragraph properties.
					else if(foundMarkerIndex == 0)
					{
						// If style or tag markers found
						if(foundMarker.Equals(formatMarkers[0])) // Header
						{
							paragraphFont = boldFont;
							paragraphFontSize = headerFontSize;
							paragraphFontColor = headerFontColor;
							paragraphUnderlineSpace = headerUnderlineSpace;
							if(firstHeaderSpawn)
							{
								firstHeaderSpawn = false;
							}
							else
							{
								// Pulls the header further down by newHeaderOverSpace, separating
								// sections.
								latestCreatedTextHeight -= newHeaderOverSpace;
							}
						}
						else if(foundMarker.Equals(formatMarkers[1])) // Name
						{
							paragraphFont = boldFont;
							paragraphFontSize = nameFontSize;
							paragraphFontColor = nameFontColor;
							paragraphUnderlineSpace = nameUnderlineSpace;
						}
						else if(foundMarker.Equals(formatMarkers[2])) // Role
						{
							paragraphFont = rgFont;
							paragraphFontSize = roleFontSize;
							paragraphFontColor = roleFontColor;
							paragraphUnderlineSpace = roleUnderlineSpace;
							processedCharactersCount = 2;
						}
						else if(foundMarker.Equals(formatMarkers[3])) // Copyright
						{
							paragraphFont = rgFont;
							paragraphFontSize = copyrightFontSize;
							paragraphFontColor = copyrightFontColor;
							paragraphUnderlineSpace = copyrightUnderlineSpace;
							processedCharactersCount = 2;
						}
						else if(foundMarker.Equals(formatMarkers[4])) // Tag
						{
							// A '[' with no ']' after it is consumed as a single character and
							// ignored.
							int endBracketIndex = lineText.IndexOf("]");
							if(endBracketIndex > 0)
							{
								processedCharactersCount = endBracketIndex + 1;
								// Example: '[SPACE:50]' has the bracket at 9 and the colon at 6,
								// giving type SPACE and value 50. '[SPACE]' gives type SPACE and
								// an empty value, and a first colon placed after the bracket is
								// ignored.
								int tagDelimiterIndex = lineText.IndexOf(":");
								string tagType = tagDelimiterIndex > 0 && tagDelimiterIndex < endBracketIndex
									? lineText.Substring(1, tagDelimiterIndex - 1)
									: lineText.Substring(1, endBracketIndex - 1);
								string tagValue = (tagDelimiterIndex > 0 && tagDelimiterIndex < endBracketIndex)
									? lineText.Substring(tagDelimiterIndex + 1,
									                     endBracketIndex - tagDelimiterIndex - 1)
									: string.Empty;

								// Tag names are matched case-sensitively; an unknown name is
								// consumed without effect.
								if(tagType.Equals("BLOCK"))
								{
									// Copies a premade object into the current group at the
									// original's local position, with y later replaced by the
									// running height; ending findText makes this pass place the
									// block instead of text.
									Transform originalBlock = Helper.FindTransform(creditsGroup.transform, tagValue);
									if(originalBlock != null)
									{
										// Copy original premade credit block
										Transform premadeCreditBlock = Instantiate(originalBlock.gameObject).transform;
										latestCreatedTextGameObject = premadeCreditBlock.gameObject;
										premadeCreditBlock.SetParent(currentSubgroup.groupRectTransform);
										premadeCreditBlock.localScale = originalBlock.localScale;
										premadeCreditBlock.localPosition = originalBlock.localPosition;

										// Cleaning premade block text tag "[BLOCK:block_name]"
										originalPremadeBlocks.Add(originalBlock.gameObject);
										// The original is deactivated and only the copy scrolls.
										originalBlock.gameObject.SetActive(false);
										findText = false;
									}
									else
									{
										// The pass carries on with the rest of the line.
										Debug.LogWarning("Warning: couldn't find block " + tagValue);
									}
								}
								else if(tagType.Equals("SPACE"))
								{
									int spaceHeight = spaceDefaultHeight;
									if(!string.IsNullOrEmpty(tagValue))
									{
										// The value must be an integer, since int.Parse throws on
										// anything else.
										spaceHeight = int.Parse(tagValue);
									}
									latestCreatedTextHeight -= spaceHeight;
								}
								else if(tagType.Equals("STAY"))
								{
									float duration;
									// A value that fails to parse becomes 0.
									float.TryParse(tagValue, NumberStyles.Float, CultureInfo.InvariantCulture, out duration);
									// Closes the current group if it has content, so the duration
									// applies to the group that receives the text that follows;
									// consecutive STAY and FADE tags land on the same group.
									CheckCurrentGroup(ref currentSubgroup, rootHeight);
									currentSubgroup.stayDuration = duration;
								}
								else if(tagType.Equals("FADE"))
								{
									float duration;
									float.TryParse(tagValue, NumberStyles.Float, CultureInfo.InvariantCulture, out duration);
									CheckCurrentGroup(ref currentSubgroup, rootHeight);
									currentSubgroup.fadeDuration = duration;
								}
								else if(tagType.Equals("CENTER"))
								{
									// Applies only to this pass's paragraph.
									finalAlignment = TextAnchor.UpperCenter;
								}
								else if(tagType.Equals("FONTSIZEMOD"))
								{
									// Stays in force for later lines; a failed parse sets it to 0.
									float.TryParse(tagValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fontSizeModifier);
								}
							}
						}

						lineText = lineText.Substring(processedCharactersCount);
					}
					// The found marker has some text located in front,
					// we will render that text then look for next markers.
					else
					{
						findText = false;
						// Text before the marker is emitted now; the marker stays in lineText for
						// the next pass.
						textToAdd = lineText.Substring(0, foundMarkerIndex);
						lineText = lineText.Substring(foundMarkerIndex);
					}
				}

				// We don't want to add a blank line by launching AddTextToCredits
				if(!string.IsNullOrEmpty(textToAdd))
				{
					// The font size is scaled and truncated, e.g. 32 × 1.5 = 48 and 37 × 0.9 = 33.
					latestCreatedTextGameObject = AddTextToCredits(textToAdd,
					                                               currentSubgroup.groupRectTransform,
					                                               paragraphFont,
					                                               (int)(paragraphFontSize * fontSizeModifier),
					                                               paragraphFontColor,
					                                               finalAlignment);
				}

				if(latestCreatedTextGameObject != null)
				{
					RectTransform newTextRectTransform = latestCreatedTextGameObject.GetComponent<RectTransform>();
					// Keeps the object's x and sets y to the running height, then lowers the
					// height by the object's measured height and the paragraph's underline gap.
					// Example: a 60-high header with a 32 gap placed at y 0 moves the next object
					// to -92.
					Vector2 pivot = newTextRectTransform.localPosition;
					pivot.y = latestCreatedTextHeight;
					newTextRectTransform.localPosition = pivot;
					latestCreatedTextHeight -= newTextRectTransform.sizeDelta.y;
					latestCreatedTextHeight -= paragraphUnderlineSpace;
				}
			}
		}
		// OnLanguageChanged enables the template again for the next build.
		textReferenceGameObject.SetActive(false);
		// No tag closes the last group, so it is measured here.
		currentSubgroup.Init(rootHeight);
	}

	/// <summary>
	/// Can be called again to replay: the built text is kept, and only the effects, group positions
	/// and clocks are reset.
	/// </summary>
	public void Launch()
	{
		enabled = true;
		if(!canvas)
		{
			canvas = GetComponentInParent<Canvas>();
		}
		if(canvas)
		{
			canvasDefaultPixelPerfectValue = canvas.pixelPerfect;
			// Saved before the change so OnDisable can put it back.
			canvas.pixelPerfect = false;
		}
		InitText();

		if(sideBg != null)
		{
			sideBgColor = sideBg.color;
			sideBgColor.a = 0.0f;
			sideBg.color = sideBgColor;
		}
		if(cinemascopeTop != null)
		{
			// Bars start at the positions that Update's stripe phase lerps away from.
			cinemascopeTop.anchoredPosition = Vector2.up * 258.0f;
		}
		if(cinemascopeBottom != null)
		{
			cinemascopeBottom.anchoredPosition = Vector2.zero;
		}
		if(cameraSaturation != null)
		{
			cameraSaturation.saturation = 0.0f;
		}
		if(cameraPhotoFilter != null)
		{
			cameraPhotoFilter.density = 0.0f;
		}
		if(cameraContrast != null)
		{
			cameraContrast.brightness = 0.0f;
			cameraContrast.contrast = 0.0f;
		}
		if(cinemascopeFullScreen != null)
		{
			cinemascopeFullScreenColor = cinemascopeFullScreen.color;
			cinemascopeFullScreenColor.a = 0.0f;
			cinemascopeFullScreen.color = cinemascopeFullScreenColor;
		}

		// Reset credit groups and subtexts
		for(int s = 0; s < creditsSubgroups.Count; s++)
		{
			// Reset is also what gives each group its CanvasGroup, so it must run before Update
			// scrolls.
			creditsSubgroups[s].Reset();
		}

		startDate = UnityEngine.Time.time;
		lastUpdateTime = UnityEngine.Time.time;
		creditsTextEndDate = -1;
	}

	/// <summary>
	/// Adds the group to the list before it gets content, so list order matches creation order.
	/// </summary>
	CreditGroup CreateNewSubgroup()
	{
		CreditGroup currentSubgroup = new CreditGroup();
		creditsSubgroups.Add(currentSubgroup);
		GameObject newSubgroup = Instantiate(emptySubgroupReference);
		newSubgroup.transform.SetParent(creditsGroup.transform);
		newSubgroup.transform.localScale = Vector3.one;
		newSubgroup.transform.localPosition = Vector3.zero;
		currentSubgroup.groupRectTransform = newSubgroup.GetComponent<RectTransform>();

		return currentSubgroup;
	}

	/// <summary>
	/// Takes the group by ref so the caller's current group becomes the new one.
	/// </summary>
	void CheckCurrentGroup(ref CreditGroup currentGroup, float canvasHeight)
	{
		// Create new group only if said group have at least one character because it can cause
		// inconsistency with stay/fade which is supposed to be unique.
		if(currentGroup.groupRectTransform.childCount > 0)
		{
 			// Measures the finished group before moving on, since later tags no longer touch it.
 			currentGroup.Init(canvasHeight);
 			currentGroup = CreateNewSubgroup();
		}
	}

	/// <summary>
	/// Clones the template and applies the style; the caller then overwrites the y position.
	/// </summary>
	GameObject AddTextToCredits(string text, RectTransform parent, Font font, int fontSize, Color fontColor, TextAnchor textAnchor)
	{
		GameObject newText = Instantiate(textReferenceGameObject);
		newText.transform.SetParent(parent);
		newText.transform.localScale = Vector3.one;
		newText.transform.localPosition = textReferenceGameObject.transform.localPosition;

		Text textComponent = newText.GetComponent<Text>();
		textComponent.text = text;
		textComponent.font = font;
		textComponent.fontSize = fontSize;
		textComponent.color = fontColor;
		textComponent.alignment = textAnchor;

		ContentSizeFitter fitter = newText.GetComponent<ContentSizeFitter>();
		// Sizes the object from its text right away so InitText can read sizeDelta.y in the same
		// frame.
		fitter.SetLayoutVertical();

		return newText;
	}

	/// <summary>
	/// Per frame: compute the clock with fast-forward, scroll groups, run the effect ramps, swap
	/// player pawns, then detect the end of the text and decide whether to leave.
	/// </summary>
	void Update()
	{
		// Nothing to do before the first build.
		if(creditsSubgroups == null)
		{
			return;
		}

		float elapsedTime = UnityEngine.Time.time - startDate;
		float deltaTime = UnityEngine.Time.time - lastUpdateTime;
		if(Helper.IsGameInMainMenu())
		{
			if(UnitySingleton<InputControlManager>.Instance.GUISubmitIsPressed() ||
			   UnitySingleton<InputControlManager>.Instance.GUIAnyDirectionIsPressed())
			{
				// Example: with speedRatio 8 and a 0.02 s frame, startDate shifts back by 0.14 s.
				// The clock gains 0.16 s, and groups scroll 0.16 × textScrollSpeed = 4 units this
				// frame.
				startDate -= deltaTime * (speedRatio - 1.0f);
				deltaTime *= speedRatio;
				elapsedTime = UnityEngine.Time.time - startDate;
			}
		}

		if(elapsedTime > textStartScrollDelay && creditsSubgroups != null)
		{
			// True only on the frame the clock first passes the delay, so the music event is
			// posted once per launch.
			if(elapsedTime - deltaTime <= textStartScrollDelay &&
			   UnitySingleton<GameManager>.IsAvailable() &&
			   UnitySingleton<GameManager>.Instance.gameState == GameState.WingEndingCutscene &&
			   !Tweakables.instance.soundSettings.disableMusic)
			{
				UnitySingleton<SoundManager>.Instance.PostMusicEvent(AK.EVENTS.PLAY_MUSIC_INTRO, gameObject);
			}

			for(int s = 0; s < creditsSubgroups.Count; s++)
			{
				// A group that returns false stops the loop, so later groups wait while earlier
				// ones keep moving.
				if(!creditsSubgroups[s].Scroll(deltaTime, deltaTime * textScrollSpeed))
				{
					break;
				}
			}
		}

		if(sideBg != null &&
		   elapsedTime > sideFadeInStartDelay &&
		   elapsedTime < sideFadeInStartDelay + sideFadeInDuration + Time.deltaTime * 2f)
		{
			// Alpha ramps from 0 to 1 over the duration. The window runs two frames past the end
			// so the clamped value reaches exactly 1; with the defaults it runs from 12 s to 22 s.
			float fade = Mathf.Min(1f, (elapsedTime - sideFadeInStartDelay) / sideFadeInDuration);
			sideBgColor.a = fade;
			sideBg.color = sideBgColor;
		}
		// 5s -> 15s: Bars grow
		if(cinemascopeTop != null &&
		   cinemascopeBottom != null &&
		   elapsedTime > stripesFadeInStartDelay &&
		   elapsedTime < stripesFadeInStartDelay + stripesFadeInDuration + Time.deltaTime * 2.0f)
		{

			float fade = Mathf.Min(1.0f, (elapsedTime - stripesFadeInStartDelay) / stripesFadeInDuration);

			// Bars move between fixed start and end positions as fade goes from 0 to 1.
			cinemascopeTop.anchoredPosition = Vector2.Lerp(Vector2.up * 258.0f, Vector2.up, fade);
			cinemascopeBottom.anchoredPosition = Vector2.Lerp(Vector2.zero, Vector2.up * 257.0f, fade);
		}

		// 5s -> 25s: Sepia filter
		if(elapsedTime > sepiaFadeInStartDelay &&
		   elapsedTime < sepiaFadeInStartDelay + sepiaFadeInDuration + Time.deltaTime * 2.0f)
		{

			float fade = Mathf.Min(1.0f, (elapsedTime - sepiaFadeInStartDelay) / sepiaFadeInDuration);

			// Each filter is optional, and all of them share the same fade value.
			if(cameraSaturation != null)
			{
				cameraSaturation.saturation = Mathf.Lerp(0.0f, -50.0f, fade);
			}
			if(cameraPhotoFilter != null)
			{
				cameraPhotoFilter.density = Mathf.Lerp(0.0f, 1.0f, fade);
			}
			if(cameraContrast != null)
			{
				cameraContrast.brightness = Mathf.Lerp(0.0f, -11.0f, fade);
				cameraContrast.contrast = Mathf.Lerp(0.0f, 64.0f, fade);
			}
		}

		// 30s -> 40s: Fade to black full screen
		if(cinemascopeFullScreen != null &&
		   elapsedTime > fullBlackBgFadeInStartDelay &&
		   elapsedTime < fullBlackBgFadeInStartDelay + fullBlackBgFadeInDuration + Time.deltaTime * 2)
		{
			float fade = Mathf.Min(1f, (elapsedTime - fullBlackBgFadeInStartDelay) / fullBlackBgFadeInDuration);
			cinemascopeFullScreenColor.a = fade;
			cinemascopeFullScreen.color = cinemascopeFullScreenColor;
		}
		// Once the full-black fade is done in this state, the active player pawn is hidden and the
		// other state's pawn takes its position and rotation.
		if(elapsedTime >= fullBlackBgFadeInStartDelay + fullBlackBgFadeInDuration &&
		   UnitySingleton<GameManager>.IsAvailable() &&
		   UnitySingleton<GameManager>.Instance.gameState == GameState.FreeWorldPart1 &&
		   UnitySingleton<PawnManager>.IsAvailable())
		{
			Pawn currentPlayer = UnitySingleton<PawnManager>.Instance.GetActivePlayerPawn();
			Pawn currentPawn = currentPlayer;
			if(currentPlayer != null && currentPawn.gameObject.activeInHierarchy)
			{
				currentPawn.playerPawn.gameObject.SetActive(false);
				Pawn otherPlayer = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.FreeWorldPart2);
				if(otherPlayer != null)
				{
					otherPlayer.transform.position = currentPawn.transform.position;
					otherPlayer.transform.rotation = currentPawn.transform.rotation;
				}
				// Hack: to stop music when GameEventManager.GoToNextGameState() triggers music PLAY_FREEWORLD_ENVIRONMENT so the ambience starts silent instead of being latent
				UnitySingleton<SoundManager>.Instance.PostEvent(AK.EVENTS.STOP_FREEWORLD_ENVIRONMENT, UnitySingleton<SoundManager>.Instance.gameObject);
			}
		}

		// Find text end
		if(creditsTextEndDate < 0.0f)
		{
			// Latched once: the first frame on which every group reports finished records the
			// time, immediately if there are no groups.
			bool finished = true;
			for(int i = 0; i < creditsSubgroups.Count; i++)
			{
				if(!creditsSubgroups[i].IsFinished())
				{
					finished = false;
					break;
				}
			}
			if(finished)
			{
				creditsTextEndDate = Time.time;
			}
		}
		// Stay on the credit screen for a few time
		if(creditsTextEndDate > 0.0f)
		{
			bool launchNextState = false;
			// With the defaults the screen may leave at 30 + 10 + 30 = 70 s of elapsed time, and
			// not before minDurationAfterTextsEnd seconds have passed since the text ended.
			if(fullBlackBgStayDuration > 0.0f)
			{
				if(elapsedTime >=
				   fullBlackBgFadeInStartDelay + fullBlackBgFadeInDuration + fullBlackBgStayDuration)
				{
					launchNextState = true;
					if(minDurationAfterTextsEnd >= 0.0f)
					{
						// Measured in Time.time, so fast-forward does not shorten this wait.
						if(Time.time - creditsTextEndDate < minDurationAfterTextsEnd)
						{
							launchNextState = false;
						}
					}
				}
			}
			else
			{
				launchNextState = true;
			}
			if(launchNextState)
			{
				if(UnitySingleton<GameManager>.IsAvailable() &&
				   (UnitySingleton<GameManager>.Instance.gameState == GameState.FreeWorldPart1 ||
				    UnitySingleton<GameManager>.Instance.gameState == GameState.WingEndingCutscene))
				{
					// In the two in-game states the credits advance the game state; elsewhere they
					// close their menu.
					GameEventManager.GoToNextGameState();

					// Launch ambiance sound after the credits have ended
					if(UnitySingleton<GameManager>.Instance.gameState == GameState.FreeWorldPart1)
					{
						// Posted only if the state, read after GoToNextGameState, is still
						// FreeWorldPart1.
						UnitySingleton<SoundManager>.Instance.PostEvent(AK.EVENTS.PLAY_FREEWORLD_ENVIRONMENT, UnitySingleton<SoundManager>.Instance.gameObject);
					}
				}
				else
				{
					UIAnimatorMenuGroup uiParent = GetComponentInParent<UIAnimatorMenuGroup>();
					if(uiParent != null)
					{
						uiParent.Cancel();
					}
				}
				// Stops Update; OnDisable then restores the canvas setting.
				enabled = false;
			}
		}

		// Stored last so the next frame's delta covers the whole frame.
		lastUpdateTime = UnityEngine.Time.time;
	}
}
