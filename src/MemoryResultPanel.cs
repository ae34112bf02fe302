/*
 * Results screen. When the show transition ends, it writes the score and the best score (saving a
 * new record under a fixed level name) and the wave count, and reads the bronze, silver and gold
 * thresholds. Update then counts from 1 up to the wave count, one step every delayBetweenEverPoint
 * seconds, and manageDisplay updates the round label and shows the single star and status text for
 * the tier reached.
 */
using UnityEngine;

internal class MemoryResultPanel : BKPanel {
    public UILabel scoreLabel;
    public UILabel highScoreLabel;
    public UILabel roundLabel;
    public UILabel statusLabel;
    public GameObject[] stars;

    private MemoryGameMode _gm;
    private HighScoreManager _hm;

    private const string nameLVL = "BonusLevel";
    
    private bool transitionComplete = false;
    private float timer = 0.0f;

    [SerializeField] 
    private int numberTotalOfStar;
    private int currentStarDisplay; 
    private int numberForBronze;
    private int numberForSilver;
    private int numberForGold;

    public float delayBetweenEverPoint = 0.25f;
    
    protected override void Awake() {
        base.Awake();
        _gm =  Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>();
        _hm = Singleton<JalleTix>.Instance.HighScoreManager;

        foreach(GameObject star in stars) {
            star.SetActive(false);
			// Starts each star's scale tween while the star is hidden; manageDisplay rewinds it
			// before showing that star.
			star.GetComponent<TweenScale>().PlayForward();
        }
    }

    private void Update() {
        if(transitionComplete) {
            timer += Time.deltaTime;
            // E.g. 3 waves at 0.25 s show steps 1, 2 and 3 at about 0.25, 0.5 and 0.75 s; after
            // that, the counter is held at 3 and manageDisplay is not called again.
            if(timer >= delayBetweenEverPoint) {
                timer = 0.0f;
                currentStarDisplay++;                

                if(currentStarDisplay <= numberTotalOfStar)      
                    manageDisplay();
                else
                    currentStarDisplay = numberTotalOfStar;
			}
        }
    }

    protected override void OnTransitionInComplete() {
        base.OnTransitionInComplete();
        float score = _gm.scoreManageur.Score;
        string scoreformated = string.Format("{0:n0}",score);

        float highScore = _hm.getHighScore(nameLVL);        
        string highScoreformated = string.Format("{0:n0}",highScore);

		scoreLabel.bitmapFont = FontManageur.GetCurrentFont();
		highScoreLabel.bitmapFont = FontManageur.GetCurrentFont();
        scoreLabel.text = scoreformated;
        
        // Only a strictly higher score is saved; a tie keeps the stored value.
        if(highScore < score) {
            _hm.SaveScore(nameLVL,score,0);
            highScoreLabel.text = scoreformated;
        }
        else {
            highScoreLabel.text = highScoreformated;
        }

        roundLabel.bitmapFont = FontManageur.GetCurrentFont();
        // This final value shows until the count-up's first step rewrites the label as 1.
        roundLabel.text = _gm.scoreManageur.WaveCount.ToString();

        // WaveCount starts at 1 and rises with each completed wave, so this is the last round
        // reached.
        numberTotalOfStar = _gm.scoreManageur.WaveCount; 

        statusLabel.text = string.Empty;

        numberForBronze = _gm.achievementManageur.needForBronze;
        numberForSilver = _gm.achievementManageur.needForSilver; ;
        numberForGold = _gm.achievementManageur.needForGold; ;

        transitionComplete = true;
    }

    private void manageDisplay() {

        roundLabel.text = string.Format("{0:n0}", currentStarDisplay);

        // Each tier is shown once, because the activeInHierarchy check blocks repeats. The ranges
        // do not overlap: with bronze 2, silver 5 and gold 8, bronze covers 2 to 4, silver 5 to 7,
        // and gold 8 and up.
        if(currentStarDisplay >= numberForBronze && currentStarDisplay < numberForSilver && !stars[0].activeInHierarchy) {
            statusLabel.text = Localization.Get("GAME_STATUS_BRONZE");

			statusLabel.color = new Color(0.8079f, 0.3921f, 0.1176f);
			statusLabel.GetComponent<TweenScale>().ResetToBeginning();
			statusLabel.GetComponent<TweenScale>().PlayForward();

            stars[0].GetComponent<TweenScale>().ResetToBeginning();
            stars[0].SetActive(true);
            stars[1].SetActive(false);
            stars[2].SetActive(false);
        }

        if(currentStarDisplay >= numberForSilver && currentStarDisplay < numberForGold && !stars[1].activeInHierarchy) {
            statusLabel.text = Localization.Get("GAME_STATUS_SILVER");

			statusLabel.color = new Color(0.8078f, 0.8078f, 0.8078f);
			statusLabel.GetComponent<TweenScale>().ResetToBeginning();
			statusLabel.GetComponent<TweenScale>().PlayForward();

            stars[1].GetComponent<TweenScale>().ResetToBeginning();
            stars[0].SetActive(false);
            stars[1].SetActive(true);
            stars[2].SetActive(false);
        }

        if(currentStarDisplay >= numberForGold && !stars[2].activeInHierarchy) {
            statusLabel.text = Localization.Get("GAME_STATUS_GOLD");

			statusLabel.color = new Color(255f/255f, 215f/255f, 0f/255f);
			statusLabel.GetComponent<TweenScale>().ResetToBeginning();
			statusLabel.GetComponent<TweenScale>().PlayForward();

            stars[2].GetComponent<TweenScale>().ResetToBeginning();
            stars[0].SetActive(false);
            stars[1].SetActive(false);
            stars[2].SetActive(true);
        }

		// The font is reapplied on every step so the status label uses the current language's
		// font.
		statusLabel.bitmapFont = FontManageur.GetCurrentFont();
    }
}
