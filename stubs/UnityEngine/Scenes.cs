// Stand-in for the engine's scene loading and Application. Scenes have no content here: in host/ the
// mode scenes are empty; the tests build, on SceneManager.sceneLoaded, the objects a scene would hold.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private class Pending
        {
            internal string Name;
            internal LoadSceneMode Mode;
            internal AsyncOperation Operation;
        }

        private static readonly List<Pending> _pending = new List<Pending>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            _pending.Add(new Pending { Name = sceneName, Mode = mode });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            _pending.Add(new Pending { Name = sceneName, Mode = mode, Operation = op });
            return op;
        }

        /// <summary>Loads the scenes asked for since the last frame, in order.</summary>
        internal static void ProcessLoads()
        {
            List<Pending> loads = new List<Pending>(_pending);
            _pending.Clear();
            foreach (Pending p in loads)
            {
                Debug.Log("[Scene] load " + p.Name + " (" + p.Mode + ")");
                if (p.Mode == LoadSceneMode.Single) PlayerLoop.DestroySceneObjects();
                if (sceneLoaded != null) sceneLoaded(new Scene { name = p.Name }, p.Mode);
                if (p.Operation != null) p.Operation.Complete();
            }
        }

        internal static void ResetAll()
        {
            _pending.Clear();
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete() { isDone = true; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        tvOS = 31
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>GAME_DATA_DIR when set, else persistent/ under the working folder; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Fixed values in this stub. Unity reports the platform actually running, its play state,
        /// its bundle identifier and its network state.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static string bundleIdentifier { get { return "game"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

        public static void Quit()
        {
            Debug.Log("[Application] quit");
            PlayerLoop.QuitRequested = true;
        }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        /// <summary>Nothing is opened here; the call is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("[Application] open " + url); }

        /// <summary>Nothing is drawn here: the capture is a blank screen-sized PNG.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable fields fixed at 1920 by 1080 in this stub. In Unity they are
        /// read-only properties that give the window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }
    }
}
