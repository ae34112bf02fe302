/*
 * Carousel button whose broadcast event carries its label text as the string argument when a label
 * is set.
 */
using UnityEngine;

class GameModeSelectionButton : CarouselButton
{
    protected override void BroadcastEvent(BKEventParameter args)
    {
        if(label != null)
        {
            args.strArgs = label.text;
        }
        
        base.BroadcastEvent(args);
    }
}
