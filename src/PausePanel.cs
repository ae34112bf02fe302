/*
 * Tints the locked buttons each time the pause panel is enabled. They are dimmed and partly
 * transparent while the game mode's current state is a Ben10TutorialState, and opaque white
 * otherwise.
 */
using UnityEngine;

class PausePanel : BKPanel
{
    public UISprite[] lockedButton;

    void OnEnable()
    {
        if (Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>().GetCurrentState() as Ben10TutorialState != null)
        {
            foreach (var lockButton in lockedButton)
            {
                lockButton.color = new Color(0.4274f,0.4274f,0.4274f,0.498f);
            }
        }
        else
        {
            foreach (var lockButton in lockedButton)
            {
                lockButton.color = new Color(1f,1f,1f,1f);
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
