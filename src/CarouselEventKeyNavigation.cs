/*
 * Turns left and right key navigation into carousel previous and next events, and returns this
 * object so the focus stays in place.
 */
using UnityEngine;

class CarouselEventKeyNavigation : UIKeyNavigation
{
    protected override GameObject GetRight()
    {   
        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.CarouselNext);
        return this.gameObject;
    }
    
    protected override GameObject GetLeft()
    {   
        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.CarouselPrevious);
        return this.gameObject;
    }
}
