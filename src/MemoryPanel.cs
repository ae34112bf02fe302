/*
 * Gives the scene's memory buttons to the current MemoryGameMode in Awake, which numbers them and
 * builds its sequence manager. When hiding, it stops each button's light and fail tweens before
 * the base hide transition runs.
 */
using UnityEngine;

internal class MemoryPanel : BKPanel
{
    public Gameplay.MemoryButton[] MemoryButtons;
   
	protected override void Awake() {
		base.Awake ();
        //On envoi ici nos bouton à notredifficulté au gamemode
        Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>().SetButtons(MemoryButtons);
	}

	protected override void PlayHideTransition () {

        for (int indexButton = 0; indexButton < MemoryButtons.Length; indexButton++) {

            // Playing, rewinding and then disabling leaves each tween stopped at its start, so no
            // button keeps a leftover effect.
            for (int index = 0; index < MemoryButtons[indexButton].alightEffect.Length; index++) {
                MemoryButtons[indexButton].alightEffect[index].PlayForward();
                MemoryButtons[indexButton].alightEffect[index].ResetToBeginning();
                MemoryButtons[indexButton].alightEffect[index].enabled = false;
            }

            for (int index = 0; index < MemoryButtons[indexButton].failEffect.Length; index++)
            {
                MemoryButtons[indexButton].failEffect[index].PlayForward();
                MemoryButtons[indexButton].failEffect[index].ResetToBeginning();
                MemoryButtons[indexButton].failEffect[index].enabled = false;
            }
        }

		base.PlayHideTransition ();
	}
}
