/*
 * Drives a paged disclaimer screen. For the first durationPub seconds it shows the warningPub
 * objects, then it turns a page of DisclaimerPagesPanel every DelayBeforeNextPage seconds. Next
 * events and key presses also turn the page, and Back events step back one page. Skip events send
 * NotifyNextBootScene up the hierarchy once per enable, guarded by didTrigger. Event subscriptions
 * follow enable and disable, while the key handlers follow Awake and OnDestroy.
 */
using UnityEngine;
using System.Reflection;


public class DisclaimerHUDPanel : MonoBehaviour  {

    public GameObject       BackButton;
    public GameObject       NextButton;

    public DisclaimerPagesPanel PagesPanel;

    public GameObject[] warningPub;
    /// <summary>
    /// While this is true, GoNext ignores every request, so pages cannot change during the warning
    /// display.
    /// </summary>
    private bool		pubIsDisplay = false;
    public float		DelayBeforeNextPage = 5.0f;
    /// <summary>
    /// This is only counted down and is not restored in OnEnable, so re-enabling the panel does not
    /// show the warning again.
    /// </summary>
    public float 		durationPub = 2.0f;

    /// <summary>
    /// Seconds left before the next automatic page turn; the countdown only runs while the value is
    /// above zero.
    /// </summary>
    private float		internalCounter = -1.0f;

    public BKButton     SkipDisclamerButton;

    protected bool      didTrigger = false;

    void OnEnable()
    {
        didTrigger = false;
        internalCounter = DelayBeforeNextPage;
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Back, OnGoBack);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Next, OnGoNext);
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Skip, OnSkip);
    }

    void OnCameraReady()
    {
        internalCounter = DelayBeforeNextPage;
    }

    void OnDisable()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Back, OnGoBack);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Next, OnGoNext);
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.Skip, OnSkip);
    }

    private void OnGoBack(BKEventParameter a_args)
    {
        GoBack();
    }

    private void OnGoNext(BKEventParameter a_args)
    {
        GoNext(true);
    }

	private void OnSkip(BKEventParameter a_args)
	{
		// Setting the counter to 10 seconds pushes the next automatic page turn further out after
		// a skip.
		internalCounter = 10.0f;
		if (!didTrigger)
		{
			didTrigger = true;
			this.SendMessageUpwards("NotifyNextBootScene");
		}
	}

    private void UpdateDisplay()
    {
        if (PagesPanel == null)
        {
            return;
        }

        if (NextButton)
        {
            NextButton.SetActive(true);
        }

        if (BackButton)
        {
            BackButton.SetActive(PagesPanel.PreviousPageAvailable);
        }
    }

	[Obfuscation(Exclude = true)]
    protected void GoBack()
    {
        if (PagesPanel)
        {
            PagesPanel.GoToPreviousPage();
            UpdateDisplay();
        }
    }

	[Obfuscation(Exclude = true)]
    protected void GoNext(bool tuched)
    {
        // The last-page branch also calls GoToNextPage, which wraps to page 0, and shows the skip
        // button. Both branches restart the countdown, so pages keep cycling. For example, with 3
        // pages and the 5-second default, pages 2, 3 and 1 appear 5, 10 and 15 seconds after the
        // warning ends.
        if (PagesPanel && !pubIsDisplay)
        {
			if (PagesPanel.NextPageAvailable)
			{
				internalCounter = DelayBeforeNextPage;

				PagesPanel.GoToNextPage();
				UpdateDisplay();
			}
			else
			{
				// last page displayed, show skip button
				SkipDisclamerButton.gameObject.SetActive(true);

				internalCounter = DelayBeforeNextPage;
				
				PagesPanel.GoToNextPage();
				UpdateDisplay();
			}
        }
    }

	void Update()
	{
		// displayPub(true) runs every frame until durationPub reaches zero, and the page countdown
		// is frozen until then. After that, the hide and UpdateDisplay run in one frame only,
		// because displayPub(false) clears pubIsDisplay.
		if(durationPub > 0.0f)
		{
			displayPub(true);
			durationPub -= Time.deltaTime;
		}
		else
		{
			if(pubIsDisplay)
			{
				displayPub(false);
				UpdateDisplay();
			}
			if(internalCounter > 0.0f)
			{
				internalCounter -= Time.deltaTime;
				if(internalCounter <= 0.0f)
				{
					GoNext(false);
				}
			}
		}

	}

    void Awake()
    {
        // These handlers stay attached while the panel is disabled, since they are removed only in
        // OnDestroy. Both the submit key and the back key call GoNext(false).
        Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.SubmitNavig].onPressed += OnSubmitNavig;
        Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Back].onPressed += OnBackNavig;
    }

    void OnDestroy()
    {
        Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.SubmitNavig].onPressed -= OnSubmitNavig;
        Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Back].onPressed -= OnBackNavig;
    }

    void OnSubmitNavig(bool a_isPressed)
    {
        if (a_isPressed)
        {
            GoNext(false);
        }
    }

    void OnBackNavig(bool a_isPressed)
    {
        if (a_isPressed)
        {
            GoNext(false);
        }
    }

	private void displayPub(bool display)
	{
		pubIsDisplay = display;
		
		foreach(GameObject pub in warningPub)
		{
			pub.SetActive(display);
		}
	}
}
