// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: an in-memory
// object model with Unity's null rules, messages found by reflection and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        /// <summary>
        /// Unity hands out distinct instance IDs, but this identity hash code can repeat across
        /// live objects, so equal IDs here need not mean the same object.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays);
        }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.QueueDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is GameObject g ? g : (target as Component)?.gameObject;
            if (go == null) return;
            var root = go.transform.root.gameObject;
            root.sceneData?.roots.Remove(root);
            root.sceneData = SceneManager.DontDestroy;
            if (!root.sceneData.roots.Contains(root)) root.sceneData.roots.Add(root);
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject gives an empty array here,
            // where Unity returns the active GameObjects.
            return Engine.AllLiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<Object>().ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public HideFlags hideFlags { get; set; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal SceneData sceneData;   // set on root objects only
        internal bool placeholder;      // built for a blank scene or prefab (see Placeholders)
        internal bool awoken;
        Transform tr;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, SceneManager.Active) { }
        internal GameObject(string name, SceneData scene)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, where Unity gives a plain Transform to
            // objects that are not UI objects, so a check that transform is a RectTransform
            // succeeds for every object.
            tr = new RectTransform();
            tr.attach(this);
            components.Add(tr);
            sceneData = scene;
            scene?.roots.Add(this);
            awoken = scene != null && scene.loaded && !Engine.Building;
        }

        /// <summary>A name the game renames an object to (ItemGet's "item") is run-time content: Find invents no such child.</summary>
        public override string name
        {
            get { return base.name; }
            set { if (base.name.Length > 0 && base.name != value) Placeholders.RuntimeNames.Add(value); base.name = value; }
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                var p = tr.parent;
                if (p == null) return sceneData != null && sceneData.loaded;
                return p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            Engine.Log("[SetActive] " + Engine.PathOf(this) + " " + (value ? "on" : "off"));
            var before = Engine.Subtree(this).Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value) Engine.Activate(this);
            else foreach (var g in before) Engine.Deactivate(g);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.attach(this);
            components.Add(c);
            if (placeholder) Placeholders.Fill(c);
            if (c is Behaviour b && activeInHierarchy && awoken && !Engine.Building) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return tr;
            var c = components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
            // On a placeholder, a missing concrete component is created and returned, where
            // Unity's GetComponent returns null, so lookups on placeholders do not come back empty
            // for such types.
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                c = AddComponent(type);
            return c;
        }
        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(x => x.GetType().Name == type && !x.destroyed);
        }
        public T[] GetComponents<T>() { return components.Where(x => x is T && !x.destroyed).Cast<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(x => x is T && !x.destroyed).Cast<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (var g in Engine.AllLiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                var path = Engine.PathOf(g);
                if (name.StartsWith("/") ? path == name.Substring(1) : g.name == name || path.EndsWith("/" + name)) return g;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllLiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) found |= Engine.Message(mb, methodName, value, value != null);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        GameObject go;
        internal virtual void attach(GameObject g) { go = g; }
        /// <summary>How the hierarchy printout shows this component.</summary>
        internal virtual string Describe() { return GetType().Name + (this is Behaviour b && !b.enabled ? " (disabled)" : ""); }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!gameObject.activeInHierarchy || !gameObject.awoken) return;
                if (value) Engine.Wake(this);
                else
                {
                    OnDisableInternal();
                    Engine.Message(this, "OnDisable");
                }
            }
        }
        internal void SetEnabledQuietly(bool value) { isEnabled = value; }
        internal virtual void OnEnableInternal() { }
        internal virtual void OnDisableInternal() { }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        /// <summary>Nothing here can be invoked, so there is nothing to cancel.</summary>
        public void CancelInvoke(string methodName) { }
    }

    // Attributes that only the editor reads.
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// These constructors drop their arguments, while Unity's attributes keep them in public fields
    /// such as header, tooltip, min and max.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order = 0) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName; public string menuName; }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
