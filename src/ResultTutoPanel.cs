/*
 * Result screen of a tutorial level. Once shown, it displays the score, the title, the alien
 * portrait and the star animations, and lists the game mode's screenshots as watermarked
 * thumbnails. Buttons reach it through named events registered in Awake and removed in OnDestroy.
 * Choosing a thumbnail opens a large preview with arrows, the arrows move through the list, saving
 * writes the chosen screenshot out, and hiding the preview clears the first-time level tutorial
 * flag and saves the profile. The selected index is shared by the select, arrow and save handlers.
 */
using System;
using Gameplay;
using UnityEngine;

[Serializable]
internal class ResultTutoPanel : BKPanel
{
    public UILabel ScoreLabel;
    public UILabel HighScorePointLabel;
    public UILabel TitleLabel;

    public UITexture screenshotPreview;
    public UITexture[] screenshotPreviewMiniatures;

    [SerializeField]
    private UISprite characterUITexture;

    /// <summary>
    /// Fraction of the UI height that the large preview takes up.
    /// </summary>
    [Range(0f, 1f)]
    public float pourcentageSizeOfScreen = 0.8f;


    private Ben10GameMode currentGameMode;
    private HighScoreManager highScoreManager;

    public UISprite[] starScore;

    public TweenAlpha tweenPanel;

    public BKButton saveButton;                                 //The button for saving a screenshot
    public TutoScreenShot handTuto;

    private Ben10GameManager _gameManager;
    Texture2D logo;

    public GameObject[] arrowsScreenShot;
    /// <summary>
    /// -1 means nothing is selected yet; setScreenshotView brings it back into the list whenever it
    /// falls out of range.
    /// </summary>
    private int indexCurrrentSelectedScreenshot = -1;

    protected override void Awake()
    {
        base.Awake();
        this.currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        this.highScoreManager = Singleton<JalleTix>.Instance.HighScoreManager;
        this._gameManager = Singleton<JalleTix>.Instance.GameManager;

        // Example: with activeHeight 720 on a 1920x1080 screen, ratio is 0.667, so the height is
        // round(720*0.8) = 576 and the width is round(1920*0.667*0.8) = 1024.
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        // Compute a ratio to convert from ui space to screenshot space 
        float ratio = (float)root.activeHeight / (float)Screen.height;
        this.screenshotPreview.height=Mathf.RoundToInt(root.activeHeight *pourcentageSizeOfScreen);
        this.screenshotPreview.width = Mathf.RoundToInt(Screen.width * ratio*pourcentageSizeOfScreen);
        // The portrait and the event hookup are done once per object lifetime, not each time the
        // panel is shown.
        this.SetPortrait();
        this.RegisterForEvent();
    }

    void OnEnable()
    {
        // Runs on every enable, so the hand tutorial restarts each time the panel appears.
        handTuto.initTuto();
    }

    protected void Update()
    {
    }

    protected override void PlayShowTransition()
    {
        // Thumbnails are rebuilt before every show transition, so screenshots from the latest run
        // appear.
        SetScreenshotPreview();
        base.PlayShowTransition();
    }

    private void SetScreenshotPreview()
    {
        logo=getLogoLocaliser();
        float screenRatio=(float)Screen.width / (float)Screen.height;

       // Slot i shows screenshot i when it exists and hides its parent otherwise. The slot's
       // button carries i as text, so the select handler can parse it back.
       for (int i = 0; i < screenshotPreviewMiniatures.Length; i++)
        {
            screenshotPreviewMiniatures[i].aspectRatio = screenRatio;
            if(this.currentGameMode.screenshotList !=null &&this.currentGameMode.screenshotList.Count>i)
            {
                // Builds a new texture that combines the screenshot with the logo in the top-right
                // corner.
                screenshotPreviewMiniatures[i].mainTexture = Texture2DTools.concateTexture2D(this.currentGameMode.screenshotList[i],logo, Texture2DTools.EWatermarkAnchor.topRigh, 10, 5, 5, 5);
                screenshotPreviewMiniatures[i].GetComponent<BKButton>().strArg = i.ToString();
                screenshotPreviewMiniatures[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                screenshotPreviewMiniatures[i].transform.parent.gameObject.SetActive(false);
            }
            
        }
 
        screenshotPreview.aspectRatio = (float)Screen.width / (float)Screen.height;
        // The logo is released only after every thumbnail has been built from it.
        Resources.UnloadAsset (logo);
    }
        
    private void RegisterForEvent()
    {
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SaveScreen", this.OnSaveScreenButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SelectScreenshot", this.OnScreenSelectedButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("HidPreview", this.OnHidePreviewButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("NextPhoto", this.nextScreenshot);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("PreviousPhoto", this.previousScreenshot);
    }
    
    private void UnregisterForEvent()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SaveScreen", this.OnSaveScreenButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SelectScreenshot", this.OnScreenSelectedButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("HidPreview", this.OnHidePreviewButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("NextPhoto", this.nextScreenshot);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("PreviousPhoto", this.previousScreenshot);
    }

    private void OnSaveScreenButtonPressed(BKEventParameter args)
    {
        // The index comes from the strArg set by the select or arrow handlers; the save button
        // stays hidden until another screenshot is chosen.
        ScreenshotManager.SaveImage(this.currentGameMode.screenshotList[int.Parse(args.strArgs)],"Ben10Screen","Ben10Screenshots","jpg");
        this.saveButton.gameObject.SetActive(false);
    }
    
    private void OnScreenSelectedButtonPressed(BKEventParameter args)
    {
        this.saveButton.gameObject.SetActive(true);
        this.tweenPanel.enabled = true;
        this.tweenPanel.PlayForward();
        // The index is stored before setScreenshotView, which reads it and may correct it.
        this.indexCurrrentSelectedScreenshot = int.Parse(args.strArgs);
        this.setScreenshotView();
        this.saveButton.strArg = args.strArgs;
    }

    private void OnHidePreviewButtonPressed(BKEventParameter args)
    {
        this.tweenPanel.PlayReverse();
        // Closing the preview is what marks the first-time level tutorial as seen.
        Singleton<JalleTix>.Instance.GameManager.TutorialSettings.IsFirstTimeLevelTuto = false;
        Singleton<JalleTix>.Instance.ProfileManager.Save();
    }

    protected override void OnTransitionInComplete()
    {
        base.OnTransitionInComplete();
        // Declare variables for applying texts
        float score = this.currentGameMode.scoreData.score;
        this.currentGameMode.scoreData.score = 0f;


        this.ScoreLabel.bitmapFont = FontManageur.GetCurrentFont();

		// For Arabic the score goes before the title text; for other languages it goes after.
		// "{0:n0}" rounds to a whole number with group separators, so 12345.6 becomes "12,346"
		// under an English culture.
		if ( Localization.language == "Arabic" )
		{
			this.ScoreLabel.text = string.Format("{0:n0}", score);
			this.HighScorePointLabel.text = this.ScoreLabel.text +" "+Localization.Get("GAME_HIGHSCORE_HUD_TITLE");
		}
		else
		{
            this.ScoreLabel.text = string.Format("{0:n0}", score);
            this.HighScorePointLabel.text =  Localization.Get("GAME_HIGHSCORE_HUD_TITLE") + " " + this.ScoreLabel.text;
		}
	 
		this.HighScorePointLabel.bitmapFont = FontManageur.GetCurrentFont();

        this.TitleLabel.text = Localization.Get("GAME_HUB_WIN");
        this.TitleLabel.bitmapFont = FontManageur.GetCurrentFont();

        this.updateStar(score);

    }

    private void SetPortrait()
    {
        if (this.characterUITexture == null)
        {
            
        }
        else
        {
            this.characterUITexture.spriteName = this._gameManager.CurrentAlienData.Portrait;
        }

    }
    
    /// <summary>
    /// Update the star ui
    /// </summary>
    /// <param name="score">The current score value</param>
    private void updateStar(float score)
    {
        // The loop runs for j = 0, 1 and 2, so starScore needs at least three entries, each with a
        // TweenScale.
        for (int i = 3, j = 0; j < i; j++)
        {
            this.starScore[j].GetComponent<TweenScale>().enabled = true;
        }
    }

    void OnDestroy()
    {
        this.UnregisterForEvent();
    }

    [Serializable]
    internal class CharacterPortrait
    {
        public GameData.AlienType AlienType;
        public Texture2D Portrait;
    }

    private Texture2D getLogoLocaliser()
    {
        // Localise le resultat

        string logoName;
        Texture2D logo;
        logoName = Localization.Get("COMMON_LOGO");
        // The path depends on COMMON_LOGO being localized. A missing texture returns null.
        logo = Resources.Load<Texture2D>("Miteza/Logo/" + logoName);
        return logo;
    }

    private void nextScreenshot(BKEventParameter args)
    {
        // The index is not bounds-checked here; setScreenshotView corrects it.
        this.indexCurrrentSelectedScreenshot++;
        this.setScreenshotView();
        this.saveButton.gameObject.SetActive(true);
    }

    private void previousScreenshot(BKEventParameter args)
    {
        this.indexCurrrentSelectedScreenshot--;
        this.setScreenshotView();
        this.saveButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// With an in-range index and exactly two arrows, the left arrow hides on the first screenshot
    /// and the right arrow on the last. Any other case jumps to the last screenshot. Example with 3
    /// screenshots: next from 2 gives 3, which becomes 2, and previous from 0 gives -1, which also
    /// becomes 2.
    /// </summary>
    private void setScreenshotView()
    {
        int count = this.currentGameMode.screenshotList.Count;
        if (this.indexCurrrentSelectedScreenshot >= 0 && this.indexCurrrentSelectedScreenshot < count && this.arrowsScreenShot != null && this.arrowsScreenShot.Length == 2)
        {
            this.arrowsScreenShot[1].SetActive(true);
            this.arrowsScreenShot[0].SetActive(this.indexCurrrentSelectedScreenshot != 0);
            this.arrowsScreenShot[1].SetActive(this.indexCurrrentSelectedScreenshot != count - 1);
        }
        else
        {
            this.indexCurrrentSelectedScreenshot = count - 1;
        }

        this.screenshotPreview.mainTexture = this.currentGameMode.screenshotList[this.indexCurrrentSelectedScreenshot];
        // Keeps the save button pointing at the screenshot now in the preview.
        this.saveButton.strArg = this.indexCurrrentSelectedScreenshot.ToString();
    }

    public void PlaySoundStar()
    {
        Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_Good", false, false, true);
    }


}
