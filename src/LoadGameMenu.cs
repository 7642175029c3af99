/*
 * Shows one view per occupied save slot and routes controller input to the selected view. Slot
 * views are rebuilt on every enable and destroyed on disable. While enabled, the menu listens for
 * slot deletions from the global game manager so it can back out or reselect a slot. When the menu
 * is open with no popup, Update turns submit and delete presses into the selected view's click
 * events. A debug setting adds a button that advances the selected save to a later level and then
 * raises the callbacks registered through Cheat.
 */
using System;
using System.Collections;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoadGameMenu : MonoBehaviour
{
	private UIMenuGroup _menu;

	public MainMenu _mainMenu;

	public GameSlotView _slotViewPrefab;

	public GameObject _slotsLayout;

	public UIScrollingHandler _uiScrollingHandler;

	public UnityEvent _onClick;

	/// <summary>
	/// Holds the callbacks added through Cheat; SaveCheatUsed raises them after a debug level
	/// advance.
	/// </summary>
	private event Action OnCheat;

	public void Cheat(Action callback)
	{
		this.OnCheat += callback;
	}

	private void Awake()
	{
		_menu = GetComponent<UIMenuGroup>();
		ClearLayout();
	}

	private void OnEnable()
	{
		GenerateSlots();
		UnitySingleton<GlobalGameManager>.Instance.OnSlotDeleted += OnSlotDeleted;
	}

	private void OnDisable()
	{
		ClearLayout();
		// The manager may no longer exist when the menu is disabled, so the handler is removed
		// only if it is still available.
		if (UnitySingleton<GlobalGameManager>.IsAvailable())
		{
			UnitySingleton<GlobalGameManager>.Instance.OnSlotDeleted -= OnSlotDeleted;
		}
	}

	private void ClearLayout()
	{
		foreach (Transform child in _slotsLayout.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	private void OnSlotDeleted(int slot)
	{
		// With one view or none in the layout, the menu goes back instead of trying to reselect.
		if (_slotsLayout.transform.childCount <= 1)
		{
			UIMenuGroup.Back();
			return;
		}
		foreach (Transform child in _slotsLayout.transform)
		{
			GameSlotView slotView = child.GetComponent<GameSlotView>();
			// Finds the view for the manager's current slot, selects that slot in the manager,
			// then focuses its view.
			if (slotView != null && slotView.info._id == UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot)
			{
				UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(slotView.info);
				StartCoroutine(WaitAndSelectGameSlot(slotView));
				break;
			}
		}
	}

	private IEnumerator WaitAndSelectGameSlot(GameSlotView slotView)
	{
		// Deferred to the end of the frame, so focus is set after this frame's other updates.
		yield return new WaitForEndOfFrame();
		EventSystem.current.SetSelectedGameObject(slotView.gameObject);
	}

	private void GenerateSlots()
	{
		ClearLayout();
		for (int i = 0; i < UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Length; i++)
		{
			// Slot IDs whose GetGameSlot result is null get no view, so the layout only holds
			// slots that resolve to data.
			if (UnitySingleton<GlobalGameManager>.Instance.GetGameSlot(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot[i]) != null)
			{
				GameSlotView slotView = UnityEngine.Object.Instantiate(_slotViewPrefab);
				slotView.transform.SetParent(_slotsLayout.transform);
				slotView.transform.localPosition = Vector3.zero;
				slotView.transform.localScale = Vector3.one;
				slotView.transform.localRotation = Quaternion.identity;
				slotView.info = UnitySingleton<GlobalGameManager>.Instance.GetGameSlot(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot[i]);
				// A click starts a new story game only when the slot's ID is absent from
				// AllGameSlot; for a listed slot this handler does nothing.
				Action onSlotClick = delegate
				{
					if (!UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Contains(slotView.info._id))
					{
						_mainMenu.NewGame();
					}
				};
				slotView._onClick.AddListener(delegate
				{
					onSlotClick();
				});
			}
		}
	}

	public virtual void Update()
	{
		// Input is handled only while the InControl input module is active, no popup is open and
		// the menu is fully open.
		if (EventSystem.current.currentInputModule as InControlInputModule != null && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen() && _menu.CurrentMenuState == UIMenuGroup.MenuState.Open)
		{
			if (UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(true))
			{
				GameSlotView selectedSlotView = _uiScrollingHandler.GetSelected() as GameSlotView;
				if (selectedSlotView != null)
				{
					UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
					selectedSlotView._onClick.Invoke();
				}
			}
			if (UnitySingleton<InputControlManager>.Instance.GUIDeleteWasPressed())
			{
				GameSlotView selectedSlotView = _uiScrollingHandler.GetSelected() as GameSlotView;
				if (selectedSlotView != null)
				{
					UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Delete);
					selectedSlotView._onDeleteClick.Invoke();
				}
			}
			// Debug advance: moves to the level after the saved one, skipping the AVENGER and
			// BERNARD IDs, and wraps to the first level when none follows. A slot with no current
			// level is added to AllGameSlot and starts at the first level.
			if (Tweakables.instance.debugSettings.enableSavesLevelUp && InputManager.ActiveDevice.GetControl(InputControlType.Action4).WasPressed)
			{
				GameSlotView selectedSlotView = _uiScrollingHandler.GetSelected() as GameSlotView;
				if (selectedSlotView != null)
				{
					UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Options);
					LevelDescription levelDescription;
					if (!string.IsNullOrEmpty(selectedSlotView.info._gameData._currentLevel))
					{
						levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels.GetNext(selectedSlotView.info._gameData._currentLevel);
						while (levelDescription != null && (levelDescription.ID == "AVENGER" || levelDescription.ID == "BERNARD"))
						{
							levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels.GetNext(levelDescription.ID);
						}
						if (levelDescription == null)
						{
							levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels.GetFirst();
						}
					}
					else
					{
						UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AddGameSlot(selectedSlotView.info._id);
						levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels.GetFirst();
					}
					// The new level and its start state are saved at once, and the view is
					// refreshed to show them.
					selectedSlotView.info._gameData._currentLevel = levelDescription.ID;
					selectedSlotView.info._gameData._currentGameState = levelDescription.startGameState;
					UnitySingleton<GlobalGameManager>.Instance.Save();
					selectedSlotView.Refresh();
					SaveCheatUsed();
				}
			}
		}
	}

	public void SaveCheatUsed()
	{
		if (this.OnCheat != null)
		{
			this.OnCheat();
		}
	}
}
