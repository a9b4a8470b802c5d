// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle messages, the
// frame (fixed steps, Update, coroutines, Invoke timers, LateUpdate, end-of-frame destroys, scene
// loads) and Time. Not Unity: a plain, deterministic replacement driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    class InvokeTimer
    {
        public MonoBehaviour owner;
        public string method;
        public float due;
        public float repeat;
    }

    /// <summary>The host's handle on the engine: builds scenes, runs frames, resets between runs.</summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        internal static bool building;
        internal static bool buildingAsset;
        static float fixedAccumulator;

        /// <summary>The number of frames run since the last reset.</summary>
        public static int frameCount { get; private set; }

        /// <summary>Clears every object, timer, input and cached save: a fresh start of the player.</summary>
        public static void Reset()
        {
            roots.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            building = false;
            buildingAsset = false;
            fixedAccumulator = 0f;
            frameCount = 0;
            Time.ResetAll();
            Input.Clear();
            PlayerPrefs.Unload();
            Debug.Close();
            SceneManager.ResetState();
            Physics.Reset();
            SmartLocalization.LanguageManager.Unload();
        }

        /// <summary>Runs the builder with Awake held back, then wakes what it made, as a scene load does.</summary>
        public static void Build(Action builder)
        {
            bool was = building;
            building = true;
            try { builder(); }
            finally { building = was; }
            if (!was) AwakeAll();
        }

        /// <summary>Makes an object outside the scene, such as a template that Instantiate copies.</summary>
        public static GameObject CreateAsset(string name, params Type[] components)
        {
            buildingAsset = true;
            try { return new GameObject(name, components); }
            finally { buildingAsset = false; }
        }

        /// <summary>The scene's root objects, in hierarchy order.</summary>
        public static GameObject[] RootObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (Transform t in roots) if (t.gameObject) result.Add(t.gameObject);
            return result.ToArray();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds * 60f)); }

        public static void RunFrame()
        {
            frameCount++;
            // Every frame lasts exactly 1/60 second of game time, multiplied by timeScale, while
            // Unity measures how long each frame really took.
            float dt = Time.FrameLength * Time.timeScale;
            Time.BeginFrame(dt);
            RunStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step();
                Time.inFixedStep = false;
                RunStarts();
            }
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            RunStarts();
            Broadcast("LateUpdate");
            Input.EndFrame();
            FlushDestroys();
            SceneManager.LoadPending();
        }

        /// <summary>Destroys every object, kept ones too, running their OnDestroy: the player quits.</summary>
        public static void Quit()
        {
            // Only OnDestroy reaches the behaviours here, while Unity's player sends
            // OnApplicationQuit to them before anything is destroyed.
            foreach (Transform root in roots.ToArray()) DestroyNow(root.gameObject);
            Debug.Close();
        }

        internal static void DestroyScene()
        {
            foreach (Transform root in roots.ToArray())
                if (!root.gameObject.keptOnLoad) DestroyNow(root.gameObject);
            coroutines.RemoveAll(c => c.done);
        }

        static void AwakeAll()
        {
            foreach (Transform root in roots.ToArray())
                if (root.gameObject.activeInHierarchy) AwakeTree(root.gameObject);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) AwakeComponent(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
        }

        internal static void AwakeComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            // Only Awake is sent at this point, while Unity sends OnEnable right after Awake to an
            // enabled behaviour on an active object.
            Send(mb, "Awake");
        }

        static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            return ActiveComponents<MonoBehaviour>().FindAll(mb => mb.enabled && mb.awoken);
        }

        /// <summary>The components of type T on active objects, in hierarchy order.</summary>
        internal static List<T> ActiveComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Transform root in roots.ToArray()) Collect(root, list);
            return list;
        }

        static void Collect<T>(Transform t, List<T> list) where T : Component
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T match && !c.destroyed) list.Add(match);
            foreach (Transform child in t.children.ToArray()) Collect(child, list);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message);
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = Messages.Find(target.GetType(), message, args.Length);
            if (m != null) Call(target, m, args.Length == 0 ? null : args);
        }

        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (routine == null) return c;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
                return;
            }
            c.stepFrame = frameCount;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value resumes it on
            // the next frame, including WaitForEndOfFrame, WaitForFixedUpdate or another
            // Coroutine. Unity instead waits for the end of the frame, the next fixed step or the
            // end of that coroutine.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : -1f;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.stepFrame == frameCount) continue;
                if (c.resumeAt >= 0f && Time.time < c.resumeAt - 1e-5f) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner && c.owner.transform.IsUnder(go.transform)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer timer in invokes.ToArray())
            {
                if (!timer.owner) { invokes.Remove(timer); continue; }
                if (Time.time < timer.due - 1e-5f) continue;
                if (timer.repeat > 0f) timer.due += timer.repeat;
                else invokes.Remove(timer);
                if (timer.owner.gameObject.activeInHierarchy) Send(timer.owner, timer.method);
            }
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) if (o) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go.transform);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Send(mb, "OnDestroy");
                foreach (Coroutine routine in coroutines) if (routine.owner == mb) routine.done = true;
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        static bool IsUnder(this Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent) if (t == ancestor) return true;
            return false;
        }
    }

    public static class Time
    {
        internal const float FrameLength = 1f / 60f;
        static float frameDelta;
        internal static bool inFixedStep;
        static float levelLoadTime;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        /// <summary>
        /// A constant 1/60 second here, while Unity reports the measured length of the last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return FrameLength; } }
        /// <summary>
        /// Inside FixedUpdate this stays at the frame's time, while Unity returns Time.fixedTime
        /// there.
        /// </summary>
        public static float time { get; private set; }
        /// <summary>
        /// Advances by 1/60 second each frame, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void BeginFrame(float dt)
        {
            frameDelta = dt;
            time += dt;
            realtimeSinceStartup += FrameLength;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void ResetAll()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameDelta = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
            levelLoadTime = 0f;
            inFixedStep = false;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
