/*
 * Menu panel for picking an alien. An AlienSelection event carries the alien's name, which becomes
 * a localized label and an alien type, and that type's data is stored as the game manager's
 * CurrentAlienData. From that data the panel sets the background sprite, spawns a background
 * effect object and shows the Spine indicator with the alien's skeleton. It enables the Omnitrix
 * button, or dims and disables it when the character is locked. The effect object is destroyed on
 * hide and respawned on show if an alien is already chosen.
 */
using UnityEngine;
using Spine.Unity;

internal class AlienSelectionPanel : BKMenuPanel
{
	//indicateur de selection
	[SerializeField]
	private SkeletonAnimation _alienSelected;

	[SerializeField]
	private UILocalize _uiLocalization;

	//utilisation gameplay
	[SerializeField]
	private SwitchButton[] _lockedUIAlien;
	[SerializeField]
	private BKButton _Omnitrix;

	[SerializeField]
	private TutoHandSelection _tutoSelectionAlien;
	[SerializeField]
	private UISprite _background;

	private MainMenuGameMode _currentGameMode;
	private Ben10GameManager _ben10GameManager;

	private GameObject BGFX;

	protected override void Awake()
	{
		base.Awake();

		// Cached once here; SetCurrentAlien and PlayShowTransition read CurrentAlienData through
		// this reference.
		_ben10GameManager = Singleton<JalleTix>.Instance.GameManager;
		_currentGameMode = _ben10GameManager.GetCurrentGameMode<MainMenuGameMode>();

		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.AlienSelection, AlienSelection);

		_Omnitrix.enabled = false;
		// Clearing the chosen alien here means PlayShowTransition spawns no background effect
		// until a selection is made.
		Singleton<JalleTix>.Instance.GameManager.CurrentAlienData = null;
		_alienSelected.gameObject.SetActive(false);
		_uiLocalization.transform.parent.gameObject.SetActive(false);
		_background.gameObject.SetActive(false);

		unlockUIAlien();

	}

	private void Start()
	{
		_tutoSelectionAlien.init();
	}
	
	private void OnDestroy()
	{
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.AlienSelection, AlienSelection);
	}

	private void OnDisable()
	{
		_tutoSelectionAlien.disableTuto();
	}

	protected override void PlayShowTransition()
	{
		base.PlayShowTransition();

		// Respawns the effect for an alien chosen earlier, since PlayHideTransition destroys it.
		if (Singleton<JalleTix>.Instance.GameManager.CurrentAlienData != null)
		{
			BGFX =  Instantiate(_ben10GameManager.CurrentAlienData._alienBackgroundFX);
		}
	}

	protected override void PlayHideTransition()
	{
		base.PlayHideTransition();

		if(BGFX != null)
		{
			Destroy(BGFX);
		}
	}

	public void AlienSelection(BKEventParameter alienType)
	{
        _tutoSelectionAlien.play();
        // Example: strArgs "HEATBLAST" gives the key "MENU_HEATBLAST_NAME".
        _uiLocalization.key = string.Format("MENU_{0}_NAME", alienType.strArgs);
		_uiLocalization.value = Localization.Get(_uiLocalization.key);
		_uiLocalization.transform.parent.gameObject.SetActive(true);
		GameData.AlienType _alienSelectedType = GameData.AlienType.None;

		switch(alienType.strArgs)
		{
			case "FOURARMS":
				_alienSelectedType = GameData.AlienType.FourArms;
				break;
			case "HEATBLAST":
				_alienSelectedType = GameData.AlienType.Heatblast;
				break;
			case "WILDVINE":
				_alienSelectedType = GameData.AlienType.Wildvine;
				break;
			case "DIAMONDHEAD":
				_alienSelectedType = GameData.AlienType.DiamondHead;
				break;
			case "OVERFLOW":
				_alienSelectedType = GameData.AlienType.OverFlow;
				break;
			// Unknown names hide the indicator, but SetCurrentAlien still runs with AlienType.None
			// and shows the indicator again in either branch.
			default:
				_alienSelected.gameObject.SetActive(false);
				break;
		}
        
		SetCurrentAlien(_alienSelectedType);
		Debug.Log(Singleton<JalleTix>.Instance.GameManager.GetCurrentAlienType());
	}

	private void SetCurrentAlien(GameData.AlienType alienType)
	{
		Debug.Log("<b>AlienSelectionPanel</b> SetCurrentAlien to " + alienType);
		_ben10GameManager.CurrentAlienData = _ben10GameManager.aliensData.GetAlienData(alienType);
		_background.spriteName = _ben10GameManager.CurrentAlienData._alienBackground;
		_background.gameObject.SetActive(true);

		// Only one effect object is kept: the previous one is destroyed before the new alien's
		// effect is instantiated.
		if(BGFX != null)
		{
			Destroy(BGFX);
		}
		BGFX =  Instantiate(_ben10GameManager.CurrentAlienData._alienBackgroundFX);

		// A locked character dims the Omnitrix sprite to 40% alpha and disables the button, and
		// sets the label's key and value to the "MENU_LOCK" text in place of the alien's name.
		if (_ben10GameManager.CharacterIsLocked())
		{
			Color c = _Omnitrix.GetComponentInChildren<UISprite>().color;
			c.a = 0.4f;
			_Omnitrix.GetComponentInChildren<UISprite>().color = c;

			_Omnitrix.enabled = false;
			_alienSelected.gameObject.SetActive(true);
			_uiLocalization.key = "MENU_LOCK";
            _uiLocalization.value = Localization.Get(_uiLocalization.key);
		}
		else
		{
			Color c = _Omnitrix.GetComponentInChildren<UISprite>().color;
			c.a = 1f;
			_Omnitrix.GetComponentInChildren<UISprite>().color = c;

			_Omnitrix.enabled = true;
			_alienSelected.gameObject.SetActive(true);
		}

		// The skeleton asset is swapped and the animation is re-initialized with overwrite, so the
		// indicator shows the new alien, mirrored horizontally.
		_alienSelected.skeletonDataAsset = _ben10GameManager.GetCharacterSkeletonData();
		_alienSelected.Initialize(true);
		_alienSelected.Skeleton.FlipX = true;
	}

	/// <summary>
	/// Button slots are bound by fixed index: 0 FourArms, 1 DiamondHead, 2 OverFlow, 3 Wildvine, 4
	/// Heatblast. The serialized array therefore needs at least five entries in that order.
	/// </summary>
	private void unlockUIAlien()
	{
		_lockedUIAlien[0].setLock(_ben10GameManager.aliensData.GetAlienData(GameData.AlienType.FourArms).IsLocked);
		_lockedUIAlien[1].setLock(_ben10GameManager.aliensData.GetAlienData(GameData.AlienType.DiamondHead).IsLocked);
		_lockedUIAlien[2].setLock(_ben10GameManager.aliensData.GetAlienData(GameData.AlienType.OverFlow).IsLocked);
		_lockedUIAlien[3].setLock(_ben10GameManager.aliensData.GetAlienData(GameData.AlienType.Wildvine).IsLocked);
		_lockedUIAlien[4].setLock(_ben10GameManager.aliensData.GetAlienData(GameData.AlienType.Heatblast).IsLocked);
	}
}
