/*
 * Panel holding a list of debug displays, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

internal class DebugPanel : BKPanel
{
    public List<DebugDisplay> displays;
}
