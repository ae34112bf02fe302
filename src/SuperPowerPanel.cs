/*
 * Panel type that adds nothing to its BKPanel base.
 */
using UnityEngine;

class SuperPowerPanel : BKPanel
{
}
