/*
 * HUD for the boss fight. While the panel is enabled it follows the static HealthManager and
 * HitPointsHandler events to keep the player's and the boss's bars filled, triggering a shake on
 * each bar's animator. Start asks the feedback manager to bind its UI references, and StopTween
 * raises OnTweenDone for listeners.
 */
using System;
using UnityEngine;

using Gameplay;


class BossPlayPanel : BKPanel
{
	internal static Action<BossPlayPanel> OnTweenDone;
    private bool tweendone;

    public UISprite HealthBar;
    [SerializeField]
    Animator _healthAnimator;
    public UISprite BossHealthBar;
    [SerializeField]
    Animator _bossHealthAnimator;

    [SerializeField]
    UISprite _alienIcon;
    [SerializeField]
    UISprite _bossIcon;

    Ben10GameMode _currentGameMode;
    int _shakeAnimator;
    
    bool firstTime = true;

    protected override void Awake()
    {
        base.Awake();
        _currentGameMode = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        
        _alienIcon.spriteName = JalleTix.Instance.GameManager.GetCharacterLifeIcon();
        // The boss icon always comes from the third level of the current world, whatever level is
        // selected.
        _bossIcon.spriteName = JalleTix.Instance.GameManager.currentWorld.Levels[2].BossIcon.name;
        _shakeAnimator = Animator.StringToHash("Shake");
    }

    void Start()
    {
        // Binds the feedback manager's tweens and sprite, which its global feedback and flash
        // methods need.
        _currentGameMode.feedBackManageur.SetupUIReferences();

        // Fallback by child order: the second Animator found under this panel is used for the
        // player bar and the first for the boss bar.
        if (_healthAnimator == null) _healthAnimator = GetComponentsInChildren<Animator>()[1];
        if (_bossHealthAnimator == null) _bossHealthAnimator = GetComponentsInChildren<Animator>()[0];
    }

	protected override void OnTransitionInComplete()
	{
		base.OnTransitionInComplete();
        if (firstTime)
        {
            firstTime = false;
        }
    }

    internal void UpdateHealth(HealthManager health)
    {
        // Both values are cast to float, so 30 of 120 gives 0.25 rather than integer 0. A
        // MaxHealth of zero would give infinity or NaN.
        float barFill = (float)health.CurrentHealth / (float)health.MaxHealth;

        HealthBar.fillAmount = barFill;
        _healthAnimator.SetTrigger("Shake");
    }
    
    internal void UpdateBossHealth(HitPointsHandler bossHealth)
    {
        float barFill = (float)bossHealth._currentHitPoints / (float)bossHealth._maxHitPoints;

        BossHealthBar.fillAmount = barFill;
        if(_bossHealthAnimator != null)
        {
            _bossHealthAnimator.SetTrigger("ShakeBarBoss");
        }
    }

    /// <summary>
    /// Takes a fill value in the 0 to 1 range directly, with no ratio computed.
    /// </summary>
    internal void SetHealth(float newHealth)
    {
        HealthBar.fillAmount = newHealth;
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
        HealthManager.OnHealthChanged += UpdateHealth;
        HitPointsHandler.OnBossHealthChanged += UpdateBossHealth;
    }

    protected void UnregisterForEvents()
    {
        HealthManager.OnHealthChanged -= UpdateHealth;
        HitPointsHandler.OnBossHealthChanged -= UpdateBossHealth;
    }

    /// <summary>
    /// Subscriptions follow the enabled state. The second removal in OnDestroy has no effect,
    /// because removing a delegate that is not subscribed changes nothing.
    /// </summary>
    void OnEnable()
    {
        RegisterForEvents();
    }

    void OnDisable()
    {
        UnregisterForEvents();
    }

    void OnDestroy()
    {
        UnregisterForEvents();
    }
}
