/*
 * Button that ignores clicks while Locked and shows its lock group and star panel according to its
 * lock state. When unlocked, clicks go to the BKButton handler and replay the linked tutorial
 * hand, if there is one.
 */
using UnityEngine;


public class LockableButton : BKButton
{

    public bool Locked = true;

    public GameObject LockGroup;

    public GameObject starPanel;

    internal TutoHandSelection tutoHandSelectionLevel;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnClick()
    {
        if (!Locked)
        {
            base.OnClick();
			if(tutoHandSelectionLevel != null)
				tutoHandSelectionLevel.play(false);
        }
    }

    internal void SetLock(bool block)
    {
        // Lock group and star panel are always opposite: a locked button shows the lock and hides
        // the stars.
        LockGroup.SetActive(block);
        Locked = block;
        if (starPanel != null)
        {
            starPanel.SetActive(!block);
        }
    }

    internal void SetStar(int numberStar)
    {
        if (Locked)
        {
            if (starPanel != null)
            {
                starPanel.SetActive(false);
            }
        }
        else
        {
            if (starPanel != null)
            {
                starPanel.SetActive(true);
                TweenScale[] tweens = starPanel.GetComponentsInChildren<TweenScale>();
                // Counting starts at 1, so the first TweenScale found is never driven. Tweens 1 to
                // numberStar play forward and the rest reverse; for example, 2 stars with four
                // tweens plays 1 and 2 and reverses 3.
                for (int i = 1; i < tweens.Length; i++)
                {
                    if (i <= numberStar)
                    {
                        tweens[i].PlayForward();
                    }
                    else
                    {
                        tweens[i].PlayReverse();
                    }
                }
            }
        }
    }
}
