/*
 * Sets up the main menu's tutorial hand and particle object. On Awake and on each enable, manageUI
 * initialises the tutorial without animation and hides the tutorial group objects during the
 * first-time level tutorial. In that case OnEnable then starts the animated tutorial. The particle
 * object is looked up by name until it is found, and it is switched on and off with the panel.
 */
using UnityEngine;

internal class MainMenuPanel : BKMenuPanel
{
    [SerializeField]
    private TutoHandSelection tutoMainMenu;

    public GameObject[] tutoGroup;

    private GameObject particule;

    /// <summary>
    /// Refreshed from the tutorial settings in manageUI, which OnEnable calls before reading it.
    /// </summary>
    private bool isFirstTime = true;

    public MainMenuPanel()
    {
    }

	// Use this for initialization
	protected override void Awake ()
    {
        base.Awake();
        manageUI();
    }

    private void OnEnable()
    {
        manageUI();
        if (isFirstTime)
        {
            tutoMainMenu.init(true);
        }
        if (particule == null)
        {
            particule = GameObject.Find("MainMenuParticule");
        }
        if (particule != null)
        {
            particule.SetActive(true);
        }
    }

    private void OnDisable()
    {
        tutoMainMenu.disableTuto();
        if (particule != null)
        {
            particule.SetActive(false);
        }
    }

    private void manageUI()
    {
        bool isActive;

        isActive = !JalleTix.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled;
        //No anim , just UI
        tutoMainMenu.init(false);

        isActive = !JalleTix.Instance.GameManager.TutorialSettings.IsBossTutoDisabled;

        isFirstTime = JalleTix.Instance.GameManager.TutorialSettings.IsFirstTimeLevelTuto;
        if (isFirstTime)
        {
            foreach (GameObject item in tutoGroup)
            {
                item.SetActive(false);
            }
        }
    }
	
}
