// Stand-in for the engine's Input: keys, mouse, touches, gyro and acceleration. The Simulate* calls
// are stand-in only: host/ and tests use them, and the game sees the change on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        A = 97,
        F = 102,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        PageUp = 280,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        JoystickButton0 = 330,
        JoystickButton14 = 344
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration;
        public float deltaTime;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
        public Vector3 gravity = new Vector3(0f, -1f, 0f);
        public Vector3 userAcceleration = Vector3.zero;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<KeyCode, bool>> _pending = new List<KeyValuePair<KeyCode, bool>>();
        private static List<Touch> _touches = new List<Touch>();
        private static List<Touch> _pendingTouches;
        private static string _typed = "";

        public static Vector3 mousePosition = Vector3.zero;
        public static readonly Gyroscope gyro = new Gyroscope();
        /// <summary>The characters of the keys that went down this frame.</summary>
        public static string inputString { get { return _typed; } }

        public static bool GetKey(KeyCode key) { return _held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>"Horizontal" and "Vertical" come from the arrow keys; any other axis is 0, as an
        /// axis the input settings do not name.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
            return 0f;
        }

        public static string[] GetJoystickNames() { return new string[0]; }

        public static int touchCount { get { return _touches.Count; } }
        public static Touch GetTouch(int index) { return _touches[index]; }

        /// <summary>No accelerometer here: no samples.</summary>
        public static AccelerationEvent[] accelerationEvents { get { return new AccelerationEvent[0]; } }

        /// <summary>Stand-in only: presses (true) or releases (false) a key or mouse button from the next frame.</summary>
        public static void SimulateKey(KeyCode key, bool pressed) { _pending.Add(new KeyValuePair<KeyCode, bool>(key, pressed)); }

        /// <summary>Stand-in only: the touches seen from the next frame.</summary>
        public static void SimulateTouches(params Touch[] touches) { _pendingTouches = touches.ToList(); }



        internal static void BeginFrame()
        {
            _down.Clear();
            _up.Clear();
            _typed = "";
            foreach (KeyValuePair<KeyCode, bool> p in _pending)
            {
                if (p.Value && _held.Add(p.Key))
                {
                    _down.Add(p.Key);
                    _typed += Typed(p.Key);
                }
                if (!p.Value && _held.Remove(p.Key)) _up.Add(p.Key);
            }
            _pending.Clear();
            if (_pendingTouches != null)
            {
                _touches = _pendingTouches;
                _pendingTouches = null;
            }
        }

        /// <summary>As the engine types them: letters lower case, digits, space, and "\n" for Return.</summary>
        private static string Typed(KeyCode key)
        {
            int c = (int)key;
            if (key == KeyCode.Return) return "\n";
            return c == ' ' || (c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') ? ((char)c).ToString() : "";
        }

        internal static void ResetAll()
        {
            _typed = "";
            _held.Clear();
            _down.Clear();
            _up.Clear();
            _pending.Clear();
            _touches = new List<Touch>();
            _pendingTouches = null;
            mousePosition = Vector3.zero;
            gyro.enabled = false;
            gyro.attitude = Quaternion.identity;
            gyro.gravity = new Vector3(0f, -1f, 0f);
            gyro.userAcceleration = Vector3.zero;
        }
    }
}
