// Stand-in for Unity's scenes and prefabs, which are not written here: scene X is one root object
// "XSceneController" carrying that component, a prefab is an asset object carrying
// "NamePrefabController", and every object such a build makes is a placeholder whose empty fields
// are filled with blank objects. Also Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Placeholders
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        /// <summary>Names the game gives objects at run time; cleared by EngineHost.Reset.</summary>
        internal static readonly HashSet<string> RuntimeNames = new HashSet<string>();
        static int depth;

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            if (types.Count == 0)
            {
                // The game's assembly may not be loaded yet: load what the loaded assemblies reference.
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies().ToList())
                    foreach (var r in a.GetReferencedAssemblies())
                        try { Assembly.Load(r); } catch (Exception) { }
            }
            t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
            return types[name] = t;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>Unity's serialized fields of a script: public or [SerializeField], of a serializable type.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && !IsEngineType(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                        yield return f;
        }

        /// <summary>Every field an engine component keeps, for Instantiate's copy.</summary>
        internal static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                if (IsEngineType(t) && t != typeof(Transform) && t != typeof(RectTransform))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly) yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and lists are judged by their element type alone, so nested containers such
            // as int[][] or List<List<int>> count as serialized here, though Unity skips them.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            var g = new GameObject(name, (SceneData)null) { placeholder = true };
            g.transform.SetParent(parent.transform, false);
            return g;
        }

        /// <summary>Fills a placeholder's empty fields: GameObjects, components, arrays and lists.</summary>
        internal static void Fill(Component c)
        {
            if (depth > 12) return;
            depth++;
            try
            {
                foreach (var f in SerializedFields(c.GetType()))
                {
                    var ft = f.FieldType;
                    var value = f.GetValue(c);
                    if (ft == typeof(GameObject))
                    {
                        if ((GameObject)value == null) f.SetValue(c, Child(c.gameObject, f.Name));
                    }
                    else if (ft == typeof(Transform) || ft == typeof(RectTransform))
                    {
                        // An ancestor's Transform would be the object's own: a prefab means a child.
                        if ((Transform)value == null) f.SetValue(c, Child(c.gameObject, f.Name).transform);
                    }
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        if ((Component)value == null && !ft.IsAbstract) f.SetValue(c, ComponentFor(c.gameObject, ft, f.Name));
                    }
                    else if (value == null && ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (value == null && ft.IsGenericType) f.SetValue(c, Activator.CreateInstance(ft));
                }
                // Missing art is blank: an Image holds a blank sprite named after its object.
                if (c is UI.Image image && image.sprite == null) image.sprite = new Sprite { name = c.name, texture = new Texture2D(0, 0) };
            }
            finally { depth--; }
        }

        static Component ComponentFor(GameObject owner, Type type, string name)
        {
            for (var t = owner.transform; t != null; t = t.parent)
            {
                var found = t.gameObject.components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
                if (found != null) return found;
            }
            // A loaded scene's root controller or singleton: a root object named after its component.
            var controller = SceneManager.LoadedScenes().SelectMany(s => s.roots)
                .Select(r => r.components.FirstOrDefault(x => type.IsInstanceOfType(x) && x.GetType().Name == r.name)).FirstOrDefault(x => x != null);
            if (controller != null) return controller;
            return Child(owner, name).AddComponent(type);
        }

        /// <summary>A prefab asset: not in any scene, so its scripts do not run until it is copied.</summary>
        internal static GameObject Prefab(string path)
        {
            var name = path.Substring(path.LastIndexOf('/') + 1);
            var go = new GameObject(name, (SceneData)null) { placeholder = true };
            var t = FindType(name + "PrefabController");
            if (t != null) go.AddComponent(t);
            return go;
        }
    }

    internal static class SceneBuilder
    {
        internal static void Build(SceneData scene)
        {
            Engine.Building = true;
            try
            {
                var root = new GameObject(scene.name + "SceneController", scene) { placeholder = true };
                var t = Placeholders.FindType(scene.name + "SceneController");
                if (t != null) root.AddComponent(t);
                EngineHost.SceneExtras?.Invoke(new Scene(scene));
            }
            finally { Engine.Building = false; }
            Engine.Log("[Scene] loaded " + scene.name);
            foreach (var root in scene.roots.ToList()) Engine.Activate(root);
        }
    }

    /// <summary>Instantiate: a deep copy of the hierarchy, references inside it pointed at the copies.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original is ScriptableObject so) return CloneAsset(so);
            var srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var dst = Copy(srcRoot, map, srcRoot.name + "(Clone)");
            foreach (var pair in map.ToList())
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            if (parent != null) dst.transform.SetParent(parent, worldPositionStays);
            else
            {
                dst.sceneData = SceneManager.Active;
                dst.sceneData?.roots.Add(dst);
                Engine.Activate(dst);
            }
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map, string name = null)
        {
            var dst = new GameObject(name ?? src.name, (SceneData)null) { placeholder = src.placeholder, tag = src.tag, active = src.active };
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            if (st is RectTransform sr && dt is RectTransform dr)
            {
                dr.sizeDelta = sr.sizeDelta; dr.pivot = sr.pivot; dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax;
            }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.attach(dst);
                dst.components.Add(n);
                if (c is Behaviour b) ((Behaviour)n).SetEnabledQuietly(b.enabled);
                map[c] = n;
            }
            foreach (var child in st.children)
            {
                if (child.destroyed) continue;
                var cc = Copy(child.gameObject, map);
                cc.transform.parentT = dt;
                dt.children.Add(cc.transform);
            }
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Placeholders.SerializedFields(src.GetType()).Concat(Placeholders.EngineFields(src.GetType())))
                f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // A copied UnityEvent comes out empty, where Unity's Instantiate keeps its
                // persistent listeners.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(Remap(x, map));
                    return list;
                // Other values are shared, so a [Serializable] class held in a field is the same
                // object in the original and the copy, where Unity's Instantiate gives the copy
                // its own.
                default: return v;
            }
        }

        static Object CloneAsset(ScriptableObject so)
        {
            var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
            // Field values are assigned as they stand, so arrays, lists and serializable class
            // objects are shared with the original asset, where Unity's Instantiate copies them.
            foreach (var f in Placeholders.SerializedFields(so.GetType())) f.SetValue(copy, f.GetValue(so));
            copy.name = so.name + "(Clone)";
            return copy;
        }
    }
}
