/*
 * Sends arrow navigation along the carousel's axis to GoNext or GoPrevious and keeps focus on this
 * object; the other axis falls back to the normal UIKeyNavigation lookup. Right and down move to
 * the next item, left and up to the previous one.
 */
using UnityEngine;

class CarouselKeyNavigation : UIKeyNavigation
{
    /// <summary>
    /// Must be assigned, because every override reads its Direction.
    /// </summary>
    public CarouselBase carousel;

    protected override GameObject GetRight()
    {   
        if(carousel.Direction == CarouselBase.CarouselDirection.Horizontal)
        {
            carousel.GoNext();
            // Returning this object keeps the selection in place while the carousel moves.
            return this.gameObject;
        }
        else
        {
            return base.GetRight();
        }
    }

    protected override GameObject GetLeft()
    {   
        if(carousel.Direction == CarouselBase.CarouselDirection.Horizontal)
        {
            carousel.GoPrevious();
            return this.gameObject;
        }
        else
        {
            return base.GetLeft();
        }
    }

    protected override GameObject GetUp()
    {   
        if(carousel.Direction == CarouselBase.CarouselDirection.Vertical)
        {
            Debug.Log("enter get up");
            carousel.GoPrevious();
            return this.gameObject;
        }
        else
        {
            return base.GetUp();
        }
    }

    protected override GameObject GetDown()
    {   

        Debug.Log(carousel.Direction);
        if(carousel.Direction == CarouselBase.CarouselDirection.Vertical)
        {
            Debug.Log("enter get up");
            carousel.GoNext();
            return this.gameObject;
        }
        else
        {
            return base.GetDown();
        }
    }
}
