// Stand-in for Unity's assets: Resources.Load over every Assets/**/Resources folder, TextAsset,
// ScriptableObject, blank art (Sprite, Texture2D, AudioClip) and JsonUtility over Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here, while Unity's CreateInstance also calls Awake and
        /// OnEnable on the new object.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    /// <summary>Blank art: named after the asset, its size 0 unless an image file gives one.</summary>
    public class Texture : Object
    {
        public virtual int width { get; internal set; }
        public virtual int height { get; internal set; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
        public Texture2D texture { get; internal set; }
    }

    /// <summary>
    /// AudioClip has no length, channels or samples here, and any path yields one, where Unity
    /// returns null when no clip exists.
    /// </summary>
    public sealed class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static List<string> folders;

        static IEnumerable<string> Folders()
        {
            if (folders != null) return folders;
            var assetsDir = Path.Combine(EngineHost.ProjectRoot, "Assets");
            folders = Directory.Exists(assetsDir)
                ? Directory.GetDirectories(assetsDir, "Resources", SearchOption.AllDirectories).ToList()
                : new List<string>();
            return folders;
        }

        static string FindFile(string path, params string[] extensions)
        {
            foreach (var dir in Folders())
                foreach (var ext in extensions)
                {
                    var f = Path.Combine(dir, path + ext);
                    if (File.Exists(f)) return f;
                }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            var key = path + "|" + (typeof(Component).IsAssignableFrom(type) ? "GameObject" : type.Name);
            if (!assets.TryGetValue(key, out var asset))
            {
                asset = Create(path, type);
                if (asset != null) asset.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[key] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return asset;
        }

        static Object Create(string path, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A GameObject or component load always gives a placeholder prefab, and adds the
                // requested component if the prefab lacks it, where Unity's Resources.Load returns
                // null for a path with no asset.
                var prefab = Placeholders.Prefab(path);
                if (typeof(Component).IsAssignableFrom(type) && prefab.GetComponent(type) == null) prefab.AddComponent(type);
                return prefab;
            }
            if (type == typeof(TextAsset))
            {
                var f = FindFile(path, ".json", ".txt", ".bytes");
                return f == null ? null : new TextAsset(File.ReadAllBytes(f));
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var f = FindFile(path, ".json");
                if (f == null) return null;
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(f), so);
                return so;
            }
            if (type == typeof(AudioClip)) return new AudioClip();
            if (type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type))
            {
                int w = 0, h = 0;
                var f = FindFile(path, ".png", ".jpg");
                if (f != null)
                    using (var s = File.OpenRead(f))
                    {
                        var info = StbImageSharp.ImageInfo.FromStream(s);
                        if (info != null) { w = info.Value.Width; h = info.Value.Height; }
                    }
                var tex = new Texture2D(w, h);
                if (type != typeof(Sprite)) return tex;
                return new Sprite { rect = new Rect(0, 0, w, h), texture = tex };
            }
            return null;
        }

        internal static void Reset()
        {
            assets.Clear();
            folders = null;
        }
    }

    /// <summary>Unity's JSON: public and [SerializeField] fields, no properties.</summary>
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                // A field holding a UnityEngine.Object is written out with that object's own
                // public and [SerializeField] fields, where Unity's JsonUtility writes only an
                // instanceID for it.
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                    list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))));
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, settings);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }
}
