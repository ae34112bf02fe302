// Stand-in for the engine's player loop. PlayerLoop is a stand-in-only entry: host/ and tests call
// RunFrame() to run one deterministic frame (fixed step, no wall clock).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The stand-in's fixed frame step, in seconds.</summary>
        public const float Step = 1f / 30f;

        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime = Step;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; internal set; }
    }

    public static class PlayerLoop
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> _methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        /// <summary>Set by Application.Quit; host/ ends its loop when it is.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects() { return _objects.Where(g => !g._destroyed).ToList(); }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return LiveObjects().SelectMany(g => g._components.OfType<MonoBehaviour>().ToList()).ToList();
        }

        /// <summary>Runs one frame: time, input, scene loads, Start, FixedUpdate, physics, Update,
        /// Invoke and coroutines, LateUpdate, end-of-frame coroutines, then pending destroys.</summary>
        public static void RunFrame()
        {
            Time.unscaledDeltaTime = Time.Step;
            Time.deltaTime = Time.Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.Step;
            Time.frameCount++;
            Input.BeginFrame();
            SceneManager.ProcessLoads();

            RunStarts();
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) SendToObject(b, "FixedUpdate");
            Physics2D.Simulate();
            RunStarts();
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) SendToObject(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b._destroyed && b.gameObject.activeInHierarchy)
                {
                    if (b.enabled) b.RunInvokes();
                    b.StepCoroutines(false);
                }
            }
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) SendToObject(b, "LateUpdate");
            foreach (MonoBehaviour b in Behaviours()) if (!b._destroyed && b.gameObject.activeInHierarchy) b.StepCoroutines(true);
            ProcessDestroys();
            FrameEnded?.Invoke();
        }

        /// <summary>Raised at the end of each frame (stand-in only; the components that advance
        /// with time hook it).</summary>
        public static event Action FrameEnded;

        /// <summary>Stand-in only: runs an action at the end of the next frame, as a device's or a
        /// service's answer arrives.</summary>
        public static void AtNextFrameEnd(Action action)
        {
            int frame = Time.frameCount;
            Action run = null;
            run = delegate
            {
                if (Time.frameCount <= frame) return;
                FrameEnded -= run;
                action();
            };
            FrameEnded += run;
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b._destroyed && b._started && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b._destroyed && !b._started && b._awakened && b.enabled && b.gameObject.activeInHierarchy).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    if (b._started || b._destroyed) continue;
                    b._started = true;
                    object r = Call(b, "Start", null);
                    if (r is System.Collections.IEnumerator) b.StartCoroutine((System.Collections.IEnumerator)r);
                }
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c.gameObject.activeInHierarchy) Activate(c);
        }

        internal static void OnActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go._components.ToList())
            {
                if (c._destroyed) continue;
                if (active)
                {
                    Activate(c);
                }
                else
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        b.StopAllCoroutines();
                        if (b._awakened && b.enabled) SendToObject(b, "OnDisable");
                    }
                }
            }
        }

        private static void Activate(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            if (!b._awakened)
            {
                b._awakened = true;
                SendToObject(b, "Awake");
            }
            if (b.enabled && !b._destroyed && b.gameObject.activeInHierarchy) SendToObject(b, "OnEnable");
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b._awakened || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            SendToObject(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            List<KeyValuePair<Object, float>> due = _destroyQueue.Where(p => p.Value <= Time.time).ToList();
            foreach (KeyValuePair<Object, float> p in due)
            {
                _destroyQueue.Remove(p);
                if (Object.IsAlive(p.Key)) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (GameObject g in go.Subtree().Reverse().ToList())
                {
                    bool active = g.activeInHierarchy;
                    foreach (Component c in g._components.ToList()) DestroyComponent(c, active);
                    g._destroyed = true;
                }
                if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
                _objects.RemoveAll(g => g._destroyed);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject._components.Remove(comp);
                return;
            }
            obj._destroyed = true;
            SendToObject(obj, "OnDestroy");
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c._destroyed) return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                b.StopAllCoroutines();
                b.CancelInvoke();
                if (active && b._awakened && b.enabled) SendToObject(b, "OnDisable");
                if (b._awakened) SendToObject(b, "OnDestroy");
            }
            c._destroyed = true;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad (a single-mode scene load).</summary>
        internal static void DestroySceneObjects()
        {
            foreach (GameObject g in LiveObjects())
            {
                if (!g._destroyed && g.transform._parent == null && !g._keptOnLoad) DestroyNow(g);
            }
        }

        /// <summary>Stand-in only: destroys every object and resets time, input and scenes, so that a
        /// test starts from an empty player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in LiveObjects()) if (g.transform._parent == null) DestroyNow(g);
            _objects.Clear();
            _destroyQueue.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.frameCount = 0;
            QuitRequested = false;
            Input.ResetAll();
            SceneManager.ResetAll();
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Tuple<Type, string, int> key = Tuple.Create(type, name, argCount);
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            _methods[key] = found;
            return found;
        }

        /// <summary>The message method by name at any access level; with a value, a one-parameter form
        /// is tried first, then the parameterless one; without, the parameterless one first.</summary>
        private static MethodInfo Resolve(Type type, string name, object value, out object[] args)
        {
            MethodInfo m = value != null ? FindMethod(type, name, 1) : null;
            args = new object[] { value };
            if (m != null) return m;
            m = FindMethod(type, name, 0);
            if (m != null)
            {
                args = null;
                return m;
            }
            return value == null ? FindMethod(type, name, 1) : null;
        }

        /// <summary>Calls a message method (see Resolve); null when there is none.</summary>
        internal static object Call(object target, string name, object value)
        {
            object result;
            Invoke(target, name, value, out result);
            return result;
        }

        private static bool Invoke(object target, string name, object value, out object result)
        {
            object[] args;
            MethodInfo m = Resolve(target.GetType(), name, value, out args);
            result = null;
            if (m == null) return false;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (ThrowOnScriptError) throw new ScriptException(e.InnerException);
            }
            return true;
        }

        /// <summary>Stand-in only: a test sets this so that an exception in a script fails it instead
        /// of being logged and swallowed, as the engine does.</summary>
        public static bool ThrowOnScriptError;

        internal static bool SendToObject(object target, string name) { return SendToObject(target, name, null); }

        internal static bool SendToObject(object target, string name, object value)
        {
            object result;
            return Invoke(target, name, value, out result);
        }
    }

    /// <summary>Stand-in only: a script's exception, raised when PlayerLoop.ThrowOnScriptError is set.</summary>
    public class ScriptException : Exception
    {
        public ScriptException(Exception inner) : base(inner.Message, inner) { }
    }
}
