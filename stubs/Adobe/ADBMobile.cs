// Stand-in for the Adobe Mobile analytics plug-in (com.adobe.mobile.ADBMobile). Nothing is sent:
// each call is recorded in RecordedCalls (stand-in only, for tests) and printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.adobe.mobile
{
    public static class ADBMobile
    {
        /// <summary>
        /// Stand-in only: every call so far, e.g. "TrackAction(LevelCompleted, World=W, Level=L)".
        /// </summary>
        public static readonly List<string> RecordedCalls = new List<string>();

        public static void SetContext()
        {
            Record("SetContext", null, null);
        }

        public static void CollectLifecycleData()
        {
            Record("CollectLifecycleData", null, null);
        }

        public static void CollectLifecycleData(Dictionary<string, object> contextData)
        {
            Record("CollectLifecycleData", null, contextData);
        }

        public static void PauseCollectingLifecycleData()
        {
            Record("PauseCollectingLifecycleData", null, null);
        }

        public static void TrackAction(string action, Dictionary<string, object> contextData)
        {
            Record("TrackAction", action, contextData);
        }

        private static void Record(string call, string name, Dictionary<string, object> contextData)
        {
            List<string> args = new List<string>();
            if (name != null)
            {
                args.Add(name);
            }
            if (contextData != null)
            {
                args.AddRange(contextData.Select(p => p.Key + "=" + p.Value));
            }
            string line = call + "(" + string.Join(", ", args) + ")";
            RecordedCalls.Add(line);
            Debug.Log("[Analytics] " + line);
        }
    }
}
