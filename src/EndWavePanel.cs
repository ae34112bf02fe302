/*
 * Panel with no behaviour of its own beyond the base Awake.
 */
using UnityEngine;

class EndWavePanel : BKPanel
{

    protected override void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {

    }
}
