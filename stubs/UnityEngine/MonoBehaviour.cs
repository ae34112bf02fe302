// Stand-in for the engine's MonoBehaviour: messages found by reflection, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awakened;
        [NonSerialized] internal bool _started;
        [NonSerialized] internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();

        internal class InvokeEntry
        {
            internal string Method;
            internal float Due;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine(this, routine);
            _coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in _coroutines.ToList()) c.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            _invokes.Add(new InvokeEntry { Method = methodName, Due = Time.time + time });
        }

        public void CancelInvoke() { _invokes.Clear(); }

        public static void print(object message) { Debug.Log(message); }

        internal void RunInvokes()
        {
            foreach (InvokeEntry entry in _invokes.ToList())
            {
                if (!_invokes.Contains(entry) || entry.Due > Time.time) continue;
                _invokes.Remove(entry);
                PlayerLoop.Call(this, entry.Method, null);
            }
        }

        internal void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToList())
            {
                if (_destroyed || !gameObject.activeInHierarchy) break;
                if (!c.Done && c.IsReady(endOfFrame)) c.Step();
            }
            _coroutines.RemoveAll(c => c.Done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators stepped by the player loop.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitingOn;
        private float _resumeAt;
        private int _startFrame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            Done = true;
            _stack.Clear();
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (_waitingOn is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (_waitingOn == null) return Time.frameCount > _startFrame;
            if (_waitingOn is WaitForSeconds) return Time.time >= _resumeAt;
            if (_waitingOn is Coroutine) return ((Coroutine)_waitingOn).Done;
            if (_waitingOn is AsyncOperation) return ((AsyncOperation)_waitingOn).isDone;
            if (_waitingOn is WWW) return ((WWW)_waitingOn).isDone;
            // Any other yielded value resumes at the next normal step pass, without the frame
            // check that null gets. Unity waits a frame for such a value, as for null.
            return true;
        }

        internal void Step()
        {
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Done = true;
                    Debug.LogException(e);
                    if (PlayerLoop.ThrowOnScriptError) throw new ScriptException(e);
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object y = top.Current;
                _startFrame = Time.frameCount;
                if (y is IEnumerator)
                {
                    _stack.Push((IEnumerator)y);
                    continue;
                }
                _waitingOn = y;
                if (y is WaitForSeconds) _resumeAt = Time.time + ((WaitForSeconds)y).Seconds;
                return;
            }
            Done = true;
        }
    }
}
