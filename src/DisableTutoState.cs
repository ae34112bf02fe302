/*
 * Game state that, on entry, decides whether to show the level or boss tutorial prompt or to skip
 * it, based on the selected level and the tutorial settings. Enter prepares the panel and the skip
 * flag, and the EnableTuto and PlayTuto events can also set skip. Once skip is set, the next
 * Manage call hides the pop-up and returns OutState. Enter also sizes and shows the CachedPreview
 * texture to match Preview, and a coroutine started on leaving hides it two seconds later.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

internal class DisableTutoState : AGameState
{
    private TutoBkPanel _tutoPanel;
    private Ben10GameMode _gm;

    internal override int stateID
    {
        get
        {
            return (int)Ben10GameMode.EBen10State.DisableTuto;
        }
    }

    internal override bool Pausable
    {
        get
        {
            return false;
        }
    }

    internal override void Enter()
    {
        base.Enter();
        // skip is reset on every entry so that a value left over from an earlier visit cannot end
        // this one at once.
        skip = false;

        // On met a jour la ref du tuto pannel
        if(Singleton<JalleTix>.Instance.GameManager.TutorialManager == null)
        {
            // The scene search runs only when the game manager holds no reference, so later
            // entries reuse the stored one.
            Singleton<JalleTix>.Instance.GameManager.TutorialManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
        }

        _gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        _tutoPanel = Singleton<JalleTix>.Instance.UIManager.GetPanel<TutoBkPanel>()[0];
        if(_tutoPanel != null)
        {
            // The boss prompt needs a boss level whose boss tutorial is enabled, and the level
            // prompt needs a non-boss level whose level tutorial is enabled. Any other
            // combination, such as a boss level with the boss tutorial disabled, sets skip.
            if(Singleton<JalleTix>.Instance.GameManager.levelSelected.IsBossFightLevel && !Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsBossTutoDisabled)
            {
                _tutoPanel.CheckWhenLevelStartBoss();
            }
            else if(!Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled && !Singleton<JalleTix>.Instance.GameManager.levelSelected.IsBossFightLevel)
            {
                _tutoPanel.CheckWhenLevelStart();
            }
            else
            {
                skip = true;
            }
        }

		// Copies the Preview texture's height and width so the cached image covers the same area
		// while it is shown.
		cachedPreview = GameObject.Find("CachedPreview");
		cachedPreview.GetComponent<UITexture>().height = GameObject.Find("Preview").GetComponent<UITexture>().height;
		cachedPreview.GetComponent<UITexture>().width = GameObject.Find("Preview").GetComponent<UITexture>().width;
		cachedPreview.GetComponent<UITexture>().enabled = true;
	}

    private bool finish = false;
    private bool skip = false;

    GameObject cachedPreview;

    internal override int Manage()
    {
        // While skip is false, the base state decides the result, so the state waits here until
        // Enter or one of the two event handlers sets it.
        if(skip)
        {
            if(Singleton<JalleTix>.Instance.GameManager.levelSelected.IsBossFightLevel)
                _tutoPanel.HideTutoWidgets(GameData.ETutoID.PopUpBoss, true);
            else
                _tutoPanel.HideTutoWidgets(GameData.ETutoID.PopUp, true);

			// The coroutine hides the cached preview after a two-second wait.
			StartCoroutine (cachedBackground ());
            return OutState.stateID;
        }

        return base.Manage();
    }

    internal override void Exit()
    {
        base.Exit();
    }

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();
        
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.EnableTuto, OnSkipTutorial);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.PlayTuto, OnPlayTutorial);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.EnableTuto, OnSkipTutorial);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.PlayTuto, OnPlayTutorial);
    }

    /// <summary>
    /// Handles EnableTuto: restores a time scale of 1, resets the alien controller, sets the boss
    /// or level tutorial state to true depending on the level, and lets Manage leave.
    /// </summary>
    void OnSkipTutorial(BKEventParameter args)
    {
        Time.timeScale = 1.0f;

        _gm.AlienController.ResetValues();
        if(Singleton<JalleTix>.Instance.GameManager.levelSelected.IsBossFightLevel)
            Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetBossTutorialState(true);
        else
            Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetLevelTutorialState(true);

        skip = true;
    }

    /// <summary>
    /// Handles PlayTuto: restores a time scale of 1 and starts the tutorial manager with "Level" or
    /// "Boss". For a boss level, it first sets the boss tutorial state to false.
    /// </summary>
    void OnPlayTutorial(BKEventParameter args)
    {
        Time.timeScale = 1.0f;

        if(!Singleton<JalleTix>.Instance.GameManager.levelSelected.IsBossFightLevel)
            Singleton<JalleTix>.Instance.GameManager.TutorialManager.Init("Level", false);
        else
        {
            Singleton<JalleTix>.Instance.GameManager.TutorialSettings.SetBossTutorialState(false);
            Singleton<JalleTix>.Instance.GameManager.TutorialManager.Init("Boss", false);
            Debug.Log(Singleton<JalleTix>.Instance.GameManager.TutorialSettings.ToString());
        }
        skip = true;
    }

	private IEnumerator cachedBackground() {
		yield return new WaitForSeconds (2f);

		cachedPreview.GetComponent<UITexture>().enabled = false;
	}
}
