/*
 * Level selection screen. Awake links each LockableButton to the game manager's lock data by
 * matching names. Each time the panel is enabled, it pulses unlocked buttons, shows their stars,
 * dims the play button and listens for LevelSelected and EnableTuto events. Selecting a level
 * enlarges and tints the matching button, shows its high score, and brightens the play button and
 * animates it. Buttons and ButtonsTween are parallel arrays read with the same index.
 */
using System;
using UnityEngine;
using Spine.Unity;

class LevelSelectionPanel : BKMenuPanel
{
	private MainMenuGameMode currentGameMode;

	/// <summary>
	/// vector1 is the resting scale and vector15 the selected scale. When from equals to, the tween
	/// holds a steady size.
	/// </summary>
	Vector3 vector1 = new Vector3(1f, 1f, 1f);
	Vector3 vector15 = new Vector3(1.25f, 1.25f, 1.25f);

	public LockableButton[] Buttons;

	public TweenScale[] ButtonsTween;
	public Color SelectedButtonCollor;
	private Color BaseBoutonColor;

	public TutoHandSelection tutoHandSelectionLevel;

    public TweenScale playButtonTween;
    public UILabel labelHighScore;
    public SkeletonAnimation _alienSelected;

    Ben10GameManager gameManager;

    /// <summary>
    /// Star counts per button index, used in OnEnable. There must be an entry at every index that
    /// holds an unlocked button.
    /// </summary>
    int[] starsLevel;

	protected override void Awake()
    {
        base.Awake();
        gameManager = JalleTix.Instance.GameManager;
		currentGameMode = gameManager.GetCurrentGameMode<MainMenuGameMode>();

		if(tutoHandSelectionLevel!=null)
			tutoHandSelectionLevel.init(false);

		Init();
		// The first button's scale tween is turned off, and its sprite colour is then read as the
		// base colour for all buttons. base.Awake has parked the panel inactive, hence includeInactive.
		Buttons[0].GetComponentInChildren<TweenScale>(true).enabled = false;
        if(playButtonTween != null)
            playButtonTween.enabled = false;
        
        BaseBoutonColor = Buttons[0].GetComponentInChildren<UISprite>(true).color;
	}

    void OnDisable()
    {
        if(tutoHandSelectionLevel != null)
            tutoHandSelectionLevel.disableTuto();
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.LevelSelected, LevelSelected);
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.EnableTuto, OnTutoButtonPressed);
    }

    void OnEnable()
    {
        if (tutoHandSelectionLevel != null)
            tutoHandSelectionLevel.init(false);

        starsLevel = gameManager.getStartsForLevels();

        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.LevelSelected, LevelSelected);
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.EnableTuto, OnTutoButtonPressed);

		for (int i =0; i<Buttons.Length;i++)
		{
			if(Buttons[i].Locked)
			{
				ButtonsTween[i].from = vector1;
				ButtonsTween[i].to = vector1;
				ButtonsTween[i].enabled = false;
			}
			else
			{
				// Unlocked buttons pulse between 0.85 and 1.1 scale.
				ButtonsTween[i].from = new Vector3(0.85f,0.85f,0.85f);
				ButtonsTween[i].to = new Vector3(1.1f,1.1f,1.1f);
				ButtonsTween[i].enabled = true;
				ButtonsTween[i].PlayForward();
                Buttons[i].SetStar(starsLevel[i]);
			}
		}

        // An alpha of 0.7 dims the play button until a level is selected, and LevelSelected
        // restores it to 1.
        playButtonTween.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.7f);
        labelHighScore.transform.parent.gameObject.SetActive(false);
        SetCurrentAlien();
        playButtonTween.enabled = false;
    }

    private void SetCurrentAlien()
    {
        _alienSelected.skeletonDataAsset = gameManager.GetCharacterSkeletonData();
        _alienSelected.Initialize(true);
        _alienSelected.Skeleton.FlipX = false;
    }

	private void LevelSelected(BKEventParameter args)
	{	
        for(int i =0; i<Buttons.Length;i++)
		{
			// Matches on the button's strArg. The BonusLevel button is enlarged but keeps its
			// current colour.
			if(Buttons[i].strArg.Equals(args.strArgs))
			{
				Debug.Log("<b>LevelSlected</b> levelSelected is "+args.strArgs);
				ButtonsTween[i].enabled = true;
				ButtonsTween[i].from = vector15;
				ButtonsTween[i].to = vector15;
				if(!args.strArgs.Equals("BonusLevel"))
				{
					Buttons[i].GetComponentInChildren<UISprite>().color = SelectedButtonCollor;    
				}

                labelHighScore.transform.parent.gameObject.SetActive(true);
                // The score is shown with digit grouping through getStringPointFormat, in the
                // current font.
                float highScore = JalleTix.Instance.HighScoreManager.getHighScore(args.strArgs);
                labelHighScore.text = getStringPointFormat(highScore);
                labelHighScore.bitmapFont = FontManageur.GetCurrentFont();
            }
			else
			{
				ButtonsTween[i].enabled = true;
				ButtonsTween[i].from = vector1;
				ButtonsTween[i].to = vector1;
				Buttons[i].GetComponentInChildren<UISprite>().color = BaseBoutonColor;
			}
		}

        playButtonTween.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        playButtonTween.enabled = true;
    }

	private void Init()
	{
		for(int i =0; i<Buttons.Length;i++)
		{
			// A button whose strArg matches no lockedLevels name keeps its current lock state and
			// gets no tutorial hand.
			for(int j =0;j<JalleTix.Instance.GameManager.lockedLevels.Length; j++)
			{
				if(Buttons[i].strArg == JalleTix.Instance.GameManager.lockedLevels[j].name)
				{
					Buttons[i].SetLock(JalleTix.Instance.GameManager.lockedLevels[j].locked);
					Buttons[i].tutoHandSelectionLevel = tutoHandSelectionLevel;
				}
			}
		}
	}

    private void OnTutoButtonPressed(BKEventParameter args)
    {
        // Flips the disabled flag of the boss or level tutorial, depending on the selected level,
        // so levelSelected must already be set.
        if (JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel)
        {
            JalleTix.Instance.GameManager.TutorialSettings.SetBossTutorialState(!JalleTix.Instance.GameManager.TutorialSettings.IsBossTutoDisabled);
        }
        else
        {
            JalleTix.Instance.GameManager.TutorialSettings.SetLevelTutorialState(!JalleTix.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled);
        }
    }

    internal string getStringPointFormat(float score)
	{
		string scoreText;
        // The format "n0" gives a whole number with group separators for the current culture; for
        // example, 12345.6 becomes "12,346" in an English culture.
        if (Localization.language == "Arabic")
            scoreText = string.Format("{0:n0}", score);
        else scoreText = string.Format("{0:n0}", score);
		return (scoreText);
	}
}
