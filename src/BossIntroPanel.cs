/*
 * Plays the boss-versus-alien intro. On transition-in it fills names, icons and fonts from the
 * game manager, and Update swaps from the first animator to the second once the first controller's
 * summed clip time has passed. GetAnimTime returns the total length of both.
 */
using UnityEngine;

class BossIntroPanel : BKPanel
{
	public UILabel bossLabel;
	public UISprite bossIconSprite;
	public UILabel alienLabel;
	public UISprite alienIconSprite;

	public Animator FirstAnim;
	float firstAnimTime;
    public Animator SecondAnim;
    float SecondAnimTime;
    float timer;



	protected override void Awake()
    {
        base.Awake();

        // Adds up every clip in the controller whether or not each one plays; for example, clips
        // of 1.5 s and 2 s give 3.5 s.
        RuntimeAnimatorController rc = FirstAnim.runtimeAnimatorController;
        for (int i = 0; i < rc.animationClips.Length; i++)
        {
            firstAnimTime += rc.animationClips[i].length;
        }

        rc = SecondAnim.runtimeAnimatorController;
        for (int i = 0; i < rc.animationClips.Length; i++)
        {
            SecondAnimTime += rc.animationClips[i].length;
        }
    }

	protected override void OnTransitionInComplete()
	{
		base.OnTransitionInComplete();
		alienLabel.text = JalleTix.Instance.GameManager.GetCurrentAlienName();
		alienIconSprite.spriteName = JalleTix.Instance.GameManager.CurrentAlienData._alienIconVS;
		alienLabel.bitmapFont = FontManageur.GetCurrentFont();
		
		bossLabel.text = JalleTix.Instance.GameManager.levelSelected.getName();
		bossIconSprite.spriteName = JalleTix.Instance.GameManager.levelSelected.BossIcon.name;
		bossLabel.bitmapFont = FontManageur.GetCurrentFont();
	}

    void Update()
    {
        timer += Time.deltaTime;
        // The timer is never reset in this class, so once the threshold is reached these lines run
        // again on every frame and keep the same active states.
        if (timer >= firstAnimTime)
        {
            FirstAnim.gameObject.SetActive(false);
            SecondAnim.gameObject.SetActive(true);
        }
    }

    internal float GetAnimTime()
    {
        return firstAnimTime + SecondAnimTime;
    }
}
