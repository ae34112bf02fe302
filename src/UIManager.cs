/*
 * Tracks UI panels by name as they are loaded from additive scenes, shown and hidden, and queues
 * popups and toasts to display one at a time. A panel moves from _panelsToBeShown to
 * _panelsCurrentlyShown when its PanelShown event arrives. It sits in _panelsToBeHidden from a
 * hide request until its PanelHiden event. State is read from these lists, the load list and the
 * transition delay. A forced switch hides every panel, waits for the last hide event plus a 0.1
 * second delay counted down in Update, then shows the new set. Delays and queued popups advance
 * only when Update is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

internal class UIManager
{
	internal enum UIState
	{
		Idle,
		Transition,
		Loading
	}

	internal FeedbackManager feedbackManager;

	private List<string> _popupScenes = new List<string>();

	/// <summary>
	/// Requests are added at the front and taken from the back, so popups and toasts display in the
	/// order they were requested.
	/// </summary>
	private LinkedList<BKPopupData> _pendingPopupData = new LinkedList<BKPopupData>();

	private LinkedList<BKPopupData> _pendingToastData = new LinkedList<BKPopupData>();

	private BKLoadingScreen _loadingScreen;

	private BKPopup _currentPopup;

	private BKPopup _currentToast;

	private Dictionary<string, BKPopup> _popups = new Dictionary<string, BKPopup>();

	private Dictionary<string, BKPanel> _panels = new Dictionary<string, BKPanel>();

	private List<string> _panelsCurrentlyShown = new List<string>();

	private List<string> _panelsToBeShown = new List<string>();

	private List<string> _panelsToBeHidden = new List<string>();

	private List<string> _panelsToBeLoaded = new List<string>();

	/// <summary>
	/// True during a forced switch until its last shown panel reports in; OnPanelHiden starts the
	/// delay only while it is set.
	/// </summary>
	private bool _forceFade;

	/// <summary>
	/// Panels a switch will show; for a forced switch they wait here until the transition delay
	/// ends.
	/// </summary>
	private List<string> _newPanelsToShow;

	private BKUIRoot _bkUiRoot;

	private float _transitionDelayRemaining;

	internal BKLoadingScreen LoadingScreen
	{
		get
		{
			return _loadingScreen;
		}
	}

	internal GameObject RootGO
	{
		get
		{
			return _bkUiRoot.uiRoot.gameObject;
		}
	}

	internal Vector2 UIRootSize
	{
		get
		{
			return new Vector2(_bkUiRoot.uiRoot.manualWidth, _bkUiRoot.uiRoot.manualHeight);
		}
	}

	internal Camera GuiCamera
	{
		get
		{
			return _bkUiRoot.guiCam;
		}
	}

	internal UIState State
	{
		get
		{
			// Loading takes priority. Idle needs no pending show or hide and an elapsed delay;
			// anything else is Transition.
			if (_panelsToBeLoaded.Count != 0)
			{
				return UIState.Loading;
			}
			if (_panelsToBeHidden.Count == 0 && _panelsToBeShown.Count == 0 && _transitionDelayRemaining <= 0f)
			{
				return UIState.Idle;
			}
			return UIState.Transition;
		}
	}

	internal UIManager()
	{
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PanelShown, OnPanelShown);
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PanelHiden, OnPanelHiden);
		foreach (string popupScene in _popupScenes)
		{
			LoadMenuLevel(popupScene);
		}
	}

	private void OnDestroy()
	{
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PanelShown, OnPanelShown);
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PanelHiden, OnPanelHiden);
	}

	internal void Update()
	{
		if (_transitionDelayRemaining > 0f)
		{
			_transitionDelayRemaining -= Time.deltaTime;
			if (_transitionDelayRemaining <= 0f)
			{
				// Runs once, on the frame the countdown crosses zero.
				ShowPanels(_newPanelsToShow);
			}
		}
		if (_currentToast == null && _pendingToastData.Count > 0)
		{
			BKPopupData value = _pendingToastData.Last.Value;
			DisplayToast(value);
			_pendingToastData.RemoveLast();
		}
		if (_currentPopup == null && _pendingPopupData.Count > 0)
		{
			BKPopupData value2 = _pendingPopupData.Last.Value;
			// Popups, unlike toasts, wait until a game mode exists and its current state allows
			// popups; until then the request stays queued.
			if (Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>() && Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>().GetCurrentState().CanDisplayPopups)
			{
				DisplayPopup(value2);
				_pendingPopupData.RemoveLast();
			}
		}
	}

	internal void RegisterLoadingScreen(BKLoadingScreen a_panel)
	{
		_loadingScreen = a_panel;
	}

	internal void UnregisterLoadingScreen()
	{
		_loadingScreen = null;
	}

	internal void ClearPanels()
	{
		foreach (BKPanel value in _panels.Values)
		{
			UnityEngine.Object.Destroy(value.gameObject);
		}
		_panels.Clear();
		_panelsCurrentlyShown.Clear();
		_panelsToBeLoaded.Clear();
		_panelsToBeHidden.Clear();
		_panelsToBeShown.Clear();
	}

	internal void RequestLoadOfPanels(List<string> a_panelsToLoad)
	{
		// Iterates a copy because matching "None" entries are removed from the caller's own list.
		foreach (string item in new List<string>(a_panelsToLoad))
		{
			if (item.Equals("None"))
			{
				a_panelsToLoad.Remove(item);
			}
		}
		// The HashSet drops duplicate names; its enumeration order is not guaranteed, so the load
		// order may differ from the request.
		a_panelsToLoad = new List<string>(new HashSet<string>(a_panelsToLoad));
		_panelsToBeLoaded = a_panelsToLoad;
		if (_panelsToBeLoaded.Count > 0)
		{
			LoadRequiredPanels(_panelsToBeLoaded);
		}
		else
		{
			// With nothing to load, completion is signalled at once so listeners are not left
			// waiting.
			Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.UILoadingComplete);
		}
	}

	private void LoadRequiredPanels(List<string> a_requiredPanels)
	{
		foreach (string item in _panelsToBeLoaded)
		{
			// Scenes load asynchronously and additively; the request is complete only once
			// AddToPanelList has taken every name off _panelsToBeLoaded.
			LoadMenuLevel(item);
		}
	}

	/// <summary>
	/// Only panels that were requested and not yet registered are accepted; others are ignored, so
	/// a scene loaded outside a request adds nothing, and a second copy of a registered panel is
	/// destroyed.
	/// </summary>
	internal void AddToPanelList(BKPanel a_panelToAdd)
	{
		if (_panels.ContainsKey(a_panelToAdd.name))
		{
			if (_panels[a_panelToAdd.name] != a_panelToAdd)
			{
				UnityEngine.Object.Destroy(a_panelToAdd.gameObject);
			}
			// A duplicate of an already registered panel still counts towards completing the
			// current load request.
			if (_panelsToBeLoaded.Remove(a_panelToAdd.name) && _panelsToBeLoaded.Count == 0)
			{
				Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.UILoadingComplete);
			}
			return;
		}
		if (!_panelsToBeLoaded.Contains(a_panelToAdd.name))
		{
			return;
		}
		_panelsToBeLoaded.Remove(a_panelToAdd.name);
		GameObject gameObject = a_panelToAdd.gameObject;
		// Parents the panel under the UI root with a zeroed local transform and the root's layer,
		// then keeps it inactive until it is shown.
		gameObject.transform.parent = RootGO.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.layer = RootGO.layer;
		_panels.Add(a_panelToAdd.name, a_panelToAdd);
		gameObject.SetActive(false);
		if (_panelsToBeLoaded.Count == 0)
		{
			Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.UILoadingComplete);
		}
	}

	internal void RegisterPopup(BKPopup a_popup)
	{
		// The first popup registered under a name wins; later ones with the same name are left as
		// they are.
		if (!_popups.ContainsKey(a_popup.name))
		{
			GameObject gameObject = a_popup.gameObject;
			gameObject.transform.parent = RootGO.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.layer = RootGO.layer;
			_popups.Add(a_popup.name, a_popup);
			gameObject.SetActive(false);
		}
	}

	internal void SetUIRoot(BKUIRoot a_root)
	{
		_bkUiRoot = a_root;
	}

	private void LoadMenuLevel(string LevelName)
	{
		SceneManager.LoadSceneAsync(LevelName, LoadSceneMode.Additive);
	}

	internal void SwitchToPanels(List<string> a_panelNames, bool a_forceFade)
	{
		_forceFade = a_forceFade;
		_newPanelsToShow = new List<string>();
		// A forced switch shows nothing yet: it hides everything. If no hide is pending, it starts
		// the 0.1 second delay directly, since no PanelHiden event will arrive to start it.
		if (_forceFade)
		{
			foreach (string a_panelName in a_panelNames)
			{
				if (!a_panelName.Equals("None"))
				{
					_newPanelsToShow.Add(a_panelName);
				}
			}
			if (!HideAllPanels())
			{
				_transitionDelayRemaining = 0.1f;
			}
			return;
		}
		// Non-forced: shows requested names not already shown or pending, and hides shown or
		// pending panels missing from the request. With [A, B] shown and [B, C] requested, C is
		// shown and A is hidden.
		foreach (string a_panelName2 in a_panelNames)
		{
			if (!a_panelName2.Equals("None"))
			{
				if (!_panelsCurrentlyShown.Contains(a_panelName2) && !_panelsToBeShown.Contains(a_panelName2))
				{
					_newPanelsToShow.Add(a_panelName2);
				}
			}
		}
		List<string> list = new List<string>();
		foreach (string item in _panelsCurrentlyShown)
		{
			if (!a_panelNames.Contains(item))
			{
				list.Add(item);
			}
		}
		foreach (string item2 in _panelsToBeShown)
		{
			if (!a_panelNames.Contains(item2))
			{
				list.Add(item2);
			}
		}
		ShowPanels(_newPanelsToShow);
		HidePanels(list);
	}

	internal BKPanel RequestPanelAdditive(string panelName)
	{
		if (panelName.Equals("None"))
		{
			return null;
		}
		BKPanel panel = GetPanel(panelName);
		AddToPanelToBeShown(panel);
		// Show is called even when the panel was already shown or pending; AddToPanelToBeShown
		// then leaves the lists unchanged.
		panel.Show();
		return panel;
	}

	internal BKPanel RequestPanelExclusive(string panelName)
	{
		if (panelName.Equals("None"))
		{
			return null;
		}
		// A panel not yet shown or pending is shown after everything is hidden; otherwise only the
		// other panels are hidden and this one is left as it is.
		if (!_panelsCurrentlyShown.Contains(panelName) && !_panelsToBeShown.Contains(panelName))
		{
			HideAllPanels();
			return RequestPanelAdditive(panelName);
		}
		List<string> list = new List<string>();
		foreach (string item in _panelsCurrentlyShown)
		{
			if (!item.Equals(panelName))
			{
				list.Add(item);
			}
		}
		foreach (string item2 in _panelsToBeShown)
		{
			if (!item2.Equals(panelName))
			{
				list.Add(item2);
			}
		}
		HidePanels(list);
		return GetPanel(panelName);
	}

	private void ShowPanels(List<string> a_panelNames)
	{
		foreach (string a_panelName in a_panelNames)
		{
			AddToPanelToBeShown(GetPanel(a_panelName));
		}
		// Show is called on every pending panel, not only on the names passed in; a copy is
		// iterated so the list may change during the calls.
		List<string> list = new List<string>(_panelsToBeShown);
		foreach (string item in list)
		{
			GetPanel(item).Show();
		}
	}

	private BKPanel AddToPanelToBeShown(BKPanel panel)
	{
		if (!panel)
		{
			return null;
		}
		if (panel.name.Equals("None"))
		{
			return null;
		}
		if (!_panels.ContainsKey(panel.name))
		{
			return null;
		}
		// A show request cancels a pending hide of the same panel.
		if (_panelsToBeHidden.Contains(panel.name))
		{
			_panelsToBeHidden.Remove(panel.name);
		}
		// Returns null and adds nothing for panels already shown or pending; only a newly added
		// panel is returned.
		if (_panelsCurrentlyShown.Contains(panel.name))
		{
			return null;
		}
		if (_panelsToBeShown.Contains(panel.name))
		{
			return null;
		}
		_panelsToBeShown.Add(panel.name);
		return panel;
	}

	internal void HideSpecificPanel(string a_panelName)
	{
		// The indexer throws KeyNotFoundException for a name that was never registered, unlike
		// GetPanel, which returns null.
		BKPanel panel = _panels[a_panelName];
		AddToPanelToBeHidden(panel);
		panel.Hide();
	}

	internal bool HideAllPanels()
	{
		List<string> list = new List<string>();
		foreach (string item in _panelsCurrentlyShown)
		{
			list.Add(item);
		}
		foreach (string item2 in _panelsToBeShown)
		{
			list.Add(item2);
		}
		foreach (string item3 in list)
		{
			AddToPanelToBeHidden(GetPanel(item3));
		}
		List<string> list2 = new List<string>(_panelsToBeHidden);
		foreach (string item4 in list2)
		{
			GetPanel(item4).Hide();
		}
		// True if any hide is pending, including ones requested before this call; a forced switch
		// relies on this to know whether a PanelHiden event is coming.
		return list2.Count > 0;
	}

	private void HidePanels(List<string> a_panelsToHide)
	{
		foreach (string a_panelName in a_panelsToHide)
		{
			AddToPanelToBeHidden(GetPanel(a_panelName));
		}
		List<string> list = new List<string>(_panelsToBeHidden);
		foreach (string item in list)
		{
			GetPanel(item).Hide();
		}
	}

	private BKPanel AddToPanelToBeHidden(BKPanel panel)
	{
		if (!panel)
		{
			return null;
		}
		if (panel.name.Equals("None"))
		{
			return null;
		}
		if (!_panels.ContainsKey(panel.name))
		{
			return null;
		}
		if (_panelsToBeHidden.Contains(panel.name))
		{
			return null;
		}
		// Only panels shown or on their way to being shown can be hidden; the name moves out of
		// both lists into _panelsToBeHidden.
		if (!_panelsCurrentlyShown.Contains(panel.name) && !_panelsToBeShown.Contains(panel.name))
		{
			return null;
		}
		if (_panelsToBeShown.Contains(panel.name))
		{
			_panelsToBeShown.Remove(panel.name);
		}
		if (_panelsCurrentlyShown.Contains(panel.name))
		{
			_panelsCurrentlyShown.Remove(panel.name);
		}
		_panelsToBeHidden.Add(panel.name);
		return panel;
	}

	internal void RequestPopup(BKPopupData a_popupData)
	{
		if (a_popupData.type == EPopupType.Toast)
		{
			_pendingToastData.AddFirst(a_popupData);
		}
		else
		{
			_pendingPopupData.AddFirst(a_popupData);
		}
	}

	private void DisplayToast(BKPopupData a_data)
	{
		_currentToast = _popups[a_data.popupName];
		_currentToast.SetContent(a_data);
		_currentToast.Show();
	}

	private void DisplayPopup(BKPopupData a_data)
	{
		_currentPopup = _popups[a_data.popupName];
		_currentPopup.SetContent(a_data);
		_currentPopup.Show();
	}

	internal void HideCurrentPopup()
	{
		// _currentPopup is cleared only when the popup's hide event arrives, so the next queued
		// popup waits for that.
		_currentPopup.Hide();
	}

	internal void ClearPendingPopupsList()
	{
		// Clears queued popups only; queued toasts and the popup on screen are kept.
		_pendingPopupData.Clear();
	}

	internal List<T> GetPanel<T>() where T : BKPanel
	{
		List<T> list = null;
		foreach (BKPanel value in _panels.Values)
		{
			// Matches the exact type only, so subclasses of T are skipped; GetPanelLenient below
			// includes them. Both return null, not an empty list, when nothing matches.
			if (value.GetType() == typeof(T))
			{
				if (list == null)
				{
					list = new List<T>();
				}
				list.Add(value as T);
			}
		}
		return list;
	}

	internal List<T> GetPanelLenient<T>() where T : BKPanel
	{
		List<T> list = null;
		foreach (BKPanel value in _panels.Values)
		{
			if (value is T)
			{
				if (list == null)
				{
					list = new List<T>();
				}
				list.Add(value as T);
			}
		}
		return list;
	}

	internal BKPanel GetPanel(string a_panelName)
	{
		if (_panels.ContainsKey(a_panelName))
		{
			return _panels[a_panelName];
		}
		return null;
	}

	internal void OnPanelShown(BKEventParameter args)
	{
		// Popups report through the same event but are not tracked as panels.
		if (args.sender is BKPopup)
		{
			return;
		}
		if (_panelsToBeShown.Contains(args.strArgs))
		{
			_panelsToBeShown.Remove(args.strArgs);
			_panelsCurrentlyShown.Add(args.strArgs);
			if (_panelsToBeShown.Count == 0 && _forceFade)
			{
				_forceFade = false;
			}
		}
	}

	internal void OnPanelHiden(BKEventParameter args)
	{
		// ToastPopup is tested before BKPopup, so a toast's hide frees only the toast slot.
		if (args.sender is ToastPopup)
		{
			_currentToast = null;
			return;
		}
		if (args.sender is BKPopup)
		{
			_currentPopup = null;
			return;
		}
		if (_panelsToBeHidden.Contains(args.strArgs))
		{
			_panelsToBeHidden.Remove(args.strArgs);
			if (_panelsToBeHidden.Count == 0 && _forceFade)
			{
				// The last hide of a forced switch starts the delay; when Update counts it down,
				// the new panels are shown.
				_transitionDelayRemaining = 0.1f;
			}
		}
	}
}
