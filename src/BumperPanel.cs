/*
 * Plays a sequence of bumper pages one at a time. Each page is tweened in, held for
 * DisplayDuration seconds or until clicked, then tweened out before the next one appears. After
 * the last page it tweens out and sends NotifyNextBootScene upward. The single UITweener on this
 * object plays forward to show and reverse to hide, and its finish callback advances the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BumperPanel : MonoBehaviour {

    public GameObject[] Pages;
    public float DisplayDuration = 2.0f;

    private enum BumperStates { BS_Appearing, BS_Disappearing, BS_Exiting, BS_Displaying };

    private UITweener TransitionTweener = null;
    private BumperStates State = BumperStates.BS_Appearing;

    /// <summary>
    /// Starts at -1, so the first SetNextPage call shows page 0.
    /// </summary>
    private int CurrentPage = -1;

    private float DisplayTime = 0.0f;
    private bool ShouldDisappear = false;

#region Monobehaviour

	void Start () {
        TransitionTweener = this.GetComponent<UITweener>();

        // Without a UITweener nothing ever calls TransitionFinished, so the state stays appearing
        // and only the first page is shown.
        if (TransitionTweener != null) {
            TransitionTweener.onFinished.Add(new EventDelegate(TransitionFinished));
        }

        MakeNextBumperAppear();
	}

    void OnDestroy()
    {
        if (TransitionTweener != null)
        {
            TransitionTweener.onFinished.Clear();
        }
    }

    // Update is called once per frame
    void Update() {
        if (State == BumperStates.BS_Displaying) {
            DisplayTime += Time.deltaTime;

            if (ShouldDisappear || (DisplayTime >= DisplayDuration)) {
                // With three pages, page 2 satisfies 2 >= 2, so it exits instead of making another
                // page appear.
                bool bLastPage = CurrentPage >= Pages.Length - 1;

                ShouldDisappear = false;

                State = bLastPage ? BumperStates.BS_Exiting : BumperStates.BS_Disappearing;
                TransitionTweener.Play(false);
            }
        } else {
            DisplayTime = 0.0f;
        }
    }

    #endregion

    #region NGUI EVENTS

    void Clicked()
    {
        if (State == BumperStates.BS_Displaying)
        {
            // Clicks outside the displaying state are ignored, and the next Update consumes the
            // flag.
            ShouldDisappear = true;
        }
    }
    #endregion

#region Internals

    private void MakeNextBumperAppear() {
        SetNextPage();

        State = BumperStates.BS_Appearing;

        if (TransitionTweener != null) {
            TransitionTweener.Play(true);
        }
    }

    private void SetNextPage() {
        CurrentPage++;

        for (int i = 0; i < Pages.Length; ++i) {
            Pages[i].SetActive(i == CurrentPage);
        }
    }

    private void TransitionFinished() {
        if (State == BumperStates.BS_Appearing) {
            State = BumperStates.BS_Displaying;
        } else if (State == BumperStates.BS_Disappearing) {
            MakeNextBumperAppear();
        } else if (State == BumperStates.BS_Exiting) {
            // Waits 0.066 seconds before sending the message. Invoke finds the method by its name.
            this.Invoke("LaunchNextScene", 0.066f);
        }
    }

    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    protected void LaunchNextScene() {
        this.SendMessageUpwards("NotifyNextBootScene");
    }

#endregion

}
