#if UNITY_EDITOR
#define ENABLE_DEBUG_UI
#endif
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

[Obfuscation(Exclude = true)]
internal class BKBasePanel : MonoBehaviour
{
    internal UIPanel panel;

    public PanelTransitionType transitionType = PanelTransitionType.Default;

    [Tooltip("Tweens that will be play FORWARD when showing the panel.")]
    public List<UITweener> showTweens = new List<UITweener>();
    [Tooltip("Tweens that will be play FORWARD when hiding the panel.")]
    public List<UITweener> hideTweens = new List<UITweener>();
    [Tooltip("Tweens that will be play FORWARD when showing the panel & REVERSE when hiding the panel.")]
    public List<UITweener> dualTweens = new List<UITweener>();

    protected EventDelegate _transitionInComplete;
    protected EventDelegate _transitionOutComplete;

    //********************************************
    #region BaseFunction
    protected virtual void Awake()
    {
        // Set tag to "MenuPanel" so that it will be taken in charge by back button when needed
        if (this.gameObject.tag != "MenuPanel")
        {
            this.gameObject.tag = "MenuPanel";
        }
        panel = GetComponent<UIPanel>();

        _transitionInComplete = new EventDelegate(OnTransitionInComplete);
        _transitionOutComplete = new EventDelegate(OnTransitionOutComplete);

        if (transitionType == PanelTransitionType.Default)
        {
            showTweens.Clear();
            hideTweens.Clear();
            dualTweens.Clear();

            SetUpDefaultTransitionTweens();
        }
        // Automaticaly set default tweens on custom transition if no tween has been set manually.
        else if (transitionType == PanelTransitionType.Custom && dualTweens.Count == 0)
        {
            if (showTweens.Count == 0)
            {
                SetUpDefaultTransitionInTween();
            }
            if (hideTweens.Count == 0)
            {
                SetUpDefaultTransitionOutTween();
            }
        }
    }
    #endregion
    //********************************************
    #region Show/Hide
    //===========================================
    internal void Show()
    {
        gameObject.SetActive(true);

        // play the correct transition
        if (transitionType != PanelTransitionType.None)
        {
            PlayShowTransition();
        }
        else
        {
            ShowInstantly();
        }
    }

    internal void Hide()
    {
        if (transitionType != PanelTransitionType.None)
        {
            PlayHideTransition();
        }
        else
        {
            HideInstantly();
        }
    }

    void ShowInstantly()
    {
        BKEventParameter param = new BKEventParameter();
        param.sender = this;
        param.type = BKEventType.PanelShown;
        param.strArgs = this.name;
        gameObject.SetActive(true);

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.PanelShown.ToString(), param);
    }

    void HideInstantly()
    {
        BKEventParameter param = new BKEventParameter();
        param.sender = this;
        param.type = BKEventType.PanelHiden;
        param.strArgs = this.name;
        gameObject.SetActive(false);

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.PanelHiden.ToString(), param);
    }
    #endregion
    //********************************************
    #region Transition
    //===========================================
    protected virtual void PlayShowTransition()
    {
        if (showTweens.Count > 0)
        {
            showTweens[0].onFinished.Clear();
            showTweens[0].AddOnFinished(_transitionInComplete);
        }
        else if (dualTweens.Count > 0)
        {
            dualTweens[0].onFinished.Clear();
            dualTweens[0].AddOnFinished(_transitionInComplete);
        }

        foreach (UITweener tween in showTweens)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        foreach (UITweener tween in dualTweens)
        {
            tween.PlayForward();
        }
    }

    protected virtual void PlayHideTransition()
    {
        if (hideTweens.Count > 0)
        {
            hideTweens[0].onFinished.Clear();
            hideTweens[0].AddOnFinished(_transitionOutComplete);
        }
        else if (dualTweens.Count > 0)
        {
            dualTweens[0].onFinished.Clear();
            dualTweens[0].AddOnFinished(_transitionOutComplete);
        }

        foreach (UITweener tween in hideTweens)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        foreach (UITweener tween in dualTweens)
        {
            tween.PlayReverse();
        }
    }

    protected virtual void OnTransitionInComplete()
    {
        BKEventParameter param = new BKEventParameter();
        param.sender = this;
        param.type = BKEventType.PanelTransitionInComplete;
        param.strArgs = this.name;

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.PanelTransitionInComplete, param);

        // Fire also PanelShown when transition complete
        param = new BKEventParameter();
        param.sender = this;
        param.type = BKEventType.PanelShown;
        param.strArgs = this.name;

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.PanelShown, param);
    }

    protected virtual void OnTransitionOutComplete()
    {
        gameObject.SetActive(false);

        BKEventParameter param = new BKEventParameter();
        param.sender = this;
        param.type = BKEventType.PanelTransitionOutComplete;
        param.strArgs = this.name;

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.PanelTransitionOutComplete, param);

        // Fire also PanelHiden when transition complete
        param = new BKEventParameter();
        param.sender = this;
        param.type = BKEventType.PanelHiden;
        param.strArgs = this.name;

        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.PanelHiden, param);
    }

    /// <summary>
    /// Sets the up default transition tweens. WARNING this fonction is overwritten in BKPanel class. If you modify something you should also modify the code in BKPanel class, and vice versa.
    /// </summary>
    protected virtual void SetUpDefaultTransitionTweens()
    {
        // setup dual tweens here

        TweenAlpha tween = (TweenAlpha)gameObject.AddComponent(typeof(TweenAlpha));
        tween.duration = 0.2f;
        tween.from = 0f;
        tween.to = 1f;
        tween.ignoreTimeScale = true;
        tween.enabled = false;
        dualTweens.Add(tween);
    }

    /// <summary>
    /// Sets the up default transition in tween (don't forget  to reset the tween and the panel alpha before just to be sure)
    /// </summary>
    protected virtual void SetUpDefaultTransitionInTween()
    {
        // setup show tween here

        TweenAlpha tween = (TweenAlpha)gameObject.AddComponent(typeof(TweenAlpha));
        tween.duration = 0.2f;
        tween.from = 0f;
        tween.to = 1f;
        tween.ignoreTimeScale = true;
        tween.enabled = false;
        showTweens.Add(tween);
    }

    /// <summary>
    /// Sets the up default transition out tween (don't forget  to reset the tween and the panel alpha before just to be sure)
    /// </summary>
    protected virtual void SetUpDefaultTransitionOutTween()
    {
        // setup hide tween here
        TweenAlpha tween = (TweenAlpha)gameObject.AddComponent(typeof(TweenAlpha));
        tween.duration = 0.2f;
        tween.from = 1f;
        tween.to = 0f;
        tween.ignoreTimeScale = true;
        tween.enabled = false;
        hideTweens.Add(tween);
    }
    #endregion
}
