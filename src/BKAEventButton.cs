/*
 * Base for buttons that fire an event through the event manager when clicked, optionally playing a
 * sound first. OnClick passes the click on only when the component is enabled, eventKey is set and
 * the once-only flag allows it. When isUIManagerRelated is set, the UI manager must also report
 * Idle.
 */
using UnityEngine;

public abstract class BKAEventButton : MonoBehaviour
{
	[Tooltip("The type of the event fired. If custom is selected, you can define your own event key. Only used by the custom inspector to generate the EventKey.")]
	[HideInInspector]
	public BKEventType type = BKEventType.Next;

	[Tooltip("The custom key of the event fired.")]
	[HideInInspector]
	public string eventKey = string.Empty;

	[HideInInspector]
	[Tooltip("The sound that will be played OnClick.")]
	public string soundToPlay = string.Empty;

	[HideInInspector]
	[Tooltip("The strArg to send in the EventParameter object.")]
	public string strArg = string.Empty;

	[HideInInspector]
	[Tooltip("Wether or not this button can be triggered multiple times.")]
	public bool triggerOnlyOnce = true;

	[Tooltip("Wether or not this button is waiting for the UIManager to be idle.")]
	[HideInInspector]
	public bool isUIManagerRelated;

	protected bool _didTrigger;

	protected virtual void OnEnable()
	{
		// Resetting here makes triggerOnlyOnce apply per enable cycle: disabling and re-enabling
		// the button lets it fire again.
		_didTrigger = false;
	}

	protected virtual void OnDisable()
	{
		_didTrigger = false;
	}

	protected virtual void OnClick()
	{
		if (base.enabled && (!triggerOnlyOnce || !_didTrigger) && !eventKey.Equals(string.Empty) && (Singleton<JalleTix>.Instance.UIManager.State == UIManager.UIState.Idle || !isUIManagerRelated))
		{
			PerformClick();
		}
	}

	protected virtual void PerformClick()
	{
		// Set before the event fires, so a handler that clicks again is already blocked when
		// triggerOnlyOnce is true.
		_didTrigger = true;
		BKEventParameter bKEventParameter = new BKEventParameter();
		bKEventParameter.sender = this;
		bKEventParameter.type = type;
		bKEventParameter.strArgs = strArg;
		if (soundToPlay != null && soundToPlay.Length != 0)
		{
			Singleton<JalleTix>.Instance.AudioManager.Play2DSound(soundToPlay);
		}
		BroadcastEvent(bKEventParameter);
	}

	protected virtual void BroadcastEvent(BKEventParameter args)
	{
		if (eventKey != null && eventKey.Length != 0)
		{
			Singleton<JalleTix>.Instance.EventManager.FireEvent(eventKey, args);
		}
	}
}
