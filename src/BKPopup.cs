/*
 * Base for popups: Awake tags the object MenuPanel, creates the transition callbacks, registers
 * with the UI manager, removes the original root object and sets up tweens. Subclasses apply
 * request data in SetContent.
 */
using System;
using UnityEngine;

internal abstract class BKPopup : BKPanel
{
	internal abstract void SetContent(BKPopupData a_data);

	protected override void Awake()
	{
		if (base.gameObject.tag != "MenuPanel")
		{
			base.gameObject.tag = "MenuPanel";
		}
		this.panel = base.GetComponent<UIPanel>();
		GameObject gameObject = base.gameObject;
		while (gameObject.transform.parent != null)
		{
			gameObject = gameObject.transform.parent.gameObject;
		}
		this._transitionInComplete = new EventDelegate(new EventDelegate.Callback(this.OnTransitionInComplete));
		this._transitionOutComplete = new EventDelegate(new EventDelegate.Callback(this.OnTransitionOutComplete));
		Singleton<JalleTix>.Instance.UIManager.RegisterPopup(this);
		// The root is found before registration and destroyed after it, and only when this popup
		// is not itself the root.
		if (gameObject != base.gameObject)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (base.transitionType == PanelTransitionType.Default)
		{
			this.showTweens.Clear();
			this.hideTweens.Clear();
			this.dualTweens.Clear();
			this.SetUpDefaultTransitionTweens();
		}
		else if (base.transitionType == PanelTransitionType.Custom && this.dualTweens.Count == 0)
		{
			// Custom transitions without dual tweens get a default only for the side, show or
			// hide, that has no tweens.
			if (this.showTweens.Count == 0)
			{
				this.SetUpDefaultTransitionInTween();
			}
			if (this.hideTweens.Count == 0)
			{
				this.SetUpDefaultTransitionOutTween();
			}
		}
	}
}
