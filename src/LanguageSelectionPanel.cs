using UnityEngine;
using System.Collections.Generic;

internal class LanguageSelectionPanel : CarouselBase
{
    private List<LanguageSelectionButtonData> LanguageDataList = new List<LanguageSelectionButtonData>();

    /// <summary>
    /// Build the list of language to be displayed according to the language defined in the localization utility (ends with: list of all language defined in the localization utility)
    /// </summary>
    protected override void InitializeElementList()
    {
        LanguageDataList.Clear();
       
        string DefaultLanguage = Localization.language;

        LanguageSelectionButtonData LanguageData = null;
        for (int i = 0; i < Localization.knownLanguages.Length; ++i)
		{
            LanguageData = new LanguageSelectionButtonData();
            LanguageData.selectedLanguage = Localization.knownLanguages[i];

            // Each language's flag sprite name comes from its own "Flag" localization entry.
            LanguageData.flagSpriteName = Localization.Get("Flag", Localization.knownLanguages[i]);
            LanguageDataList.Add(LanguageData);
		}

        // Reset the original language settings
        Localization.language = DefaultLanguage;
    }

    protected override int GetElementCount()
    {
        return LanguageDataList.Count;
    }

    protected override void SetButton(int ButtonIndex, int CurrentElement)
    {
        // Guards against an element index past the list; the cast requires every button to be a
        // LanguageSelectionButton.
        if (CurrentElement < LanguageDataList.Count)
        {
            ((LanguageSelectionButton)Buttons[ButtonIndex]).SetInformation(LanguageDataList[CurrentElement]);
        }
    }
}
