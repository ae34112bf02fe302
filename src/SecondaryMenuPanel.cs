/*
 * Gives BKMenuPanel a separate type without adding any behavior.
 */
using UnityEngine;

internal class SecondaryMenuPanel : BKMenuPanel
{
}
