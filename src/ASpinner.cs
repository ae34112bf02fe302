/*
 * Base for a UI spinner that steps an integer between the subclass-defined bounds Min and Max
 * using a more and a less button. Each press changes the value and keeps each button's enabled
 * state in step with the bounds. It then fires eventKey with a "+" or "-" argument. With
 * isRepeating set, the value wraps instead of stopping and both buttons stay enabled.
 */
using UnityEngine;

internal abstract class ASpinner : MonoBehaviour
{
	public SimpleButton moreButton;

	public SimpleButton lessButton;

	public UILabel displayLabel;

	public bool isRepeating;

	protected int _value;

	public string eventKey = "SpinnerUpdate";

	/// <summary>
	/// Setting Value updates the buttons but fires no event; only button presses fire one.
	/// </summary>
	internal int Value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
			moreButton.enabled = _value != Max || isRepeating;
			lessButton.enabled = _value != Min || isRepeating;
		}
	}

	protected abstract int Min
	{
		get;
	}

	protected abstract int Max
	{
		get;
	}

	protected virtual void Awake()
	{
		if (moreButton != null)
		{
			moreButton.callback += OnMoreButtonPress;
		}
		if (lessButton != null)
		{
			lessButton.callback += OnLessButtonPress;
		}
	}

	protected virtual void OnDestroy()
	{
		if (moreButton != null)
		{
			moreButton.callback -= OnMoreButtonPress;
		}
		if (lessButton != null)
		{
			lessButton.callback -= OnLessButtonPress;
		}
	}

	internal virtual void OnMoreButtonPress()
	{
		_value += IncreaseRate;
		if (isRepeating)
		{
			// Wraps past Max back to zero: with Max 4, 4 + 1 = 5, and 5 % 5 = 0.
			_value %= Max + 1;
		}
		_value = Mathf.Clamp(_value, Min, Max);
		moreButton.enabled = _value != Max || isRepeating;
		lessButton.enabled = _value != Min || isRepeating;
		BKEventParameter bKEventParameter = new BKEventParameter();
		bKEventParameter.sender = this;
		bKEventParameter.type = BKEventType.Custom;
		bKEventParameter.strArgs = "+";
		Singleton<JalleTix>.Instance.EventManager.FireEvent(eventKey, bKEventParameter);
	}

	internal virtual void OnLessButtonPress()
	{
		// DecreaseRate is added, so it is a signed rate; its default is -1, which lowers the value.
		_value += DecreaseRate;
		if (isRepeating && _value < Min)
		{
			// With Min 0 and Max 4, 0 - 1 = -1 becomes 4 + 1 + 1 = 6, which the clamp below brings
			// down to Max.
			_value = Max - _value + 1;
		}
		_value = Mathf.Clamp(_value, Min, Max);
		moreButton.enabled = _value != Max || isRepeating;
		lessButton.enabled = _value != Min || isRepeating;
		if (_value == Max && !isRepeating)
		{
			moreButton.enabled = false;
		}
		BKEventParameter bKEventParameter = new BKEventParameter();
		bKEventParameter.sender = this;
		bKEventParameter.type = BKEventType.Custom;
		bKEventParameter.strArgs = "-";
		Singleton<JalleTix>.Instance.EventManager.FireEvent(eventKey, bKEventParameter);
	}

	protected virtual int IncreaseRate
	{
		get
		{
			return 1;
		}
	}

	protected virtual int DecreaseRate
	{
		get
		{
			return -1;
		}
	}

	internal void SetText(string a_text)
	{
		if (displayLabel != null)
		{
			displayLabel.text = a_text;
		}
	}
}
