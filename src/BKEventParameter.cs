/*
 * Carries an optional payload, sender, event type and text argument to event callbacks.
 */
using UnityEngine;

public class BKEventParameter
{
    internal object data = null;
    internal object sender = null;
    internal BKEventType type = BKEventType.BKET_None;
    internal string strArgs = null;

    internal BKEventParameter()
    {
    }
}
