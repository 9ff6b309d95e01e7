// Stand-in for Unity's player loop (Unity is not on this machine): EngineLoop steps one frame in Unity's order for the host; Time, coroutines and their yield instructions; Unity's messages found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Time keeps only these values, with none of Unity's fixedDeltaTime, unscaledDeltaTime or
    /// realtimeSinceStartup. Inside FixedUpdate, time reads the frame's time, while Unity gives
    /// Time.fixedTime there.
    /// </summary>
    public static class Time
    {
        private static float _timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => _timeScale;
            set => _timeScale = Math.Max(0f, value);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Routine
        }

        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int yieldFrame;
        internal float until;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (wait)
            {
                case Wait.Frame:
                    return !endOfFrame && Time.frameCount > yieldFrame;
                case Wait.Seconds:
                    return !endOfFrame && Time.time >= until - 1e-5f;
                case Wait.EndOfFrame:
                    return endOfFrame;
                default:
                    return waitFor.done;
            }
        }
    }

    public static class EngineLoop
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> _pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Type, int> _orders = new Dictionary<Type, int>();

        // When set, an exception thrown by game code propagates to the host; otherwise it is logged and the frame goes on, as in Unity.
        public static bool RethrowExceptions { get; set; }

        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            // The host's step is scaled and used with no upper limit, whereas Unity clamps a long
            // frame's deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            MaxSdk.Step();
            RunStarts();
            // One fixed step per frame, of the frame's scaled length; none while time is stopped.
            if (Time.deltaTime > 0f)
            {
                SendToAll(Msg.FixedUpdate, Started);
                Physics.Simulate(Time.deltaTime);
                RunStarts();
            }
            SendToAll(Msg.Update, Started);
            ResumeCoroutines(false);
            SendToAll(Msg.LateUpdate, Started);
            ResumeCoroutines(true);
            ProcessDestroys();
            SceneManager.ProcessPendingLoad();
        }

        public static void Reset()
        {
            try
            {
                DestroyRoots(false);
            }
            finally
            {
                GameObject.all.Clear();
                behaviours.Clear();
                _coroutines.Clear();
                _pendingDestroy.Clear();
                Physics.ResetContacts();
                Input.Reset();
                GUI.Reset();
                SceneManager.ResetState();
                MaxSdk.Reset();
                AppTrackingTransparency.Reset();
                Facebook.Unity.FB.Reset();
                Time.deltaTime = Time.time = Time.timeSinceLevelLoad = 0f;
                Time.frameCount = 0;
                Time.timeScale = 1f;
            }
        }

        public static void Quit()
        {
            SendToAll(Msg.OnApplicationQuit, b => b.awoken && b.gameObject.activeInHierarchy);
            DestroyRoots(false);
        }

        public static void Focus(bool focus) => SendToAll(Msg.OnApplicationFocus, b => b.awoken && b.gameObject.activeInHierarchy, focus);

        /// <summary>
        /// Each call sends OnGUI once to each behaviour that is on, whereas Unity calls OnGUI
        /// several times a frame, once per GUI event such as layout and repaint.
        /// </summary>
        public static void Gui() => SendToAll(Msg.OnGUI, b => b.isOn);

        internal static void DestroyRoots(bool keepDontDestroyOnLoad)
        {
            foreach (var go in GameObject.all.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !(keepDontDestroyOnLoad && go.dontDestroyOnLoad))
                {
                    DestroyNow(go);
                }
            }
            GameObject.all.RemoveAll(g => g.destroyed);
        }

        internal static void Report(Exception e)
        {
            if (RethrowExceptions)
            {
                ExceptionDispatchInfo.Capture(e).Throw();
            }
            Debug.LogException(e);
        }

        internal static void Register(Behaviour b)
        {
            var type = b.GetType();
            if (!_orders.TryGetValue(type, out var order))
            {
                var attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(type, typeof(DefaultExecutionOrder), true);
                _orders[type] = order = attr?.order ?? 0;
            }
            b.order = order;
            var i = behaviours.Count;
            while (i > 0 && behaviours[i - 1].order > order)
            {
                i--;
            }
            behaviours.Insert(i, b);
        }

        private static bool Started(Behaviour b) => b.isOn && b.started;

        private static void RunStarts()
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.isOn && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Messages.Send(b, Msg.Start) is IEnumerator routine && b is MonoBehaviour mb && b.gameObject.activeInHierarchy)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
        }

        private static void SendToAll(Msg msg, Func<Behaviour, bool> when, object arg = null)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (!b.destroyed && when(b))
                {
                    Messages.Send(b, msg, arg);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.done = true;
            _coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            for (var i = _coroutines.Count - 1; i >= 0; i--)
            {
                var co = _coroutines[i];
                if (co.owner == (object)owner)
                {
                    StopCoroutine(co);
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (!co.done && co.Ready(endOfFrame))
                {
                    Advance(co);
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    StopCoroutine(co);
                    Report(e);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.done)
                        {
                            continue;
                        }
                        co.wait = Coroutine.Wait.Routine;
                        co.waitFor = other;
                        return;
                    case WaitForSeconds w:
                        co.wait = Coroutine.Wait.Seconds;
                        co.until = Time.time + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        co.wait = Coroutine.Wait.EndOfFrame;
                        return;
                    // Any other yielded value waits one frame, as yield null does in Unity;
                    // WaitForFixedUpdate, WaitUntil and WaitWhile are not defined in this stub.
                    default:
                        co.wait = Coroutine.Wait.Frame;
                        co.yieldFrame = Time.frameCount;
                        return;
                }
            }
        }

        private static void Finish(Coroutine co)
        {
            StopCoroutine(co);
            foreach (var waiter in _coroutines.ToArray())
            {
                if (!waiter.done && waiter.wait == Coroutine.Wait.Routine && waiter.waitFor == co)
                {
                    Advance(waiter);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            _pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        private static void ProcessDestroys()
        {
            for (var i = 0; i < _pendingDestroy.Count; i++)
            {
                var entry = _pendingDestroy[i];
                if (entry.Value <= Time.time + 1e-5f)
                {
                    _pendingDestroy.RemoveAt(i--);
                    DestroyNow(entry.Key);
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
            GameObject.all.RemoveAll(g => g.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is Behaviour b)
                    {
                        if (b.destroying)
                        {
                            return;
                        }
                        b.destroying = true;
                        b.RefreshState();
                        if (b.awoken)
                        {
                            Messages.Send(b, Msg.OnDestroy);
                        }
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    Messages.Send(obj, Msg.OnDisable);
                    Messages.Send(obj, Msg.OnDestroy);
                    obj.destroyed = true;
                    break;
            }
        }

        // OnDisable down the tree first, then OnDestroy on every component that had awoken, then all become null.
        private static void DestroyGameObject(GameObject go)
        {
            if (go.destroying)
            {
                return;
            }
            go.destroying = true;
            go.RefreshTree();
            var tree = go.GetComponentsInChildren<Transform>(true);
            foreach (var t in tree)
            {
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (c is Behaviour b && b.awoken && !b.destroyed)
                    {
                        Messages.Send(b, Msg.OnDestroy);
                    }
                }
            }
            foreach (var t in tree)
            {
                var g = t.gameObject;
                g.destroying = true;
                g.destroyed = true;
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                }
            }
            go.transform.AttachTo(null);
        }
    }

    /// <summary>
    /// Only these messages are ever sent; Unity also sends others, such as OnTriggerStay,
    /// OnCollisionStay, OnApplicationPause and the 2D physics messages, which game code never
    /// receives here.
    /// </summary>
    internal enum Msg
    {
        Awake,
        OnEnable,
        Start,
        Update,
        LateUpdate,
        FixedUpdate,
        OnDisable,
        OnDestroy,
        OnTriggerEnter,
        OnTriggerExit,
        OnCollisionEnter,
        OnCollisionExit,
        OnApplicationFocus,
        OnApplicationQuit,
        OnGUI
    }

    // Unity's messages are methods of any access found by name; one taking the message's argument or none.
    internal static class Messages
    {
        private static readonly Dictionary<Type, MethodInfo[]> _cache = new Dictionary<Type, MethodInfo[]>();

        private static Type ArgumentOf(Msg msg)
        {
            switch (msg)
            {
                case Msg.OnTriggerEnter:
                case Msg.OnTriggerExit:
                    return typeof(Collider);
                case Msg.OnCollisionEnter:
                case Msg.OnCollisionExit:
                    return typeof(Collision);
                case Msg.OnApplicationFocus:
                    return typeof(bool);
                default:
                    return null;
            }
        }

        private static MethodInfo[] MethodsOf(Type type)
        {
            if (_cache.TryGetValue(type, out var methods))
            {
                return methods;
            }
            var names = (Msg[])Enum.GetValues(typeof(Msg));
            methods = new MethodInfo[names.Length];
            foreach (var msg in names)
            {
                var arg = ArgumentOf(msg);
                for (var t = type; t != null && t != typeof(Object) && methods[(int)msg] == null; t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != msg.ToString() || m.IsGenericMethod)
                        {
                            continue;
                        }
                        var ps = m.GetParameters();
                        if (ps.Length == 0 || (ps.Length == 1 && arg != null && ps[0].ParameterType.IsAssignableFrom(arg)))
                        {
                            methods[(int)msg] = m;
                            break;
                        }
                    }
                }
            }
            return _cache[type] = methods;
        }

        internal static object Send(object target, Msg msg, object arg = null)
        {
            var m = MethodsOf(target.GetType())[(int)msg];
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
            catch (Exception e)
            {
                EngineLoop.Report(e);
                return null;
            }
        }
    }
}
