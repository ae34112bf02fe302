/*
 * Fills the carousel with game mode names and leaves out the mode that was current when the panel
 * woke. Each mode is shown as label text and as a sprite whose name is built from the mode name.
 */
using UnityEngine;
using System.Collections.Generic;

internal class GameModeSelectionPanel : CarouselBase
{
    private List<string> GameModeNameList = new List<string>();
    /// <summary>
    /// Read once in Awake, so a later change of the current mode does not affect the filter in
    /// InitializeElementList.
    /// </summary>
    private string CurrentGameModeName = string.Empty; 
    protected override void Awake()
    {
        base.Awake();
        CurrentGameModeName = JalleTix.Instance.GameManager.GetCurrentGameModeName();
    }

    /// <summary>
    /// Initialize list of game mode name id.
    /// Add the game mode in the list is different to the current game mode.
    /// </summary>
    protected override void InitializeElementList()
    {
        GameModeNameList.Clear();
        string[] GameModeNames = JalleTix.Instance.GameManager.GetGameModeNameList();
        for (int i = 0; i < GameModeNames.Length; ++i)
        {
            if (GameModeNames[i] != CurrentGameModeName)
            {
                GameModeNameList.Add(GameModeNames[i]);
            }
        }
    }
    protected override int GetElementCount()
    {
        if (GameModeNameList != null)
        {
            return GameModeNameList.Count;
        }
        return 0;
    }

    /// <summary>
    /// The label and the sprite are both optional, and a null one is skipped. A mode named X uses
    /// the sprite Menu_Button_X.
    /// </summary>
    protected override void SetButton(int ButtonIndex, int CurrentElement)
    {
        if (Buttons[ButtonIndex].label != null)
        {
            Buttons[ButtonIndex].label.text = GameModeNameList[CurrentElement];
        }
        if (Buttons[ButtonIndex].sprite != null)
        {
            Buttons[ButtonIndex].sprite.spriteName = "Menu_Button_" + GameModeNameList[CurrentElement];
        }        
    }
}
