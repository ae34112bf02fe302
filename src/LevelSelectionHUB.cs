/*
 * Menu state for choosing a level. It remembers a chosen level only if the game manager's
 * lockedLevels lists it as unlocked. On Play it configures the game manager (selected level,
 * tutorial flags, exit game mode name) and sets nextMenu. Manage consumes that flag on its next
 * call and returns the out state's ID once. Exit hides the high score panel of the first
 * LevelSelectionPanel.
 */
using UnityEngine;

class LevelSelectionHUB : BKMenuState
{
    internal override int stateID
    {
        get
        {
            return (int) EMenuStateID.LevelSelection;
        }
    }

    MainMenuGameMode currentGameMode;
    bool nextMenu;
    /// <summary>
    /// Empty means nothing has been chosen, and Play is ignored until a valid selection exists.
    /// </summary>
    string levelSelected = string.Empty;

    #region State Transition Methods

    internal override int Manage()
    {
        if (nextMenu)
        {
            // Cleared before returning so the transition is requested only once.
            nextMenu = false;
            return OutState.stateID;
        }

        return base.Manage();
    }

    internal override void Enter()
    {
        base.Enter();

        currentGameMode = JalleTix.Instance.GameManager.GetCurrentGameMode<MainMenuGameMode>();
    }

    internal override void Exit()
    {
        JalleTix.Instance.UIManager.GetPanel<LevelSelectionPanel>()[0].tutoHandSelectionLevel.panelHighScore.SetActive(false);
        base.Exit();
    }
    #endregion

    #region Registering System Methods

    protected override void RegisterForEvents()
    {
        base.RegisterForEvents();

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.LevelSelected, OnLevelSelected);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.Play, OnPlayButtonPressed);
    }

    protected override void UnregisterForEvents()
    {
        base.UnregisterForEvents();

        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.LevelSelected, OnLevelSelected);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.Play, OnPlayButtonPressed);
    }

    #endregion

    #region Event Callback Methods

    void OnLevelSelected(BKEventParameter args)
    {
        // A name that is not found, or that is locked, is ignored and leaves any earlier selection
        // in place.
        for (int i = 0; i < JalleTix.Instance.GameManager.lockedLevels.Length; i++)
        {
            if (JalleTix.Instance.GameManager.lockedLevels[i].locked == false)
            {
                if (args.strArgs == JalleTix.Instance.GameManager.lockedLevels[i].name)
                {
                    levelSelected = args.strArgs;
                    JalleTix.Instance.AudioManager.Play2DSound("SFX_LevelSelected");
                    return;
                }
            }
        }
    }

    void OnPlayButtonPressed(BKEventParameter args)
    {
        if (levelSelected != string.Empty)
        {
            // "BonusLevel" skips level setup and routes to MemoryGameMode instead.
            if (!levelSelected.Equals("BonusLevel"))
            {
				JalleTix.Instance.GameManager.SetLevelSelected(levelSelected);
                JalleTix.Instance.GameManager.displayTutoHandPanel = false;

                // The setters take a disabled flag, which LevelSelectionPanel toggles with the
                // negation of IsBossTutoDisabled or IsLevelTutoDisabled. So "tuto" enables both
                // tutorials for a boss-fight level and only the level tutorial otherwise.
                if (args.strArgs == "tuto")
                {
                    if (JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel)
                    {
                        JalleTix.Instance.GameManager.TutorialSettings.SetBossTutorialState(false);
                        JalleTix.Instance.GameManager.TutorialSettings.SetLevelTutorialState(false);
                    }
                    else
                    {
                        JalleTix.Instance.GameManager.TutorialSettings.SetLevelTutorialState(false);
                        JalleTix.Instance.GameManager.TutorialSettings.SetBossTutorialState(true);
                    }

                    JalleTix.Instance.GameManager.isATutoLevel = true;
                }
                else
                {
                    JalleTix.Instance.GameManager.TutorialSettings.SetBossTutorialState(true);
                    JalleTix.Instance.GameManager.TutorialSettings.SetLevelTutorialState(true);

                    JalleTix.Instance.GameManager.isATutoLevel = false;
                }
                // Only boss levels rename the exit game mode here; for other levels the exit state
                // keeps the name it already had.
                if (JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel)
                {
                    JalleTix.Instance.GameManager.GetCurrentGameMode<MainMenuGameMode>().ExitState.GameModeName = "Ben10BossGameMode";
                }
                nextMenu = true;
            }
            else
            {
                JalleTix.Instance.GameManager.GetCurrentGameMode<MainMenuGameMode>().ExitState.GameModeName = "MemoryGameMode";
                nextMenu = true;
            }
        }
    }
    #endregion
}
