/*
 * Panel holding labels for a friction coefficient and a time scale.
 */
using UnityEngine;

class ControlPanel : BKPanel
{
    public UILabel FrictionCoefficientLabel;
    public UILabel TimeScaleLabel;

    internal void SetFrictionForce()
    {
		
    }

    internal void SetTimeScale()
    {
		
    }
}
