/*
 * Two-state button that marks itself selected while enabled. A click while enabled runs the base
 * click handling and then the registered callback.
 */
using UnityEngine;

class SimpleButton : ATwoStateWidget
{
    internal delegate void OnClickCallback();
    internal event OnClickCallback callback;

    protected override void OnClick()
    {
        if(enabled)
        {
            base.OnClick();
            if(callback != null)
            {
                callback();
            }
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        IsSelected = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        IsSelected = false;
    }
}
