/*
 * After the base show transition, rewinds, enables and plays forward every tween listed in
 * tweenOnEnable.
 */
using UnityEngine;

internal class DisplayTweenPanel : BKPanel {
	public UITweener[] tweenOnEnable;
	protected override void PlayShowTransition() {
		base.PlayShowTransition ();
		for(int a = 0; a < tweenOnEnable.Length ; a++) {
			tweenOnEnable[a].ResetToBeginning();
			tweenOnEnable[a].enabled = true;
			tweenOnEnable[a].PlayForward();
		}
	}
}
