/*
 * Restarts every countdown tween from its beginning each time the panel's show transition plays,
 * after the base transition runs.
 */
using UnityEngine;





class CountDownPanel : BKPanel {

   
	public UITweener[] countDownTween;


	
	protected override void PlayShowTransition()
	{
		base.PlayShowTransition ();
		for(int i=0;i<countDownTween.Length;i++)
		{
			countDownTween[i].ResetToBeginning();
			countDownTween[i].enabled=true;
			countDownTween[i].PlayForward();
		}
	}
}
