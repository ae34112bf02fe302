/*
 * Shows a colored border for a limited time as feedback. Colors come from the current
 * configuration: the custom override, else the first one registered. Each request sets a target
 * color, shows the panel if no feedback is running, and restarts the countdown. Update eases the
 * texture toward that color every frame and hides the panel when the countdown runs out.
 */
using UnityEngine;

internal class FeedbackPanel : BKBasePanel
{

	internal FeedbackConfiguration CurrentConfiguration
	{
		get
		{
			if (this.customConfiguration != null)
			{
				return this.customConfiguration;
			}
			return this.defaultConfiguration;
		}
	}

	/// <summary>
	/// The first configuration to register stays the default, and each later one replaces the
	/// custom slot, so only one override is held at a time.
	/// </summary>
	internal void RegisterConfiguration(FeedbackConfiguration a_conf)
	{
		if (this.defaultConfiguration == null)
		{
			this.defaultConfiguration = a_conf;
			return;
		}
		this.customConfiguration = a_conf;
	}

	internal void RemoveCustomConfiguration()
	{
		this.customConfiguration = null;
	}

	internal void RequestGoodFeedback(float a_duration = 2f, bool a_isInstantColor = false)
	{
		this.RequestFeedback(this.CurrentConfiguration.goodColor, a_duration, a_isInstantColor);
	}

	internal void RequestBadFeedback(float a_duration = 2f, bool a_isInstantColor = false)
	{
		this.RequestFeedback(this.CurrentConfiguration.badColor, a_duration, a_isInstantColor);
	}

	internal void RequestFeedback(float a_duration = 2f, bool a_isInstantColor = false)
	{
		this.RequestFeedback(this.CurrentConfiguration.defaultColor, a_duration, a_isInstantColor);
	}

	internal void RequestFeedback(Color a_color, float a_duration = 2f, bool a_isInstantColor = false)
	{
		this._targetColor = a_color;
		if (a_isInstantColor)
		{
			this.borderTexture.color = this._targetColor;
		}
		// Show runs only when no feedback is active. A request made during active feedback just
		// retargets the color and resets the timer to a_duration rather than adding to it.
		if (this._timeRemaining <= 0f)
		{
			base.Show();
		}
		this._timeRemaining = a_duration;
	}

	private void Update()
	{
		// The lerp factor is colorLerpSpeed times deltaTime. At 5 and 60 fps, each frame closes
		// about 8% of the remaining gap, and this easing continues while the panel is hidden.
		this.borderTexture.color = Color.Lerp(this.borderTexture.color, this._targetColor, this.colorLerpSpeed * Time.deltaTime);
		if (this._timeRemaining > 0f)
		{
			this._timeRemaining -= Time.deltaTime;
			// Hide fires once, on the frame the countdown crosses zero, and the timer then stays
			// at or below zero until the next request.
			if (this._timeRemaining <= 0f)
			{
				this.Hide();
			}
		}
	}

	protected override void OnTransitionInComplete()
	{
	}

	protected override void OnTransitionOutComplete()
	{
	}

	public float colorLerpSpeed = 5f;

	public UITexture borderTexture;

	internal FeedbackConfiguration defaultConfiguration;

	internal FeedbackConfiguration customConfiguration;

	private Color _targetColor = Color.white;

	private float _timeRemaining;
}
