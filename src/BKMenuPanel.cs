/*
 * Adds an optional back-button group to a panel. ShowBackButton and HideBackButton do nothing when
 * the group is unassigned or destroyed.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
internal class BKMenuPanel : BKPanel
{
    [Tooltip("The GameObject that contains the back button of this panel. Can be null.")]
    public GameObject backButtonGroup;


    internal void ShowBackButton()
    {
        if (backButtonGroup)
        {
            backButtonGroup.SetActive(true);
        }
    }

    internal void HideBackButton()
    {
        if (backButtonGroup)
        {
            backButtonGroup.SetActive(false);
        }
    }
}
