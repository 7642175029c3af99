/*
 * Shows the end-of-speedrun summary and starts sending the score. The summary has the total time
 * and hits, their difference from the stored best for the same difficulty, and one recap entry per
 * boss. Submission state lives in two flags whose property setters refresh the Cancel and Delete
 * buttons in the input layout, so assigning a flag is enough to update the button bar.
 * GameEventManager success or failure events, subscribed in Start and removed in OnDestroy, end a
 * submission. After a failure the Delete input resends the score, and leaving then asks for
 * confirmation first.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;
using UILocalize = UILocalizeText;

public class FinalSpeedrunMenu : MonoBehaviour {

	#region Private Variables
	private UIMenuGroup _menuGroup;
	private bool _submittingScore;
	/// <summary>
	/// The setter pushes the Cancel button state each time, so Cancel is shown inactive while a
	/// submission is in flight; Update also ignores Cancel input in that state.
	/// </summary>
	private bool submittingScore {
		get { return _submittingScore; }
		set { _submittingScore = value; UpdateCancelButtonState(); }
	}
	private bool _resubmitScoreAvailable;
	/// <summary>
	/// The setter pushes the Delete button state; Delete serves as the resend input while this is
	/// true.
	/// </summary>
	private bool resubmitScoreAvailable {
		get { return _resubmitScoreAvailable; }
		set { _resubmitScoreAvailable = value; UpdateDeleteButtonState(); }
	}
	#endregion

	#region Public Variables
	public GameObject _inputMenu;
	public Animator _contentAnimator;
	public GameObject _bossRoot;
	public SpeedrunBossRecap _bossRecap;
	public Text _totalTime;
	public Text _totalTimeDiff;
	public Text _totalHits;
	public Text _totalHitsDiff;
	public Color _positiveColor;
	public Color _negativeColor;
	public string _toDetailsInputText;
	public string _toSummaryInputText;
	public GameObject _submittingFeedback;
	public UILocalize _scoreSubmissionStateText;
	#endregion
	void Start () {
		_menuGroup = GetComponent<UIMenuGroup>();
		
		if (_submittingFeedback != null)
			_submittingFeedback.SetActive(false);
		
		// Assigning through the property rather than the field pushes the Normal Cancel state to
		// the layout at startup.
		submittingScore = false;

		float totalTime;
		int totalHits;

		if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null) {
			totalTime = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentSpeedrunData.TotalTime;
			totalHits = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentSpeedrunData.TotalHits;

			if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._bestSpeedrun.ContainsKey(UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty)) {
				GlobalSpeedrunData globalSpeedrunData = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._bestSpeedrun[UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty];

				if (globalSpeedrunData != null) {
					// A negative difference means better than the best run. For example, a current
					// time of 300 against a best of 320 gives -20, shown as "(- " plus the
					// formatted 20 and ")" in the positive colour; a tie of 0 also counts as
					// positive.
					float diffTotalTime = totalTime - globalSpeedrunData.TotalTime;
					int diffTotalHits = totalHits - globalSpeedrunData.TotalHits;

					_totalTimeDiff.text = "(" + (diffTotalTime <= 0.0f ? "- " : "+ ") + Helper.TimeToString(Mathf.Abs(diffTotalTime), false, false) + ")";
					_totalHitsDiff.text = "(" + (diffTotalHits <= 0 ? "- " : "+ ") + Mathf.Abs(diffTotalHits) + ")";

					_totalTimeDiff.color = diffTotalTime <= 0.0f ? _positiveColor : _negativeColor;
					_totalHitsDiff.color = diffTotalHits <= 0 ? _positiveColor : _negativeColor;
				}
				else {
					_totalTimeDiff.text = string.Empty;
					_totalHitsDiff.text = string.Empty;
				}
			}
			else {
				_totalTimeDiff.text = string.Empty;
				_totalHitsDiff.text = string.Empty;
			}
		}
		else {
			// Without current game data, placeholder totals are shown and both difference texts
			// stay empty.
			totalTime = 9999999;
			totalHits = 999;

			_totalTimeDiff.text = string.Empty;
			_totalHitsDiff.text = string.Empty;
		}

		_totalTime.text = Helper.TimeToString(totalTime, false, false);
		_totalHits.text = totalHits.ToString();

		if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null) {
			int i = 0;

			// The index i follows the dictionary's enumeration order and is passed to SetBoss as
			// each entry's position.
			foreach (KeyValuePair<string, Statistics> item in UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentSpeedrunData.data) {
				SpeedrunBossRecap recap = Instantiate<SpeedrunBossRecap>(_bossRecap);
				// SetParent keeps the world position by default, so local position and scale are
				// reset afterwards to place each recap at the root's origin with unit scale.
				recap.transform.SetParent(_bossRoot.transform);
				recap.transform.localPosition = Vector3.zero;
				recap.transform.localScale = Vector3.one;

                recap.SetBoss(i, item.Key, item.Value);
                
				i++;
			}
		}

		GetComponent<UIMenuGroup>().Open(false);

		GameEventManager.OnReportScoreFailed += OnSubmittingScoreFailed;
		GameEventManager.OnReportScoreSuccess += OnSubmittingScoreSuccess;
		// A failure to get the user profile is handled exactly like a failed score report.
		GameEventManager.OnGotUserProfileFailed += OnSubmittingScoreFailed;
		
		// OnMenuOpen is static and fires for every menu group; OnMenuOpened filters for this one.
		UIMenuGroup.OnMenuOpen += OnMenuOpened;

		// With the DontSend debug setting, no score is sent and resending stays off; otherwise
		// sending starts at once.
		if (Tweakables.instance.debugSettings.speedrunReportMode == DebugSettings.SpeedrunReportMode.DontSend)
			OnDebugNotSendingScore();
		else
			SubmitScore(true);
	}

	void OnDestroy() {
		GameEventManager.OnReportScoreFailed -= OnSubmittingScoreFailed;
		GameEventManager.OnReportScoreSuccess -= OnSubmittingScoreSuccess;
		GameEventManager.OnGotUserProfileFailed -= OnSubmittingScoreFailed;
		
		UIMenuGroup.OnMenuOpen -= OnMenuOpened;
	}

	void Update() {
		if (_inputMenu.gameObject.activeInHierarchy && EventSystem.current != null && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen()) {
			if (UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(false)) {
				UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
				SwitchDetails();
			}
			
			if (!submittingScore) {
				if( UnitySingleton<InputControlManager>.Instance.GUICancelWasPressed() )
				{
					// After a failed submission, leaving goes through a confirmation popup because
					// the score would be lost.
					if (resubmitScoreAvailable)
						ConfirmGoToMainMenu();
					else
						GoToMainMenu();
				}
			}
			
			// Delete resends only after a failure; SubmitScore clears the flag, so repeated
			// presses cannot start another send until the next failure.
			if (resubmitScoreAvailable && UnitySingleton<InputControlManager>.Instance.GUIDeleteWasPressed())
			{
				UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Delete);
				SubmitScore(false);
			}
		}
	}

	private void UpdateSubmitButtonState() {
		// The Submit label names the view it will switch to: the summary text while details are
		// shown, the details text otherwise.
		GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Submit, UnitySingleton<LocalizationManager>.Instance.GetText(_contentAnimator.GetBool("Details") ? _toSummaryInputText : _toDetailsInputText));
	}

	public void SwitchDetails() {
		// The animator's "Details" bool switches the content between summary and details; the
		// label is then refreshed to match.
		bool boolean = !_contentAnimator.GetBool("Details");
		_contentAnimator.SetBool("Details", boolean);

		UpdateSubmitButtonState();
	}

	#region Event Checker
	private void UpdateCancelButtonState() {
		if (submittingScore)
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Cancel, UIMenuInputLayout.EInputState.Inactive);
		else
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Cancel, UIMenuInputLayout.EInputState.Normal);
	}

	private void UpdateDeleteButtonState() {
		if (_resubmitScoreAvailable)
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Delete, UIMenuInputLayout.EInputState.Normal);
		else
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Delete, UIMenuInputLayout.EInputState.Inactive);
	}

	private void OnMenuOpened(UIMenuGroup menu) {
		// Pushes all three button states again when this group is the one being opened, so the
		// layout reflects the current submission state.
		if (_menuGroup == menu) {
			UpdateSubmitButtonState();
			UpdateDeleteButtonState();
			UpdateCancelButtonState();
		}
	}
	#endregion

	#region Score Submission
	/// <summary>
	/// Clears the resend flag, marks a send in progress, shows the feedback and the submitting
	/// text, then calls FinishSpeedrun. The result arrives later through the events subscribed in
	/// Start.
	/// </summary>
	private void SubmitScore(bool firstTime) {
		resubmitScoreAvailable = false;
		submittingScore = true;

		if (_submittingFeedback != null)
			_submittingFeedback.SetActive(true);
		
		if (_scoreSubmissionStateText != null)
			_scoreSubmissionStateText.ChangeID("UI_SCORE_SUBMITTING");

		UnitySingleton<GlobalGameManager>.Instance.FinishSpeedrun();
	}

	private void OnSubmittingScoreSuccess() {
		submittingScore = false;
		
		if (_submittingFeedback != null)
			_submittingFeedback.SetActive(false);
		
		if (_scoreSubmissionStateText != null)
			_scoreSubmissionStateText.ChangeID("UI_SCORE_SUBMITTED");
	}

	private void OnSubmittingScoreFailed() {
		submittingScore = false;
		// A failure turns Cancel back on and makes Delete available for resending.
		resubmitScoreAvailable = true;
		
		if (_submittingFeedback != null)
			_submittingFeedback.SetActive(false);
		
		if (_scoreSubmissionStateText != null)
			_scoreSubmissionStateText.ChangeID("UI_SCORE_NOTSUBMITTED");
	}

	private void OnDebugNotSendingScore()
	{
		// Reuses the success path to hide the feedback and release Cancel, then replaces the
		// status text with a literal debug string passed as the ID.
		OnSubmittingScoreSuccess();
		resubmitScoreAvailable = false;

		if (_scoreSubmissionStateText != null)
			_scoreSubmissionStateText.ChangeID("DEBUG: NOT SENDING SCORE");
	}
	#endregion

	#region MenuButtonsFunctions
	public void ConfirmGoToMainMenu() {
		// The confirm button calls GoToMainMenu; cancel has no callback, so the popup simply
		// closes.
		UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_MAINMENU", "PU_SCORE_LOST_WARNING_DESC", "UI_QUIT", GoToMainMenu, "PU_CANCEL", null, UIPopupManager.PopUpType.Normal);
	}

	public void GoToMainMenu() {
		UnitySingleton<GlobalGameManager>.Instance.GoToMainMenu();
	}
	#endregion
}
