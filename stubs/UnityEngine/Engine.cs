// Stand-in for the Unity player's frame loop (no counterpart type in Unity): keeps every
// GameObject and script, and runs one frame per Step() in Unity's order: Start of new scripts,
// FixedUpdate at the fixed step, Update, coroutines, LateUpdate, tweens (TweenUpdate), then the
// objects destroyed during the frame go. An exception thrown by a script is logged and the loop
// goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static bool s_QuitSent;

        // Raised once per frame after LateUpdate; the tween library advances its tweens on it.
        public static event Action TweenUpdate;

        // Seconds one frame lasts (unscaled).
        public static float FrameStep
        {
            // Frame time is fixed in this stub: 1/targetFrameRate seconds, or 1/60 s when no rate
            // is set, with no clock read. Unity measures how long each frame actually took.
            get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f; }
        }

        // Runs one frame.
        public static void Step()
        {
            float step = FrameStep;
            Time.frameCount++;
            Time.unscaledDeltaTime = step;
            // This clock moves only by the fixed frame step, never by wall-clock time as Unity's
            // does.
            Time.realtimeSinceStartup += step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();

            // Inside FixedUpdate, deltaTime is the fixed step, as in Unity.
            float frameDelta = Time.deltaTime;
            // Nothing here limits how many FixedUpdate calls one frame runs, unlike Unity, where
            // Time.maximumDeltaTime caps them. A high timeScale gets every call that fits: at
            // timeScale 3, a 1/60 s step and a 0.02 s fixed step, each frame adds 0.05 s and runs
            // two or three FixedUpdate calls.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEachRunning("FixedUpdate");
            }
            Time.deltaTime = frameDelta;

            ForEachRunning("Update");
            RunCoroutines();
            ForEachRunning("LateUpdate");

            Action tweens = TweenUpdate;
            if (tweens != null)
            {
                try { tweens(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            FlushDestroyQueue();

            if (Application.isQuitting && !s_QuitSent)
            {
                s_QuitSent = true;
                Broadcast("OnApplicationQuit");
            }
        }

        // Destroys every object and clears time, coroutines and queues.
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (go.transform.m_Parent == null && !go.m_Destroyed)
                    DestroyNow(go);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_QuitSent = false;
            Time.Reset();
            Application.Reset();
        }

        // Calls a message (with its arguments) on every running script, as the player does for
        // OnApplicationFocus/OnApplicationPause/OnApplicationQuit.
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (IsRunning(mb))
                    Call(mb, message, args);
        }

        static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !IsRunning(mb)) continue;
                    mb.m_Started = true;
                    any = true;
                    object r = Call(mb, "Start");
                    if (r is IEnumerator e && IsRunning(mb))
                        mb.StartCoroutine(e);
                }
            }
        }

        static void ForEachRunning(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && IsRunning(mb))
                    Call(mb, message);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || !co.m_Owner.m_GameObject.activeInHierarchy) continue;
                if (co.Ready()) co.Advance();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // Finds a message method by name, public or not, declared on the type or a base type.
        static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> cache;
            if (!s_Messages.TryGetValue(type, out cache))
                s_Messages[type] = cache = new Dictionary<string, MethodInfo>();
            string key = name + "/" + argCount;
            MethodInfo m;
            if (cache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argCount) { m = mi; break; }
            cache[key] = m;
            return m;
        }

        internal static object Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return null;
        }

        // Wakes and enables a script whose object is (now) active.
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        // Disables a script; when its object goes inactive its coroutines stop too.
        internal static void Deactivate(MonoBehaviour mb, bool objectInactive)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Call(mb, "OnDisable");
            }
            if (objectInactive)
                StopCoroutines(mb);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.m_Owner == mb) co.m_Done = true;
        }

        internal static void ActivateTree(Transform t)
        {
            foreach (Component c in t.gameObject.m_Components.ToArray())
                if (c is MonoBehaviour mb) Activate(mb);
            foreach (Transform child in t.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) ActivateTree(child);
        }

        // Runs a change (active flags, parent) and calls OnEnable/OnDisable on the scripts whose
        // object changed its activeInHierarchy through it.
        internal static void ChangeActivation(Transform top, Action change)
        {
            List<Transform> nodes = new List<Transform>();
            Gather(top, nodes);
            bool[] before = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++) before[i] = nodes[i].gameObject.activeInHierarchy;
            change();
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject go = nodes[i].gameObject;
                bool now = go.activeInHierarchy;
                if (now == before[i]) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (now && go.activeInHierarchy) Activate(mb);
                    else if (!now) Deactivate(mb, true);
                }
            }
        }

        static void Gather(Transform t, List<Transform> nodes)
        {
            nodes.Add(t);
            foreach (Transform c in t.m_Children) Gather(c, nodes);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        static void FlushDestroyQueue()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] list = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in list)
                    if (!o.m_Destroyed) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (go.activeInHierarchy)
                    ChangeActivation(t, () => go.m_ActiveSelf = false);
                DestroyTree(t);
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            else if (obj is Transform tr)
            {
                Debug.LogError("Can't destroy Transform component of '" + tr.name + "'.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb, true);
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                    s_Behaviours.Remove(mb);
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyTree(Transform t)
        {
            GameObject go = t.gameObject;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                    s_Behaviours.Remove(mb);
                }
                c.m_Destroyed = true;
            }
            foreach (Transform child in t.m_Children.ToArray())
                DestroyTree(child);
            go.m_Destroyed = true;
            s_GameObjects.Remove(go);
        }
    }
}
