/*
 * Drives in-game feedback during play. Awake subscribes it to static events for character damage,
 * trap triggers, PlayPanel tween completion, boss health changes and mob smashes, and each one is
 * answered with sounds, short-lived prefab instances or UI tweens. The tweens and sprite come from
 * SetupUIReferences, so that call must come before DisplayGlobalFeedback, DisplayFlash or
 * DisplayTrapFeedback. The global feedback tween runs a two-step cycle: DisplayGlobalFeedback
 * plays it forward and clears _isTweenDone, then successive OnTweenDone notifications reverse it
 * and then disable it. OnDisable and OnDestroy remove the handlers, and ClearRef drops the held
 * scene references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


using Gameplay;
using UnityEngine.UI;


class Ben10FeedbackManager : FeedbackManager
{

    [SerializeField]
    private GameObject _titleFloatingTextPrefab;
    /// <summary>
    /// GetShakeParametersByID searches this array and returns the first entry whose shakType
    /// matches.
    /// </summary>
    public ShakParameter[] shakparameters; 

    [SerializeField]
    public Dictionary<string, float> CameraShakType;

    /// <summary>
    /// Set by other code. Both fields must be assigned before PlaySuperPowerEffect or
    /// StopSuperPowerEffect runs, because those methods toggle the parent object of the tween.
    /// </summary>
    internal Animator _superPowerEffectAnimator;
    internal TweenAlpha _superPowerEffectTween;

    //Global feedback
    TweenAlpha _feedBackTween;
    TweenAlpha _flashTraps;
    UISprite _feedBackSprite;
    [SerializeField]
    Color _feedBackColorGood;
    [SerializeField]
    Color _feedBackColorBad;
    /// <summary>
    /// Records which half of the forward-then-reverse cycle of _feedBackTween is running.
    /// HandleEndOfTween reads and flips it.
    /// </summary>
    bool _isTweenDone;

    public GameObject OnInvulnerableBossTuchedBossFx;
    public GameObject OnInvulnerableBossTuchedAlienFx;

    GameObject LigningEffect;

    /// <summary>
    /// Keeps the latest trap feedback instance so that a new trap replaces the previous one and
    /// DestroyTrapFeedback can remove it early.
    /// </summary>
    GameObject trapInstance;

    protected override void Awake()
    {
        base.Awake();
        // Subscriptions are made only here.
        RegisterForEvents();
    }

    internal void SetupUIReferences()
    {
        var globalFeedback = GameObject.FindGameObjectWithTag("GlobalFeedback");
        // Depends on child order: the first TweenAlpha under the tagged object becomes the global
        // feedback tween and the second becomes the trap flash. With fewer than two, the indexing
        // below throws.
        var tweenAlphaArray = globalFeedback.GetComponentsInChildren<TweenAlpha>();
        _feedBackTween = tweenAlphaArray[0];
        _flashTraps = tweenAlphaArray[1];
        _feedBackSprite = globalFeedback.GetComponentInChildren<UISprite>();
    }

// ~~~~~ FeedBack Effects ~~~~~ \\ //

    internal void DisplayBombFeedBack()
    {
	    JalleTix.Instance.AudioManager.Play2DSound("SFX_Bomb", false, false, false);
    }

    internal void DisplayGlobalFeedback(bool isGoodAction)
    {
        _feedBackSprite.color = isGoodAction ? _feedBackColorGood : _feedBackColorBad;
        _feedBackTween.enabled = true;
        _feedBackTween.PlayForward();
        _isTweenDone = false;
    }

    /// <summary>
    /// Runs on every PlayPanel.OnTweenDone. The first call after DisplayGlobalFeedback reverses the
    /// tween; the second disables it and resets the flag, so one feedback uses two notifications.
    /// </summary>
    void HandleEndOfTween(PlayPanel notUsed)
    {
        if (!_isTweenDone)
        {
            _feedBackTween.PlayReverse();
            _isTweenDone = true;
        }
        else
        {
            _feedBackTween.enabled = false;
            _isTweenDone = false;
        }
    }

    internal void DisplayHitMobFX(Gameplay.MobController target)
    {
        // Spawned at the mob's position and removed after two seconds.
        GameObject prefabInstance = Instantiate(JalleTix.Instance.GameManager.GetCharacterHitMobFX(), target.transform.position, Quaternion.identity) as GameObject;
        Destroy(prefabInstance, 2f);
    }

    internal void DisplayHitBossFX(Gameplay.HitPointsHandler target)
    {
        GameObject prefabInstance = Instantiate(JalleTix.Instance.GameManager.GetCharacterHitBossFx(), target.transform.position, Quaternion.identity) as GameObject;
        Destroy(prefabInstance, 2f);
        // A boss hit plays the sound that PlaySoundOnSmashed routes for IAController.
        PlaySoundOnSmashed(typeof(IAController));
    }

    internal void DisplayTrapMessage(GameObject notUsed)
    {
    }

    internal void DisplayTrapFeedback(GameObject feedbackPrefab)
    {
        DisplayFlash();

        // Removes any earlier trap feedback that is still alive, so only one shows at a time.
        Destroy(trapInstance);

        trapInstance = Instantiate(feedbackPrefab, Vector3.zero, Quaternion.identity);
        // Removed automatically after 3.5 seconds unless a newer trap or DestroyTrapFeedback
        // removes it first.
        Destroy(trapInstance, 3.5f);
	    JalleTix.Instance.AudioManager.Play2DSound("SFX_AlienScream", false, true, true);
    }

    internal void DestroyTrapFeedback()
    {
        if (trapInstance != null) Destroy(trapInstance);
    }

    internal void DisplayFlash()
    {
        // Resetting first makes the flash restart from its beginning even if a previous flash is
        // still running.
        _flashTraps.ResetToBeginning();
        _flashTraps.enabled = true;
        _flashTraps.PlayForward();
    }

    internal void SetBossEffect(GameObject obj)
    {
        LigningEffect = obj;
    }

    internal void PlayLightningEffect()
    {
        LigningEffect.SetActive(true);
    }

    internal void StopLightningEffect()
    {
        LigningEffect.SetActive(false);
    }

    /// <summary>
    /// Compares the exact type passed in, so subclasses match nothing. All three known types play
    /// the same clip and differ only in the last flag; any other type plays no sound.
    /// </summary>
    internal void PlaySoundOnSmashed(Type type)
    {
        if (type.Equals(typeof(Projectile)))
        {
            JalleTix.Instance.AudioManager.Play2DSound("SFX_4arms", false, false, false);
        }

        if (type.Equals(typeof(Gameplay.MobController)))
        {
            JalleTix.Instance.AudioManager.Play2DSound("SFX_4arms", false, false, true);
        }

        if (type.Equals(typeof(IAController)))
        {
            JalleTix.Instance.AudioManager.Play2DSound("SFX_4arms", false, false, false);
        }
    }

    internal void DisplayInvulnerableBossTuchedFeedback(Vector3 bossPosition, Vector3 alienPosition)
    {
	    JalleTix.Instance.AudioManager.Play2DSound("SFX_ElectricShock", false, false, false);
        GameObject prefabInstance = Instantiate(OnInvulnerableBossTuchedBossFx, bossPosition, Quaternion.identity) as GameObject;
        Destroy(prefabInstance, 1.5f);

        GameObject prefabInstance2 = Instantiate(OnInvulnerableBossTuchedAlienFx, alienPosition, Quaternion.identity) as GameObject;
        Destroy(prefabInstance2, 1.5f);
    }

    internal void PlaySuperPowerEffect()
    {
        _superPowerEffectTween.transform.parent.gameObject.SetActive(true);
        _superPowerEffectTween.PlayForward();
    }

    internal void StopSuperPowerEffect()
    {
        // The coroutine and the "end" trigger start together, and the parent is hidden one second
        // later.
        StartCoroutine(DesactiveAfterTime(1));
        _superPowerEffectAnimator.SetTrigger("end");
    }

    IEnumerator DesactiveAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        _superPowerEffectTween.transform.parent.gameObject.SetActive(false); //desactivation après que l'animation de sortie soit terminée
    }


    /// <summary>
    /// Linear search over shakparameters. If nothing matches, it returns a value built inline with
    /// type none, inactive, and zero intensity and decay.
    /// </summary>
    internal ShakParameter GetShakeParametersByID (EShakType shakType)
    {
        ShakParameter shakparamtoreturn;
        for (int i = 0; i < shakparameters.Length; i++)
        {
            if (shakparameters[i].shakType == shakType)
            {
                shakparamtoreturn = shakparameters[i];
                return shakparamtoreturn;
            }                
        }
        shakparamtoreturn.shakType = EShakType.none;
        shakparamtoreturn.isActive = false;
        shakparamtoreturn.intensity = 0;
        shakparamtoreturn.decay = 0;
        return shakparamtoreturn;
    }

    void HandleCharacterDamaged(TouchableObject notUsed)
    {
        // Character damage always shows the "bad" colour.
        DisplayGlobalFeedback(false);
    }

    protected void RegisterForEvents()
    {
        Gameplay.CharacterController.OnCharacterTookDamage += HandleCharacterDamaged;

        TrapManageur.OnTrapTriggered += DisplayTrapMessage;
        TrapManageur.OnTrapTriggered += DisplayTrapFeedback;

        //Global feedback
        PlayPanel.OnTweenDone += HandleEndOfTween;

        HitPointsHandler.OnBossHealthChanged += DisplayHitBossFX;
        Gameplay.MobController.OnMobSmashed += DisplayHitMobFX;
    }

    protected void UnregisterForEvents()
    {
        Gameplay.CharacterController.OnCharacterTookDamage -= HandleCharacterDamaged;

        TrapManageur.OnTrapTriggered -= DisplayTrapMessage;
        TrapManageur.OnTrapTriggered -= DisplayTrapFeedback;

        //Global feedback
        PlayPanel.OnTweenDone -= HandleEndOfTween;

        HitPointsHandler.OnBossHealthChanged -= DisplayHitBossFX;
        Gameplay.MobController.OnMobSmashed -= DisplayHitMobFX;
    }

    /// <summary>
    /// After this call, SetupUIReferences must run again and the super power fields must be
    /// reassigned before the display methods are used.
    /// </summary>
    internal void ClearRef()
    {
        _superPowerEffectAnimator = null;
        _superPowerEffectTween = null;

        _feedBackTween = null;
        _flashTraps = null;
        _feedBackSprite = null;
        LigningEffect = null;
        trapInstance = null;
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
