/*
 * Restarts the credits by clearing the credit manager, then initialising it again.
 */
using UnityEngine;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
internal class BKCreditsPanel : BKMenuPanel
{
    public CreditManager manager;

    internal void ResetCredits()
    {
        manager.Clear();
        manager.Init();
    }
}
