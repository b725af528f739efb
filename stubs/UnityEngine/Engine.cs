// Stand-in for the Unity player loop: a frame loop over simulated time (fixed step), message calls
// found by reflection, coroutines, deferred Destroy, activation and the end-of-frame work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal int resumeFrame;
        internal float resumeTime = -1f;
        internal Coroutine waitFor;
        internal Func<bool> until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    internal static class Engine
    {
        internal static bool Building;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Log(string line)
        {
            // Debug.Log may be called from any thread, as in Unity.
            lock (EngineHost.Lines)
            {
                Console.WriteLine(line);
                EngineHost.Lines.Add(line);
            }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            EngineHost.Exceptions.Add(e);
            Log("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static string PathOf(GameObject g)
        {
            var parts = new List<string>();
            for (var t = g.transform; t != null; t = t.parent) parts.Insert(0, t.gameObject.name);
            return string.Join("/", parts);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Subtree(c.gameObject)) yield return d;
        }

        internal static IEnumerable<GameObject> AllLiveObjects()
        {
            return SceneManager.LoadedScenes().SelectMany(s => s.roots.ToList()).SelectMany(Subtree).Where(g => !g.destroyed).ToList();
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Skip(argc).All(p => p.IsOptional || IsEventData(p)) && m.GetParameters().Length >= argc)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            return methods[key] = found;
        }

        /// <summary>Calls a message on a component as Unity does; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Message(Component c, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(c.GetType(), name, hasArg ? 1 : 0);
            if (m == null && !hasArg) return false;
            if (m == null) { m = FindMethod(c.GetType(), name, 0); hasArg = false; }
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var args = ps.Select((p, i) => i == 0 && hasArg ? Convert(arg, p.ParameterType)
                    : IsEventData(p) ? new EventSystems.PointerEventData(EventSystems.EventSystem.current) : p.DefaultValue).ToArray();
                var result = m.Invoke(c, args);
                // In this stub, an IEnumerator returned by any message runs as a coroutine,
                // including Update; Unity does not run a coroutine returned from Update.
                if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (Exception e) { LogException(e); }
            return true;
        }

        /// <summary>A pointer handler called by name gets a blank event, as a tap through the EventSystem would.</summary>
        static bool IsEventData(ParameterInfo p)
        {
            return !p.IsOptional && typeof(EventSystems.BaseEventData).IsAssignableFrom(p.ParameterType) && p.ParameterType.IsAssignableFrom(typeof(EventSystems.PointerEventData));
        }

        internal static object Convert(object arg, Type to)
        {
            if (arg == null || to.IsInstanceOfType(arg)) return arg;
            if (to.IsEnum) return Enum.Parse(to, arg.ToString());
            if (to == typeof(GameObject)) return EngineHost.FindObject(arg.ToString());
            if (typeof(Component).IsAssignableFrom(to)) return EngineHost.FindObject(arg.ToString())?.GetComponent(to);
            return System.Convert.ChangeType(arg, to, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- activation ----

        internal static void Activate(GameObject root)
        {
            if (Building) return;
            foreach (var g in Subtree(root).ToList())
            {
                if (!g.activeInHierarchy) continue;
                g.awoken = true;
                foreach (var c in g.components.ToList())
                    if (c is Behaviour b && !b.destroyed && g.activeInHierarchy) Wake(b);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (b is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
            {
                b.OnEnableInternal();
                Message(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject g)
        {
            if (!g.awoken) return;
            foreach (var c in g.components.ToList())
            {
                if (!(c is Behaviour b) || !b.enabled) continue;
                b.OnDisableInternal();
                Message(b, "OnDisable");
                if (b is MonoBehaviour mb) StopCoroutines(mb);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.resumeTime = -1f; c.endOfFrame = false; c.waitFor = null; c.until = null;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
            }
            catch (Exception e) { LogException(e); Finish(c); return; }
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.resumeTime = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: c.endOfFrame = true; break;
                case Coroutine other: c.waitFor = other; break;
                case AsyncOperation op: c.until = () => op.isDone; break;
                case IEnumerator e: c.waitFor = StartCoroutine(c.owner, e); break;
            }
            c.resumeFrame = Time.frameCount + 1;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            if (c.done || c.endOfFrame) return false;
            if (c.waitFor != null) return c.waitFor.done;
            if (c.until != null) return c.until();
            if (c.resumeTime >= 0) return Time.time >= c.resumeTime - 1e-4f;
            return Time.frameCount >= c.resumeFrame;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(c);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float at)
        {
            if (!destroyQueue.Any(d => ReferenceEquals(d.obj, obj))) destroyQueue.Add((obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) foreach (var g in Subtree(go).Where(x => x.activeInHierarchy).ToList()) Deactivate(g);
                foreach (var g in Subtree(go).ToList())
                {
                    foreach (var c in g.components.ToList())
                        if (c is MonoBehaviour mb && mb.awoken) Message(mb, "OnDestroy");
                    Forget(g);
                }
                var t = go.transform;
                if (t.parentT != null) t.parentT.children.Remove(t);
                go.sceneData?.roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && c.gameObject.awoken)
                {
                    b.OnDisableInternal();
                    Message(b, "OnDisable");
                }
                if (c is MonoBehaviour mb && mb.awoken) Message(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        internal static void Forget(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g) foreach (var c in g.components) Forget(c);
            if (o is GameObject r) foreach (var t in r.transform.children) Forget(t.gameObject);
            if (o is MonoBehaviour mb) StopCoroutines(mb);
        }

        // ---- the frame ----

        internal static bool Busy
        {
            get { return coroutines.Count > 0 || destroyQueue.Count > 0 || SceneManager.Pending; }
        }

        internal static void Frame()
        {
            Time.frameCount++;
            // In this stub, each frame advances by the fixed FrameTime, scaled; Unity measures
            // real elapsed time per frame and caps it at its maximum delta time.
            Time.deltaTime = EngineHost.FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            SceneManager.ProcessQueue();

            var live = AllLiveObjects();
            // Only Start, Update and LateUpdate run each frame in this stub; Unity also sends
            // FixedUpdate on its fixed physics step, before Update.
            foreach (var mb in Behaviours(live).ToList())
                if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed)
                {
                    mb.started = true;
                    Message(mb, "Start");
                }
            foreach (var mb in Behaviours(live).ToList())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Message(mb, "Update");

            foreach (var c in coroutines.ToList()) if (Ready(c)) Advance(c);

            foreach (var mb in Behaviours(live).ToList())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Message(mb, "LateUpdate");

            // End of frame: graphics rebuild, WaitForEndOfFrame, then the deferred destroys.
            UI.Graphic.RebuildDirty();
            foreach (var c in coroutines.Where(c => c.endOfFrame).ToList()) Advance(c);
            // Here, queued destroys run after the WaitForEndOfFrame coroutines, so those
            // coroutines still see the objects; in Unity, Destroy takes effect after the Update
            // loop and before rendering, so those objects are already gone.
            foreach (var d in destroyQueue.Where(d => Time.time >= d.at - 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        internal static void Reset()
        {
            coroutines.Clear(); destroyQueue.Clear();
            UI.Graphic.ResetAll();
            Time.time = 0; Time.frameCount = 0; Time.timeScale = 1f;
            Building = false;
        }
    }
}
