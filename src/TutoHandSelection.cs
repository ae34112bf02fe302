/*
 * Moves a hand pointer through a list of target transforms in a menu scene, one target per
 * confirmation click, and records in the current profile that the scene's hand tutorial is
 * finished. Awake reads the profile and leaves the object inactive; init activates it when the
 * game manager's display flag is set or when forced, play reparents the hand to the next target
 * and tweens it into place, and ConfirmedOnClick opens the next step. disableTuto hides everything
 * and saves once all targets have been visited.
 */
using UnityEngine;

class TutoHandSelection : MonoBehaviour
{
    /// <summary>
    /// Selects which profile flag loadProfil reads and saveInProfil writes, and whether the
    /// level-selection extras in play apply.
    /// </summary>
    public enum SceneName
    {
        AlienSelection,
        LevelSelection,
        Mainmenu
    }

    [SerializeField]
    internal GameObject panelHighScore;
    [SerializeField]
    private Transform[] targets;
    /// <summary>
    /// Offset from each target, used as the tween's end position after the hand is reparented.
    /// </summary>
    [SerializeField]
    private float marginH;
    [SerializeField]
    private float marginV;
    [SerializeField]
    private GameObject[] elementToHide;

    /// <summary>
    /// Index of the next target; play advances it, so it equals the number of targets already
    /// visited.
    /// </summary>
    private int step = 0;
    private bool isInit;
    private Ben10Profil profil;
    [SerializeField]
    private bool isFirstTime = true;

    [SerializeField]
    private SceneName sceneName = SceneName.Mainmenu;

    /// <summary>
    /// Gate that lets one play step through; play closes it and ConfirmedOnClick opens it again.
    /// </summary>
    private bool canContinue = true;

    protected void Awake()
    {
        // The cast requires the current profile to be of this game's profile type.
        profil = (Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile();
        loadProfil();
        if (panelHighScore != null)
        {
            panelHighScore.SetActive(false);
        }

        // isInit is only true here if loadProfil found the tutorial finished, and that path
        // already deactivated the object, so after Awake the object is inactive in both cases.
        if (!isInit)
            gameObject.SetActive(false);
    }

    internal void init(bool forceInit = false)
    {
        // forceInit skips both the already-initialised check and the game manager flag, and resets
        // the step so the sequence replays from the first target.
        if ((!isInit && Singleton<JalleTix>.Instance.GameManager.displayTutoHandPanel) || forceInit)
        {
            step = 0;
            isFirstTime = true;
            isInit = true;
            gameObject.SetActive(true);
            if (elementToHide != null && elementToHide.Length > 0)
            {
                foreach (GameObject gameObj in elementToHide)
                {
                    gameObj.SetActive(false);
                }
            }
        }
    }

    internal void disableTuto()
    {
        // Requires every target to have been visited; with three targets, step must have reached
        // 3. The finished state from disableTutoAlreadyDo fails the isFirstTime check, and this
        // method clears isFirstTime itself, so the profile is saved at most once per run.
        if (isFirstTime && step >= targets.Length && isInit)
        {
            isFirstTime = false;
            gameObject.SetActive(false);
            if (panelHighScore != null)
            {
                panelHighScore.SetActive(false);
            }
            saveInProfil();
        }
    }

    internal void play(bool forcePlay = false)
    {
        if (canContinue && step < targets.Length)
        {
            if (panelHighScore != null)
            {
                // On level selection the high score panel only shows for the first target of a
                // first run; every other step hides it.
                if (sceneName == SceneName.LevelSelection && step == 0 && isFirstTime &&
                  Singleton<JalleTix>.Instance.GameManager.displayTutoHandPanel)
                {
                    panelHighScore.SetActive(true);
                }
                else
                {
                    panelHighScore.SetActive(false);
                }

                if (sceneName == SceneName.LevelSelection && step == 1 && isFirstTime &&
                  Singleton<JalleTix>.Instance.GameManager.displayTutoHandPanel)
                {
                    // The second step shows the first hidden element again, so elementToHide needs
                    // at least one entry in this case.
                    elementToHide[0].SetActive(true);
                }
            }
            Vector3 margin = new Vector3(marginH, marginV, 0);
            // Reparenting first makes the tween's end position a margin relative to the new
            // target.
            this.transform.parent = targets[step];
            TweenPosition.Begin(gameObject, 1f, margin).delay = 0;

            // Blocks further steps until ConfirmedOnClick.
            canContinue = false;
            step++;
        }
        else
        {
            // With no targets left, the gate stays closed, so later clicks do nothing.
            canContinue = false;
        }
    }

    public void ConfirmedOnClick()
    {
        if (panelHighScore != null)
            panelHighScore.SetActive(false);
        canContinue = true;
        this.play();
    }

    private void saveInProfil()
    {
        switch (sceneName)
        {
            case SceneName.AlienSelection:
                profil.tutoSelectionAlienIsDown = true;
                break;
            case SceneName.LevelSelection:
                profil.tutoSelectionLVLIsDown = true;
                break;
            case SceneName.Mainmenu:
                profil.tutoSelectionMainMenuIsDown = true;
                break;
        }
        Singleton<JalleTix>.Instance.ProfileManager.Save();
    }

    private void loadProfil()
    {
        switch (sceneName)
        {
            case SceneName.AlienSelection:
                if (profil.tutoSelectionAlienIsDown)
                    disableTutoAlreadyDo();
                break;
            case SceneName.LevelSelection:
                if (profil.tutoSelectionLVLIsDown)
                    disableTutoAlreadyDo();
                break;
            case SceneName.Mainmenu:
                if (profil.tutoSelectionMainMenuIsDown)
                    disableTutoAlreadyDo();
                break;
        }
    }

    private void disableTutoAlreadyDo()
    {
        isFirstTime = false;
        isInit = true;
        // One past the target count, so the step check in play fails.
        step = targets.Length + 1;
        canContinue = false;
        gameObject.SetActive(false);
    }
}
