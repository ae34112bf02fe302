/*
 * Adds a round label to the end-game screen for the memory mode. The label is filled with the
 * memory score manager's wave count when the show transition starts, with the number first in
 * Arabic.
 */
using UnityEngine;
using UnityEngine.Assertions;

internal class NewEndGameAdScreenMemory : NewEndGameAdScreen
{
    public UILabel RoundLabel;
    private MemoryGameMode currentGameMemoryMode;

    protected override void Awake()
    {
        base.Awake();
        // Typed as the memory mode, separately from the base's currentGameMode, so its score
        // manager can be read directly.
        currentGameMemoryMode = JalleTix.Instance.GameManager.GetCurrentGameMode<MemoryGameMode>();
    }


    protected override void PlayShowTransition()
    {
        base.PlayShowTransition();

        if (Localization.language == "Arabic")
        {
            RoundLabel.bitmapFont = FontManageur.GetCurrentFont();
            RoundLabel.text = currentGameMemoryMode.scoreManageur.WaveCount.ToString() + " " + Localization.Get("MEMORY_ROUND");
        }
        else
        {
            RoundLabel.bitmapFont = FontManageur.GetCurrentFont();
            RoundLabel.text = Localization.Get("MEMORY_ROUND") + " " + currentGameMemoryMode.scoreManageur.WaveCount.ToString();
        }
        
    }
}
