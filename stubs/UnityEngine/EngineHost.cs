// Not part of Unity: the handle by which the player program and the tests drive the engine stand-in
// (settings, frames, the scene extras hook, the log, the hierarchy printout).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The project root whose Assets/ folders hold the Resources.</summary>
        public static string ProjectRoot = Environment.GetEnvironmentVariable("EVLERA_PROJECT_ROOT") ?? FindRoot();
        /// <summary>Application.persistentDataPath.</summary>
        public static string PersistentDataPath = Environment.GetEnvironmentVariable("EVLERA_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "evlera");
        public static float FrameTime = 0.02f;

        /// <summary>Called while a scene is built, before its Awake calls: the objects no field names.</summary>
        public static Action<Scene> SceneExtras;

        public static readonly List<string> Lines = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static string FindRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Drops every scene, object, coroutine and cached asset: a fresh start.</summary>
        public static void Reset()
        {
            SceneManager.Reset();
            Engine.Reset();
            Resources.Reset();
            Placeholders.RuntimeNames.Clear();
            Lines.Clear();
            Exceptions.Clear();
            AndroidAnswers.Clear();
        }

        public static void Frame() { Engine.Frame(); }

        public static bool Busy { get { return Engine.Busy; } }

        /// <summary>Runs frames for the given game time.</summary>
        public static void RunFor(float seconds)
        {
            var end = Time.time + seconds;
            while (Time.time < end - 1e-4f) Engine.Frame();
        }

        /// <summary>Runs at least one frame, then frames until nothing is pending, for at most maxSeconds.</summary>
        public static void RunUntilIdle(float maxSeconds = 10f)
        {
            var end = Time.time + maxSeconds;
            do Engine.Frame(); while (Engine.Busy && Time.time < end);
        }

        /// <summary>Sends a message to every component of the loaded scenes, as Unity does for the app's events.</summary>
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var g in Engine.AllLiveObjects().Where(g => g.activeInHierarchy))
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed) Engine.Message(mb, message, arg, arg != null);
        }

        /// <summary>
        /// An object of the loaded scenes by name or path ("a/b"), active or not; "name[k]" is the
        /// k-th (from 0) of the objects of that name, in hierarchy order.
        /// </summary>
        public static GameObject FindObject(string nameOrPath)
        {
            var all = Engine.AllLiveObjects();
            var m = System.Text.RegularExpressions.Regex.Match(nameOrPath, @"^(.*)\[(\d+)\]$");
            if (m.Success)
                return all.Where(g => g.name == m.Groups[1].Value || Engine.PathOf(g).EndsWith("/" + m.Groups[1].Value))
                    .ElementAtOrDefault(int.Parse(m.Groups[2].Value));
            return all.FirstOrDefault(g => Engine.PathOf(g) == nameOrPath)
                ?? all.Where(g => g.name == nameOrPath || Engine.PathOf(g).EndsWith("/" + nameOrPath))
                      .OrderByDescending(g => g.activeInHierarchy).FirstOrDefault();
        }

        /// <summary>Calls a method by name on each component of the object that has it.</summary>
        public static bool Send(GameObject target, string method, object arg, bool hasArg)
        {
            bool found = false;
            foreach (var c in target.components.ToList())
                if (!c.destroyed) found |= Engine.Message(c, method, arg, hasArg);
            return found;
        }


        /// <summary>The component type of that name, for the player's add and set commands.</summary>
        public static Type FindComponentType(string name) { return Placeholders.FindType(name); }

        /// <summary>The loaded scenes' hierarchy with active flags, texts, sprites, animator states, vertex counts.</summary>
        public static string Tree()
        {
            var sb = new StringBuilder();
            foreach (var s in SceneManager.LoadedScenes())
            {
                sb.AppendLine("Scene " + s.name);
                foreach (var r in s.roots.ToList()) Print(sb, r, 1);
            }
            return sb.ToString();
        }

        static void Print(StringBuilder sb, GameObject g, int indent)
        {
            sb.Append(new string(' ', indent * 2)).Append(g.name);
            if (!g.activeSelf) sb.Append(" (off)");
            if (g.transform.localPosition != Vector3.zero) sb.Append(" at ").Append(g.transform.localPosition);
            var parts = g.components.Where(c => !(c is Transform) && !c.destroyed).Select(c => c.Describe()).ToList();
            if (parts.Count > 0) sb.Append(" [").Append(string.Join(", ", parts)).Append(']');
            sb.AppendLine();
            foreach (var c in g.transform.children.ToList()) Print(sb, c.gameObject, indent + 1);
        }

        /// <summary>
        /// The Java side's return values by bridge method name (Call&lt;T&gt;), given only by the player's
        /// answer command or a test; a method without one gives the type's default.
        /// </summary>
        public static readonly Dictionary<string, object> AndroidAnswers = new Dictionary<string, object>();

        /// <summary>Application.internetReachability when set (a test simulating on- or offline), else the machine's.</summary>
        public static NetworkReachability? Reachability;
    }
}
