// Stand-in for the Unity engine (not the engine itself): the frame loop that the host drives,
// written from Unity's documented order of event functions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static float frameDeltaTime;

        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>Inside FixedUpdate this is the fixed step, as in the engine.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDeltaTime;
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time in this stub; in Unity, Time.time
        /// read there returns Time.fixedTime.
        /// </summary>
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The stand-in's own loop, which the host calls: Start before a script's first update,
    /// FixedUpdate on a fixed step with triggers after it, Update, coroutines, then the frame's
    /// destroys and a pending scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int suspend;
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static int frameCount;

        public static void Frame(float deltaTime = 1f / 60f)
        {
            frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.frameDeltaTime = deltaTime * Time.timeScale;
            Time.time += Time.frameDeltaTime;
            RunStarts();
            fixedTime += Time.frameDeltaTime;
            // This stub has no Time.maximumDeltaTime cap, so a long frame runs every fixed step it
            // owes; Unity first clamps the frame's time to that maximum.
            while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                SendToStarted("FixedUpdate");
                Triggers();
                Time.inFixedStep = false;
                RunStarts();
            }
            // This stub never sends LateUpdate; Unity calls it on each started, enabled script
            // after Update and the coroutines.
            SendToStarted("Update");
            foreach (var co in coroutines.ToArray())
                if (coroutines.Contains(co) && frameCount >= co.resumeFrame && Time.time >= co.resumeAt) Step(co);
            foreach (var o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            SceneManagement.SceneManager.LoadPending();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Every active Text's text and active, enabled Image's sprite under the active canvases.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null) Print(go.transform, false, sb);
            return sb.ToString();
        }

        static void Print(Transform t, bool inCanvas, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy) return;
            inCanvas |= go.components.Any(c => c is Canvas cv && cv.enabled);
            if (inCanvas)
                foreach (var c in go.components)
                {
                    if (c is Text text && text.enabled) sb.AppendLine(go.name + ": " + text.text);
                    if (c is Image image && image.enabled && image.sprite != null) sb.AppendLine(go.name + " [" + image.sprite.name + "]");
                }
            foreach (var child in t.children.ToArray()) Print(child, inCanvas, sb);
        }

        static void SendToStarted(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        mb.started = any = true;
                        Send(mb, "Start");
                    }
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as objects turn active or inactive.</summary>
        internal static void Refresh(GameObject go)
        {
            if (suspend > 0 || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (mb.destroyed) continue;
                bool on = mb.gameObject.activeInHierarchy && mb.enabled;
                if (on != mb.enabledSent)
                {
                    mb.enabledSent = on;
                    Send(mb, on ? "OnEnable" : "OnDisable");
                }
                if (!mb.gameObject.activeInHierarchy) coroutines.RemoveAll(c => c.owner == mb);
            }
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.transform.destroyed = true;
            }
            else if (obj is MonoBehaviour mb)
            {
                if (mb.enabledSent) Send(mb, "OnDisable");
                if (mb.awoken) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
                coroutines.RemoveAll(c => c.owner == mb);
            }
            if (obj is Component comp && !(comp is Transform)) comp.gameObject.components.Remove(comp);
            if (!(obj is Transform)) obj.destroyed = true;
        }

        /// <summary>Destroys every object, as a scene load does, then builds the next scene.</summary>
        internal static void Build(Action build)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            contacts.Clear();
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) Refresh(go);
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(co.owner, "coroutine", e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.resumeFrame = frameCount + 1;
            // In this stub, any yielded value other than WaitForSeconds resumes the next frame, a
            // nested coroutine included; Unity waits until a yielded nested coroutine has
            // finished.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Each fixed step, a rigidbody's collider that starts to overlap a trigger sends OnTriggerEnter to both objects.</summary>
        static void Triggers()
        {
            var triggers = Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.isTrigger).ToArray();
            var seen = new HashSet<(Collider, Collider)>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                foreach (var own in body.GetComponentsInChildren<Collider>().Where(c => c.enabled))
                    foreach (var trigger in triggers)
                    {
                        if (trigger.attachedRigidbody == body || !own.Overlaps(trigger)) continue;
                        seen.Add((own, trigger));
                        if (!contacts.Add((own, trigger))) continue;
                        // Only OnTriggerEnter is sent in this stub; Unity also sends OnTriggerStay
                        // while the overlap lasts and OnTriggerExit when it ends.
                        SendAll(trigger.gameObject, own);
                        SendAll(own.gameObject, trigger);
                        if (body.gameObject != own.gameObject) SendAll(body.gameObject, trigger);
                    }
            contacts.IntersectWith(seen);
        }

        static void SendAll(GameObject go, Collider other)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.isActiveAndEnabled) Send(mb, "OnTriggerEnter", other);
        }

        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Length == 0 ? Type.EmptyTypes : new[] { typeof(Collider) }, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(mb, message, e.InnerException); }
        }

        /// <summary>An exception in a script is printed and the loop goes on, as in the engine.</summary>
        static void Report(MonoBehaviour mb, string message, Exception e)
        {
            string at = (e.StackTrace ?? string.Empty).Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + message + ") " + at);
        }
    }
}
