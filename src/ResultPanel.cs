/*
 * Fills the end-of-level results panel and lets the player browse and save the screenshots held by
 * the current game mode. Awake caches the game mode, high-score manager and game manager, sizes
 * the large preview and subscribes string-keyed events, and OnDestroy removes them. Thumbnails are
 * built just before the show transition. The score, high score, title, stars, next button and any
 * boss-fight unlock are filled once the transition in completes. Selecting a thumbnail, the arrow
 * events and the save event all share indexCurrrentSelectedScreenshot, which setScreenshotView
 * keeps in range and mirrors into saveButton.strArg.
 */
using UnityEngine;
using System;

[Serializable]
internal class ResultPanel : BKPanel
{

    /// <summary>
    /// Inspector-editable pairing of an alien type with a portrait texture.
    /// </summary>
    [Serializable]
    internal class CharacterPortrait
    {
        public GameData.AlienType AlienType;
        public Texture2D Portrait;
    }

    public UILabel ScoreLabel;
    public UILabel HighScorePointLabel;
    public UILabel TitleLabel;

    public UITexture screenshotPreview;
    public UITexture[] screenshotPreviewMiniatures;

    [SerializeField]
    private UISprite characterUITexture;

    private Ben10GameMode currentGameMode;
    private HighScoreManager highScoreManager;
    public  UISprite[] starScore;
    public TweenAlpha tweenPanel;
    public BKButton saveButton;

    [Range(0f, 1f)]
    public float pourcentageSizeOfScreen = 0.8f;

    /// <summary>
    /// -1 means no screenshot is selected yet; setScreenshotView turns any out-of-range value into
    /// the last index.
    /// </summary>
    private int indexCurrrentSelectedScreenshot = -1;
    private Texture2D logo;

    private Ben10GameManager _gameManager;
    public UnlockAlienPopUp unlockAlienPopUp;

    public GameObject btNext;

    public GameObject[] arrowsScreenShot;

    protected override void Awake()
    {
         base.Awake();
        currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        highScoreManager = Singleton<JalleTix>.Instance.HighScoreManager;
        _gameManager = Singleton<JalleTix>.Instance.GameManager;
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        // Converts pixels to UI units so the preview keeps the screen's aspect ratio: with
        // activeHeight 720 on a 1920x1080 screen the ratio is 0.667, so at 0.8 the preview becomes
        // 576 high and 1024 wide.
        float ratio = root.activeHeight/ (float)Screen.height;
        screenshotPreview.height = Mathf.RoundToInt(root.activeHeight * pourcentageSizeOfScreen);
        screenshotPreview.width = Mathf.RoundToInt(Screen.width * ratio * pourcentageSizeOfScreen);
        // SetPortrait reads _gameManager, so it must run after the assignment above.
        SetPortrait();
        RegisterForEvent();
    }

    protected override void PlayShowTransition()
    {
        // Thumbnails are composed before the base transition starts, so the panel appears with
        // them already filled.
        SetScreenshotPreview();
        base.PlayShowTransition();
    }

    private void SetScreenshotPreview()
    {
        logo = getLogoLocaliser();
        // Each thumbnail slot shows the screenshot with the same index, with the localized logo
        // watermarked top-right. Slots beyond the screenshot count have their parent hidden, and
        // so do all slots when the list is null.
        for (int i = 0; i < screenshotPreviewMiniatures.Length; ++i)
        {
            screenshotPreviewMiniatures[i].aspectRatio = (float)Screen.width / (float)Screen.height;
            if (currentGameMode.screenshotList != null && currentGameMode.screenshotList.Count > i)
            {
                screenshotPreviewMiniatures[i].mainTexture = Texture2DTools.concateTexture2D(currentGameMode.screenshotList[i], logo,
                                                             Texture2DTools.EWatermarkAnchor.topRigh, 10, 5, 5, 5);
                // The index travels as a string in the button argument and comes back through the
                // SelectScreenshot event, where int.Parse reads it.
                screenshotPreviewMiniatures[i].GetComponent<BKButton>().strArg = i+"";
                screenshotPreviewMiniatures[i].transform.parent.gameObject.SetActive(true);
            
            }
            else
            {
                screenshotPreviewMiniatures[i].transform.parent.gameObject.SetActive(false);
            }
        }
        screenshotPreview.aspectRatio = (float)Screen.width / (float)Screen.height;
        // The logo is needed only for compositing, so it is released after the loop has used it
        // for every slot.
        Resources.UnloadAsset(logo);

    }

    void RegisterForEvent()
    {
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SaveScreen", OnSaveScreenButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SelectScreenshot", OnScreenSelectedButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("HidPreview", OnHidePreviewButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("NextPhoto", nextScreenshot);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("PreviousPhoto", previousScreenshot);
    }

    void UnregisterForEvent()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SaveScreen", OnSaveScreenButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SelectScreenshot", OnScreenSelectedButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("HidPreview", OnHidePreviewButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("NextPhoto", nextScreenshot);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("PreviousPhoto", previousScreenshot);
    }

    private void OnSaveScreenButtonPressed(BKEventParameter args)
    {
        Debug.Log("saveScreen_"+args.strArgs);
        // strArgs must parse as an index into screenshotList, or int.Parse or the list indexer
        // throws. After saving, the save button stays hidden until a selection or arrow event
        // shows it again.
        ScreenshotManager.SaveImage(currentGameMode.screenshotList[int.Parse(args.strArgs)],"Ben10Screen","Ben10Screenshots","jpg");
        saveButton.gameObject.SetActive(false);
    }


    private void OnScreenSelectedButtonPressed(BKEventParameter args)
    {
        saveButton.gameObject.SetActive(true);
        // The preview overlay opens by playing tweenPanel forward; OnHidePreviewButtonPressed
        // closes it by playing the same tween in reverse.
        tweenPanel.enabled = true;
        tweenPanel.PlayForward();
        indexCurrrentSelectedScreenshot = int.Parse(args.strArgs);
        setScreenshotView();
        saveButton.strArg = args.strArgs;

    }

    private void OnHidePreviewButtonPressed(BKEventParameter args)
    {
        tweenPanel.PlayReverse();
    }

    protected override void OnTransitionInComplete()
    {
        base.OnTransitionInComplete();
        if (btNext != null)
        {
            // Next is hidden only after losing a boss-fight level; any win, or a loss on another
            // level, shows it.
            if (currentGameMode.lose && _gameManager.levelSelected.IsBossFightLevel && btNext != null)
            {
                btNext.SetActive(false);
            }
            else
            {
                btNext.SetActive(true);
            }
        }

        float score = currentGameMode.scoreData.score;

        ScoreLabel.text = getStringPointFormat(score);
        ScoreLabel.bitmapFont = FontManageur.GetCurrentFont();
        // The score is copied into a local first because the game mode's score is zeroed here, and
        // the labels below still need it.
        currentGameMode.scoreData.score = 0;
        HighScorePointLabel.bitmapFont = FontManageur.GetCurrentFont();
        // In Arabic the number comes before the title text; other languages put the title first.
        if (Localization.language == "Arabic")
        {
            HighScorePointLabel.text = getStringPointFormat(highScoreManager.getHighScoreCurrentLevel()) + " " + Localization.Get("GAME_HIGHSCORE_HUD_TITLE");
        }
        else
        {
            HighScorePointLabel.text = Localization.Get("GAME_HIGHSCORE_HUD_TITLE") + " " + getStringPointFormat(highScoreManager.getHighScoreCurrentLevel());
        }
        if (currentGameMode.lose)
        {


            // A loss shows one star fewer than the level's stored count, never below zero: 3
            // stored stars animate 2, and 0 stays 0.
            int star = highScoreManager.getStarForCurrentLvl() - 1;
            if (star < 0)
            {
                star = 0;
            }
            updateStar(star);
            TitleLabel.text = Localization.Get("GAME_HUB_LOOSE");
        }
        else
        {
            TitleLabel.text = Localization.Get("GAME_HUB_WIN");

            // A tmpStarForTuto other than -1 overrides the star count and makes the high-score
            // label show this run's score instead of the stored high score.
            if (highScoreManager.tmpStarForTuto != -1)
            {
                updateStar(highScoreManager.tmpStarForTuto);

                if (Localization.language == "Arabic")
                {
                    HighScorePointLabel.text = getStringPointFormat(score) + " " + Localization.Get("GAME_HIGHSCORE_HUD_TITLE");
                }
                else
                {
                    HighScorePointLabel.text = Localization.Get("GAME_HIGHSCORE_HUD_TITLE") + " " + ScoreLabel.text;
                }
            }
            else
            {
                // With no argument, updateStar uses the stored star count for the current level.
                updateStar();
                if (_gameManager.levelSelected.IsBossFightLevel)
                {
                   // Winning a boss-fight level asks for the next alien of the current world; the
                   // profile is saved only when one is returned and a popup exists to show it.
                   GameData.AlienData alienUnlocked = _gameManager.aliensData.unlockNextAlien(_gameManager.currentWorld.WorldType);
                   if(alienUnlocked != null &&  unlockAlienPopUp != null){
                        unlockAlienPopUp.setUnlockedAlien(alienUnlocked);
                        Singleton<JalleTix>.Instance.ProfileManager.Save();
                    }

                }
            }
        }

        TitleLabel.bitmapFont = FontManageur.GetCurrentFont();
    }

    private void SetPortrait()
    {
        // Without an assigned portrait sprite there is nothing to set.
        if (characterUITexture == null) return;
        characterUITexture.spriteName = _gameManager.CurrentAlienData.Portrait;    }

    private void updateStar(int start = -1)
    {

        // -1 is the sentinel for asking the high-score manager; any other value is used as given
        // and must not exceed starScore.Length.
        int numberOfStar = start;
        if (start == -1)
        {
            numberOfStar = highScoreManager.getStarForCurrentLvl();
        }
        // Stars are revealed by enabling their TweenScale; only the first numberOfStar entries are
        // touched, and the rest keep whatever state they had.
        for (int star = 0; star < numberOfStar; ++star)
        {
            starScore[star].GetComponent<TweenScale>().enabled = true;
        }
    }

    void OnDestroy()
    {
        UnregisterForEvent();
    }

    private Texture2D getLogoLocaliser()
    {
        // The localized value of COMMON_LOGO names the texture inside the resource folder;
        // Resources.Load returns null when no such texture exists.
        string language = Localization.Get("COMMON_LOGO");
        Texture2D myLogo = Resources.Load<Texture2D>("Miteza/Logo/"+language);
        return myLogo;
    }

    internal string getStringPointFormat(float score)
    {
        // n0 uses the current culture's group separator and no decimals, rounding the value:
        // 12345.6 becomes 12,346 under an English culture.
        string result = string.Format("{0:n0}", score);
        return result;
    }

    private void nextScreenshot(BKEventParameter args)
    {
        // Stepping past the last screenshot is handled by setScreenshotView, which moves an
        // out-of-range index to the last screenshot.
        indexCurrrentSelectedScreenshot++;
        setScreenshotView();
        saveButton.gameObject.SetActive(true);
    }

    private void previousScreenshot(BKEventParameter args)
    {
        // From index 0 this gives -1, which setScreenshotView turns into the last screenshot.
        indexCurrrentSelectedScreenshot--;
        setScreenshotView();
        saveButton.gameObject.SetActive(true);
    }

    private void setScreenshotView()
    {
        // Arrow visibility is updated only for an in-range index with exactly two arrows: element
        // 0 is hidden on the first screenshot, element 1 on the last.
        if (indexCurrrentSelectedScreenshot >= 0 && indexCurrrentSelectedScreenshot <
                currentGameMode.screenshotList.Count && arrowsScreenShot != null && arrowsScreenShot.Length == 2)
        {
            arrowsScreenShot[1].SetActive(true);
            if (indexCurrrentSelectedScreenshot == 0)
            {
                arrowsScreenShot[0].SetActive(false);
            }
            else
            {
                arrowsScreenShot[0].SetActive(true);
            }
            if (indexCurrrentSelectedScreenshot == currentGameMode.screenshotList.Count - 1)
            {
                arrowsScreenShot[1].SetActive(false);
            }
            else
            {
                arrowsScreenShot[1].SetActive(true);
            }
        }
        else
        {
            // Every other case, including a valid index when the arrows are not set up, falls back
            // to the last screenshot; an empty list gives -1 here, so at least one screenshot is
            // required.
            indexCurrrentSelectedScreenshot = currentGameMode.screenshotList.Count-1;
        }
        UITexture texture = screenshotPreview;
        Texture texture2D = currentGameMode.screenshotList[indexCurrrentSelectedScreenshot];
        screenshotPreview.mainTexture = texture2D;
        texture.mainTexture = texture2D;
        // Keeps the save button pointed at the screenshot now shown, including after a fallback to
        // the last one.
        saveButton.strArg = indexCurrrentSelectedScreenshot.ToString();
    }

    public void PlaySoundStar()
    {
        Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_Good", false, false, true);
    }
}
