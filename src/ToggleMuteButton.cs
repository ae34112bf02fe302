using UnityEngine;

/// <summary>
/// Binds an NGUI toggle to the audio mute state. At Awake it starts the toggle in the current mute
/// state, and each change passes the toggle's value to ToggleMute.
/// </summary>
class ToggleMuteButton : MonoBehaviour
{
  UIToggle	button;
	
  void Awake()
  {
    button = GetComponent<UIToggle>();
    button.startsActive = Singleton<JalleTix>.Instance.AudioManager.IsMute;

    if (button != null)
      EventDelegate.Add(button.onChange, OnToggleChange);
  }
	
  void OnToggleChange()
  {
    // The toggle's current value is passed straight through, so a checked toggle requests mute as
    // true.
    Singleton<JalleTix>.Instance.AudioManager.ToggleMute(button.value);
  }
}
