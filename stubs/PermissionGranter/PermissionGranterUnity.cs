// Stand-in for the PartaGames permission plug-in (PartaGames.Android.PermissionGranterUnity). The
// device's answers come from the environment variable GAME_PERMISSIONS_DENIED: the permissions it
// lists (comma or space separated, full name "android.permission.CAMERA" or short "CAMERA") are
// denied, every other one is granted. The callback of a request is called on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PartaGames.Android
{
    public static class PermissionGranterUnity
    {
        private static readonly Dictionary<string, int> _requestCounts = new Dictionary<string, int>();

        public static bool IsPermissionGranted(string permission)
        {
            string denied = Environment.GetEnvironmentVariable("GAME_PERMISSIONS_DENIED") ?? string.Empty;
            string shortName = permission.Substring(permission.LastIndexOf('.') + 1);
            foreach (string entry in denied.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (entry == permission || entry == shortName)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// As the system answers: true only for a permission refused once, which may still be asked
        /// again; false before any request and after a second refusal (the user stopped being asked).
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(string permission)
        {
            int count;
            _requestCounts.TryGetValue(permission, out count);
            return !IsPermissionGranted(permission) && count == 1;
        }

        /// <summary>
        /// Asks for the permissions; on the next frame the callback is called once per permission
        /// with the device's answer.
        /// </summary>
        public static void GrantPermissions(string[] permissions, Action<string, bool> callback)
        {
            foreach (string permission in permissions)
            {
                int count;
                _requestCounts.TryGetValue(permission, out count);
                _requestCounts[permission] = count + 1;
                Debug.Log("[Permissions] request " + permission);
            }
            PlayerLoop.AtNextFrameEnd(delegate
            {
                foreach (string permission in permissions)
                {
                    callback(permission, IsPermissionGranted(permission));
                }
            });
        }
    }
}
