// Stand-in for the Unity engine's player loop: the scene's root objects, the MonoBehaviour messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy, ...), coroutines, Invoke, destruction at the end of the frame and the
// frame step. Engine.Frame() runs one frame; the player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Behaviour> toStart = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<GameObject> deferred = new List<GameObject>();
        static int deferDepth;

        /// Raised once a frame after LateUpdate, with Time set for the frame (tweens and other stand-ins tick here).
        public static event Action OnFrame;
        public static bool quitting { get; internal set; }

        class Invocation { public MonoBehaviour owner; public string method; public float at; }

        /// Clears the whole engine state: a fresh process, for the tests.
        public static void Reset()
        {
            roots.Clear(); toStart.Clear(); coroutines.Clear(); invocations.Clear(); toDestroy.Clear(); deferred.Clear();
            deferDepth = 0; quitting = false; OnFrame = null;
            Time.Reset(); Input.Reset(); EventSystems.Pointer.Reset(); Resources.Reset(); SceneManagement.SceneManager.Reset(); Physics.Reset();
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (Transform r in roots.ToArray()) Walk(r, list);
            return list;
        }
        static void Walk(Transform t, List<GameObject> list)
        {
            if (t.destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Walk(c, list);
        }
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
            return list;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.Attributes.HasFlag(FieldAttributes.NotSerialized) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static void BeginDeferAwake() { deferDepth++; }
        internal static void EndDeferAwake(GameObject extra)
        {
            if (extra != null) deferred.Add(extra);
            if (--deferDepth > 0) return;
            GameObject[] list = deferred.ToArray();
            deferred.Clear();
            foreach (GameObject go in list) if (go) Activate(go);
        }

        internal static void Added(GameObject go, Component c)
        {
            if (deferDepth > 0) { deferred.Add(go); return; }
            if (c is Behaviour b && go.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Messages.Call(b, "OnEnable");
                if (!b.started && !toStart.Contains(b)) toStart.Add(b);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is Behaviour b && !b.destroyed) Wake(b);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go) { Deactivate(go, false); }
        internal static void Deactivate(GameObject go, bool detached)
        {
            if (!detached && !go.activeInHierarchy) return;
            if (!go.selfActive) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && b.onEnableCalled)
                {
                    b.onEnableCalled = false;
                    Messages.Call(b, "OnDisable");
                }
            coroutines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject, detached);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (value) Wake(b);
            else if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Messages.Call(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object o, float t) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is Transform) o = ((Transform)o).gameObject;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform t = go.transform;
                if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(t);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.onEnableCalled) { b.onEnableCalled = false; Messages.Call(b, "OnDisable"); }
                if (c is Behaviour b2 && b2.awoken) Messages.Call(b2, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Drop(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken) Messages.Call(b, "OnDestroy");
                c.destroyed = true;
                Drop(c);
            }
            go.destroyed = true;
        }

        static void Drop(Component c)
        {
            toStart.Remove(c as Behaviour);
            coroutines.RemoveAll(r => r.owner == c);
            invocations.RemoveAll(i => i.owner == c);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            // On an inactive object the coroutine is not run and comes back already done, with no
            // error, unlike Unity, which logs an error that the coroutine couldn't be started.
            if (!owner.gameObject.activeInHierarchy) { co.done = true; return co; }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is float until) return Time.time >= until;
            if (w is Coroutine inner) return inner.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y is WaitForSeconds ws ? (object)(Time.time + ws.seconds) : y;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && coroutines.Contains(co) && Ready(co, endOfFrame)) Step(co);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        // ---- the frame ----

        /// Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, tweens, physics, end of frame, destruction, scene load.
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            foreach (Behaviour b in toStart.ToArray())
            {
                if (b.destroyed || !b.isActiveAndEnabled || b.started) continue;
                toStart.Remove(b);
                b.started = true;
                Messages.Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Messages.Call(b, "Update");
            foreach (Invocation i in invocations.ToArray())
            {
                if (Time.time < i.at || !invocations.Contains(i)) continue;
                invocations.Remove(i);
                if (!i.owner.destroyed) Messages.Call(i.owner, i.method);
            }
            RunCoroutines(false);
            Animation.Tick();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Messages.Call(b, "LateUpdate");
            OnFrame?.Invoke();
            Physics.Tick();
            RunCoroutines(true);
            foreach (var pair in toDestroy.ToArray())
                if (Time.time >= pair.Value) { toDestroy.Remove(pair); DestroyNow(pair.Key); }
            SceneManagement.SceneManager.EndOfFrame();
        }

        public static void Frames(int n) { for (int i = 0; i < n && !quitting; i++) Frame(); }

        internal static void Quit()
        {
            if (quitting) return;
            foreach (MonoBehaviour b in Behaviours()) Messages.Call(b, "OnApplicationQuit");
            quitting = true;
        }

        internal static void LevelLoaded(int level)
        {
            foreach (MonoBehaviour b in Behaviours()) Messages.Call(b, "OnLevelWasLoaded", level);
        }

        internal static void UnloadScene()
        {
            foreach (Transform r in roots.ToArray())
                if (!r.gameObject.keepOnLoad) DestroyNow(r.gameObject);
            toDestroy.RemoveAll(p => !p.Key);
        }
    }

    /// Calls a message by name through the class hierarchy, private methods included, as the engine does.
    public static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        public static object Call(Object target, string method, params object[] args)
        {
            foreach (MethodInfo m in Find(target.GetType(), method))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == args.Length) return Invoke(target, m, args);
                if (ps.Length == 0) return Invoke(target, m, new object[0]);
            }
            return null;
        }

        static object Invoke(Object target, MethodInfo m, object[] args)
        {
            // The message's own exception is rethrown and ends the frame in this stub, unlike
            // Unity, which logs exceptions from messages and goes on with the other scripts.
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static MethodInfo[] Find(Type type, string method)
        {
            var key = new KeyValuePair<Type, string>(type, method);
            if (cache.TryGetValue(key, out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return cache[key] = list.OrderBy(m => m.GetParameters().Length == 0 ? 1 : 0).ToArray();
        }
    }
}
