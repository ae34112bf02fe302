/*
 * Runs the in-game HUD: score, power bars with glow, health bar and a per-wave progress bar. Awake
 * caches the current game mode and its wave manager, then subscribes to the game mode's UpdateView
 * and to static mob, wave and health events. OnDestroy removes these subscriptions, because static
 * events would otherwise keep calling a destroyed panel. The progress bar's empty slots and end
 * marker are built once, on the first completed transition in. Each wave start then adds a filled
 * part at its slot, and each wave end tints that part along a color ramp.
 */
using System;
using UnityEngine;
using Gameplay;

class PlayPanel : BKPanel
{
    /// <summary>
    /// Static hook raised by StopTween with the panel passed as argument; it stays null while
    /// nobody listens.
    /// </summary>
    internal static Action<PlayPanel> OnTweenDone;

    public UISprite MonsterCountIcon;
    public UILabel MonsterCountLabel;
    public GameObject MonsterCountPrefab;
    public UISprite[] PowerBar;
    public UISprite[] PowerGlow;
    public TweenScale SuperPowerGlow;
    public SmachSuperPower SmachSuperpower;
    public UnityEngine.Color ProgressiveBarBeginColor;
    public UnityEngine.Color ProgressiveBarEndColor;
    private GameObject CurrentProgressivePartInstance;
    public UISprite HealthBar;

    public GameObject EmptyProgressionPart;
    public GameObject ProgressionPart;
    public GameObject ProgressionEnd;
    public UnityEngine.Transform ProgressBarPos;
    [SerializeField]
    private Animator _healthAnimator;
    public GameObject EmptyProgressionPartInstance;
    public GameObject ProgressionEndInstance;
    /// <summary>
    /// Horizontal spacing between progress bar slots, in ProgressBarPos local units.
    /// </summary>
    float distanceBetweenParts = 150;
    /// <summary>
    /// Guards InitProgressionBar so the bar is built only on the first transition in.
    /// </summary>
    bool firstTime = true;
    public UILabel ScoreLabel;
    [SerializeField]
    private UISprite _alienIcon;

    private WaveManagerNew _waveManager;
    private Ben10GameMode _currentGameMode;

    protected override void Awake()
    {
        base.Awake();
        _currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        _alienIcon.spriteName = Singleton<JalleTix>.Instance.GameManager.GetCharacterLifeIcon();
        RegisterForEvents();
        _waveManager = _currentGameMode.WaveManagerRef;
        // Falls back to the first Animator among the children when none was assigned in the
        // inspector.
        if (_healthAnimator == null)
        {
            _healthAnimator = GetComponentInChildren<Animator>();
        }
    }

    /// <summary>
    /// Asks the game mode's feedback manager to set up its UI references, then shows a score of 0.
    /// </summary>
    void Start()
    {
        _currentGameMode.feedBackManageur.SetupUIReferences();
        SetScore(0);
    }

    void InitProgressionBar()
    {
        // Four slots are used when there is no wave manager.
        int WaveCount = 4;
        if (_waveManager != null)
        {
            WaveCount = _waveManager.GetTotalWaveCount();
        }
        for (int i = 0; i < WaveCount; i++)
        {
            EmptyProgressionPartInstance = (GameObject)Instantiate(EmptyProgressionPart);
            EmptyProgressionPartInstance.transform.parent = ProgressBarPos;
            EmptyProgressionPartInstance.transform.rotation = Quaternion.identity;
            EmptyProgressionPartInstance.transform.localScale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            // Centers the slots on ProgressBarPos with x = i*d - N*d/2 + d/2. With N = 4 and d =
            // 150 the slots sit at -225, -75, 75 and 225.
            EmptyProgressionPartInstance.transform.localPosition = new UnityEngine.Vector3(i * distanceBetweenParts - WaveCount * 0.5f * distanceBetweenParts + (distanceBetweenParts / 2), 0, 0);

        }
        ProgressionEndInstance = (GameObject)Instantiate(ProgressionEnd);
        ProgressionEndInstance.transform.parent = ProgressBarPos;
        ProgressionEndInstance.transform.rotation = Quaternion.identity;
        ProgressionEndInstance.transform.localScale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        // The end marker sits past the last slot at N*d/2 + d/2 - 50, which is 325 for N = 4, and
        // 4 units lower.
        ProgressionEndInstance.transform.localPosition = new UnityEngine.Vector3(WaveCount * 0.5f * distanceBetweenParts + (distanceBetweenParts / 2) - 50, -4, 0);

        // Only the references are cleared; the created objects stay parented under ProgressBarPos.
        ProgressionEndInstance = null;
        EmptyProgressionPartInstance = null;
    }

    protected override void OnTransitionInComplete()
    {
        base.OnTransitionInComplete();
        if (firstTime)
        {
            firstTime = false;
            InitProgressionBar();
        }
    }

    /// <summary>
    /// The int cast drops the fraction, so 9.8 shows as 9; the label font is refreshed on each
    /// call.
    /// </summary>
    internal void SetTimeReminding(float timeRemining)
    {
        MonsterCountLabel.bitmapFont = FontManageur.GetCurrentFont();
        MonsterCountLabel.text = ((int)timeRemining).ToString();
    }


    void OnDestroy()
    {
        UnregisterForEvents();
    }
    /// <summary>
    /// Creates the filled part for the wave that just began at the same x as its empty slot. It
    /// uses the wave's currentWaveIndex and the cached manager's total, and keeps the part in
    /// CurrentProgressivePartInstance for EndCurrentWave.
    /// </summary>
    void BeginNewWave(WaveManagerNew CurrentWave)
    {
        CurrentProgressivePartInstance = (GameObject)Instantiate(ProgressionPart);
        CurrentProgressivePartInstance.transform.parent = ProgressBarPos;
        CurrentProgressivePartInstance.transform.rotation = Quaternion.identity;
        CurrentProgressivePartInstance.transform.localScale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        CurrentProgressivePartInstance.transform.localPosition = new UnityEngine.Vector3(CurrentWave.currentWaveIndex * distanceBetweenParts - _waveManager.GetTotalWaveCount() * 0.5f * distanceBetweenParts + (distanceBetweenParts / 2), -4, 0);
    }

    void EndCurrentWave(WaveManagerNew wave)
    {
        // The ramp position is (index + 1) / total. With 4 waves the second wave (index 1) gets
        // the color halfway between begin and end, and the last wave gets the end color.
        UnityEngine.Color NewColor = UnityEngine.Color.Lerp(ProgressiveBarBeginColor, ProgressiveBarEndColor, (wave.currentWaveIndex + 1) / (float)(_waveManager.GetTotalWaveCount()));
        // Tints the part from the latest BeginNewWave, so a wave must begin before it ends.
        CurrentProgressivePartInstance.GetComponent<UISprite>().color = NewColor;
    }


    //Private
    private void UpdateView(MobController mob)
    {
        // The mob argument is not used; power and score are re-read from the game mode.
        UpdatePower();
        UpdateScore();
    }

    void HandleMobCollision(MobController _mob)
    {
        // Only mobs in the Escaped state count. Escapes of non-hostage mobs also play a scream
        // sound, and the score is refreshed either way.
        if (_mob.currentState == GameData.EMobState.Escaped)
        {
            if (_mob.Type != GameData.EMobType.Hostage)
            {
                Singleton<JalleTix>.Instance.AudioManager.Play2DSound("AlienSceem", false, false, true);
            }
            UpdateScore();
        }
    }

    internal void UpdatePower()
    {
        // Power is shown as the game mode's power divided by its maxPower.
        SetPower(_currentGameMode.power / _currentGameMode.maxPower);
    }

    internal void UpdateScore()
    {
        SetScore(_currentGameMode.scoreData.score);
    }

    internal void UpdateHealth(HealthManager health)
    {
        // Both counts are cast to float so the ratio keeps its fraction; for example, 30 of 120
        // fills a quarter. The Shake trigger fires on every health change event.
        float healthPercent = (float)(health.CurrentHealth) / (float)(health.MaxHealth);
        HealthBar.fillAmount = healthPercent;
        _healthAnimator.SetTrigger("Shake");
    }
    internal void SetHealth(float newHealth)
    {
        // Takes an already computed fraction and does not trigger the shake animation.
        HealthBar.fillAmount = (newHealth);
    }
    public void SetPower(float newPower)
    {
        // Every power bar gets the same fill.
        for (int i = 0; i < PowerBar.Length; i++)
        {
            PowerBar[i].fillAmount = newPower;
        }

        for (int i = 0; i < PowerGlow.Length; i++)
        {
            UnityEngine.Color realColor = PowerGlow[i].color;
            // Glows become fully opaque only once power reaches 1 or more, so 0.99 keeps them
            // hidden; only alpha changes and the RGB stays.
            if (newPower >= 1)
            {
                realColor.a = 1.0f;
                PowerGlow[i].color = realColor;
            }
            else
            {
                realColor.a = 0.0f;
                PowerGlow[i].color = realColor;
            }
        }

    }

    internal void SetScore(float newScore)
    {
        // The n0 format rounds to a whole number and adds the culture's group separators, e.g.
        // 12345.6 becomes 12,346 under an English culture.
        string tmp = string.Format("{0:n0}", newScore);
        ScoreLabel.text = tmp;
        ScoreLabel.bitmapFont = FontManageur.GetCurrentFont();
    }

    public void StopTween()
    {
        if (OnTweenDone != null)
        {
            OnTweenDone(this);
        }
    }

    protected void RegisterForEvents()
    {
        // Several of these are static events, which is why OnDestroy must call UnregisterForEvents
        // with the same list.
        _currentGameMode.UpdateView += UpdateView;
        MobController.OnTriggerCollision += HandleMobCollision;
        WaveManagerNew.OnWaveBegan += BeginNewWave;
        WaveManagerNew.OnWaveEnded += EndCurrentWave;
        HealthManager.OnHealthChanged += UpdateHealth;
    }

    protected void UnregisterForEvents()
    {
        _currentGameMode.UpdateView -= UpdateView;
        MobController.OnTriggerCollision -= HandleMobCollision;
        WaveManagerNew.OnWaveBegan -= BeginNewWave;
        WaveManagerNew.OnWaveEnded -= EndCurrentWave;
        HealthManager.OnHealthChanged -= UpdateHealth;
    }

}
