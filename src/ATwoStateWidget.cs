/*
 * A button with a selected and an unselected state. Each change plays the matching tweens and
 * turns the listed behaviours and GameObjects on or off, with Deselect doing the opposite of
 * Select for every list. The state can be set animated through IsSelected or instantly through
 * Init. Start applies defaultState, animated, only if neither of those ran first. Dual tweens run
 * forward on select and in reverse on deselect, turning a tween that is already under way around
 * rather than restarting it.
 */
using System.Collections.Generic;
using UnityEngine;

internal class ATwoStateWidget : BKAEventButton
{
	public bool defaultState;

	[Tooltip("Tweens that will be play FORWARD when selecting the widget.")]
	public List<UITweener> selectTweens = new List<UITweener>();

	[Tooltip("Tweens that will be play FORWARD when unselecting the widget.")]
	public List<UITweener> deselectTweens = new List<UITweener>();

	[Tooltip("Tweens that will be play FORWARD when selecting the widget & REVERSE when unselecting the widget.")]
	public List<UITweener> dualTweens = new List<UITweener>();

	public List<MonoBehaviour> behavioursToSwitchOn;

	public List<MonoBehaviour> behavioursToSwitchOff;

	public List<GameObject> gameObjectsToActivate;

	public List<GameObject> gameObjectsToDisable;

	private bool _isInit;

	private bool _hasStart;

	private bool _isSelected;

	internal bool HasStart
	{
		get
		{
			return _hasStart;
		}
	}

	internal bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			// Marks the state as set from outside, so Start will not overwrite it with
			// defaultState.
			_isInit = true;
			if (value)
			{
				Select();
			}
			else
			{
				Deselect();
			}
		}
	}

	internal void Init(bool a_isSelected)
	{
		_isInit = true;
		if (a_isSelected)
		{
			Select(true);
		}
		else
		{
			Deselect(true);
		}
	}

	internal virtual void Start()
	{
		if (!_isInit)
		{
			IsSelected = defaultState;
		}
		_hasStart = true;
	}

	internal virtual void Select(bool a_instant = false)
	{
		_isSelected = true;
		PlaySelectTransition(a_instant);
		// The four lists are walked without null checks, so every entry must be assigned.
		foreach (MonoBehaviour item in behavioursToSwitchOn)
		{
			item.enabled = true;
		}
		foreach (MonoBehaviour item2 in behavioursToSwitchOff)
		{
			item2.enabled = false;
		}
		foreach (GameObject item3 in gameObjectsToActivate)
		{
			item3.SetActive(true);
		}
		foreach (GameObject item4 in gameObjectsToDisable)
		{
			item4.SetActive(false);
		}
	}

	internal virtual void Deselect(bool a_instant = false)
	{
		_isSelected = false;
		PlayDeselectTransition(a_instant);
		foreach (MonoBehaviour item in behavioursToSwitchOn)
		{
			item.enabled = false;
		}
		foreach (MonoBehaviour item2 in behavioursToSwitchOff)
		{
			item2.enabled = true;
		}
		foreach (GameObject item3 in gameObjectsToActivate)
		{
			item3.SetActive(false);
		}
		foreach (GameObject item4 in gameObjectsToDisable)
		{
			item4.SetActive(true);
		}
	}

	protected virtual void PlaySelectTransition(bool a_instant)
	{
		foreach (UITweener selectTween in selectTweens)
		{
			if (selectTween != null)
			{
				if (a_instant)
				{
					// Instant mode jumps straight to the tween's end value instead of playing it.
					selectTween.Sample(1f, true);
					continue;
				}
				selectTween.ResetToBeginning();
				selectTween.PlayForward();
			}
		}
		foreach (UITweener dualTween in dualTweens)
		{
			// Like selectTweens, empty dual tween slots are skipped.
			if (dualTween == null)
			{
				continue;
			}
			if (a_instant)
			{
				dualTween.Sample(1f, true);
			}
			else if (!dualTween.enabled)
			{
				// An idle dual tween starts forward from wherever it is. One running in reverse is
				// flipped with Toggle, and one already running forward is left alone.
				dualTween.PlayForward();
			}
			else if (dualTween.direction == AnimationOrTween.Direction.Reverse)
			{
				dualTween.Toggle();
			}
		}
	}

	protected virtual void PlayDeselectTransition(bool a_instant)
	{
		foreach (UITweener deselectTween in deselectTweens)
		{
			// Only tweens that are not currently running are restarted; one still playing keeps
			// going.
			if (!deselectTween.enabled)
			{
				if (a_instant)
				{
					deselectTween.Sample(1f, true);
					continue;
				}
				deselectTween.ResetToBeginning();
				deselectTween.PlayForward();
			}
		}
		foreach (UITweener dualTween in dualTweens)
		{
			if (dualTween == null)
			{
				continue;
			}
			if (a_instant)
			{
				// Deselecting instantly samples dual tweens at their start, the opposite end from
				// Select.
				dualTween.Sample(0f, true);
			}
			else if (!dualTween.enabled)
			{
				dualTween.PlayReverse();
			}
			else if (dualTween.direction == AnimationOrTween.Direction.Forward)
			{
				dualTween.Toggle();
			}
		}
	}
}
