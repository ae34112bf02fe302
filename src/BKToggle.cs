/*
 * Declares a concrete two-state widget that adds nothing to ATwoStateWidget.
 */
using UnityEngine;

class BKToggle : ATwoStateWidget
{
}
