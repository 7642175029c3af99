/*
 * Builds a list of tutorial buttons, one per entry in the tutorials asset, and plays the chosen
 * movie in a shared player. Playback starts from the static TutorialButton.OnPlayMovie event,
 * which is subscribed in Awake and removed in OnDestroy, or from a submit press in Update on the
 * selected button. Each button's TutorialID is its index into the tutorial array. PlayMovie uses
 * that index to pick the movie and the name ID it reports as watched. When the menu starts
 * closing, it saves and stops the movie.
 */
using UnityEngine;

public class HowToPlayMenu : MonoBehaviour
{
	public MoviePlayer _moviePlayer;

	public VideoTutorials _tutorials;

	public GameObject _buttonList;

	public TutorialButton _buttonPrefab;

	public UISelectableManager _selectableManager;

	private UIMenuGroup _menuGroup;

	private void Awake()
	{
		_menuGroup = GetComponent<UIMenuGroup>();
		_menuGroup.CloseStarted += OnCloseStart;
		// Removes any buttons left in the layout, so the rebuild yields exactly one button per
		// tutorial.
		CleanList();
		_menuGroup._firstSelectable = null;
		for (int i = 0; i < _tutorials._tutorials.Length; i++)
		{
			VideoTutorials.VideoTutorial videoTutorial = _tutorials._tutorials[i];
			TutorialButton tutorialButton = Object.Instantiate(_buttonPrefab);
			// The first button created becomes the group's initial selection; with an empty
			// tutorial array it stays null.
			if (_menuGroup._firstSelectable == null)
			{
				_menuGroup._firstSelectable = tutorialButton;
			}
			UILocalizeText componentInChildren = tutorialButton.GetComponentInChildren<UILocalizeText>();
			if (componentInChildren != null)
			{
				componentInChildren.ChangeID(videoTutorial._nameID);
			}
			tutorialButton.transform.SetParent(_buttonList.transform);
			tutorialButton.transform.localScale = Vector3.one;
			tutorialButton.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
			// PlayMovie looks up the tutorial by this index, so it must match the array position
			// used above.
			tutorialButton.TutorialID = i;
		}
		TutorialButton.OnPlayMovie += PlayMovie;
	}

	private void OnDestroy()
	{
		TutorialButton.OnPlayMovie -= PlayMovie;
		_menuGroup.CloseStarted -= OnCloseStart;
	}

	private void OnCloseStart()
	{
		UnitySingleton<GlobalGameManager>.Instance.Save();
		_moviePlayer.Stop();
	}

	private void CleanList()
	{
		foreach (Transform item in _buttonList.transform)
		{
			Object.Destroy(item.gameObject);
		}
	}

	private void Update()
	{
		if (base.isActiveAndEnabled && UnityEngine.EventSystems.EventSystem.current != null && _selectableManager.CurrentSelectable != null && UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open && UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(false))
		{
			UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
			PlayMovie((_selectableManager.CurrentSelectable as TutorialButton).TutorialID);
		}
	}

	private void PlayMovie(int tutorialID)
	{
		GlobalGameManager instance = UnitySingleton<GlobalGameManager>.Instance;
		_moviePlayer.Stop();
		_moviePlayer.Play(_tutorials._tutorials[tutorialID]._movie);
		instance.WatchHowToVideo(_tutorials._tutorials[tutorialID]._nameID);
	}
}
