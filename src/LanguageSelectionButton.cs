/*
 * Carousel button for one language. SetInformation sets the flag sprite and stores the language
 * string, which BroadcastEvent then sends as the event's string argument.
 */
using UnityEngine;

class LanguageSelectionButton : CarouselButton
{
    private string _currentLanguage;
    private UISprite _background;
    
    protected override void BroadcastEvent(BKEventParameter args)
    {
        args.strArgs = _currentLanguage;
        base.BroadcastEvent(args);
    }

    /// <summary>
    /// If this never runs, the broadcast carries a null string argument.
    /// </summary>
    internal void SetInformation(LanguageSelectionButtonData a_data)
    {
		if(sprite)
		{
	        sprite.spriteName = a_data.flagSpriteName;
		}

        _currentLanguage = a_data.selectedLanguage;
    }
}

public class LanguageSelectionButtonData
{
    internal string selectedLanguage;
    internal string flagSpriteName;
}
