/*
 * A screen-space floating label that destroys itself after lifetime seconds. On destruction it
 * removes its widget from the panel given in SetData and fires UIFloatingTextDestroyed, which lets
 * the manager drop its entry.
 */
using System;
using UnityEngine;

internal class UIFloatingText : MonoBehaviour
{

	internal void SetData(string a_text, int a_id, UIPanel a_panel)
	{
		UILabel component = this.widget.GetComponent<UILabel>();
		if (component)
		{
			component.bitmapFont = FontManageur.GetCurrentFont();
			component.text = a_text;
			// If the text is at least as wide as the screen resolution, the label shrinks its
			// content and caps its width 10 pixels below the screen width; 1920 gives 1910.
			if (component.localSize.x >= (float)Screen.currentResolution.width)
			{
				component.overflowMethod = UILabel.Overflow.ShrinkContent;
				component.width = Screen.currentResolution.width - 10;
			}
		}
		this.id = a_id;
		this._panel = a_panel;
	}

	private void Update()
	{
		this._timeElapsed += Time.deltaTime;
		if (this._timeElapsed > this.lifetime)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnDestroy()
	{
		this._panel.RemoveWidget(this.widget);
		BKEventParameter bkeventParameter = new BKEventParameter();
		bkeventParameter.sender = this;
		JalleTix.Instance.EventManager.FireEvent(BKEventType.UIFloatingTextDestroyed, bkeventParameter);
	}

	public UIWidget widget;

	internal int id;

	private UIPanel _panel;

	public float lifetime = 3f;

	private float _timeElapsed;
}
