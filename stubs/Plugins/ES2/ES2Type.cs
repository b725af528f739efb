// Stand-in for Easy Save 2's type system: ES2Type, the base of the ES2UserType_* classes that Easy Save
// finds and uses for values of their type, with ES2Writer and ES2Reader. A value saved through its
// type is the list of the values its Write wrote, in order; its Read takes them back in that order.
// A material is kept by its name and an object of the loaded scenes by its path, and come back as such.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

public abstract class ES2Type
{
    static Dictionary<Type, ES2Type> types;

    public readonly Type type;

    public ES2Type(Type type) { this.type = type; }

    public abstract void Write(object obj, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
    public abstract void Read(ES2Reader reader, object c);

    /// <summary>A component loaded without an object to load into goes on a new GameObject.</summary>
    protected T GetOrCreate<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>The ES2Type subclass for that type, or null: the assembly is searched once, as Easy Save does.</summary>
    internal static ES2Type For(Type t)
    {
        if (types == null)
            types = typeof(ES2Type).Assembly.GetTypes()
                .Where(x => x.IsSubclassOf(typeof(ES2Type)) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null)
                .Select(x => (ES2Type)Activator.CreateInstance(x)).ToDictionary(x => x.type);
        return types.TryGetValue(t, out var es2) ? es2 : null;
    }
}

public sealed class ES2Writer
{
    readonly JArray values = new JArray();

    public void Write<T>(T param) { values.Add(Token(param, typeof(T))); }

    /// <summary>A value as stored: through the ES2Type of the type it is saved as, if it has one, arrays item by item.</summary>
    internal static JToken Token(object value, Type type)
    {
        if (value == null) return JValue.CreateNull();
        var es2 = ES2Type.For(type);
        if (es2 != null)
        {
            var writer = new ES2Writer();
            es2.Write(value, writer);
            return writer.values;
        }
        if (value is Array array) return new JArray(array.Cast<object>().Select(v => Token(v, type.GetElementType())));
        if (value is Material) return ((Material)value).name;
        if (value is GameObject || value is Component)
        {
            var path = "";
            for (var t = value is GameObject ? ((GameObject)value).transform : ((Component)value).transform; t != null; t = t.parent) path = "/" + t.name + path;
            return path;
        }
        if (value is UnityEngine.Object) throw new NotSupportedException("Easy Save: no type to save " + value.GetType().Name);
        return JToken.FromObject(value);
    }
}

public sealed class ES2Reader
{
    readonly JArray values;
    int next;

    internal ES2Reader(JArray values) { this.values = values; }

    public T Read<T>() { return (T)Value(values[next++], typeof(T)); }
    public T[] ReadArray<T>() { return Read<T[]>(); }

    /// <summary>A stored value read back as the type: the inverse of ES2Writer.Token.</summary>
    internal static object Value(JToken token, Type type)
    {
        if (token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
        var es2 = ES2Type.For(type);
        if (es2 != null) return es2.Read(new ES2Reader((JArray)token));
        if (type == typeof(Material)) return new Material { name = (string)token };
        if (type == typeof(GameObject)) return GameObject.Find((string)token);
        if (typeof(Component).IsAssignableFrom(type)) return GameObject.Find((string)token)?.GetComponent(type);
        if (!type.IsArray) return token.ToObject(type);
        var items = (JArray)token;
        var array = Array.CreateInstance(type.GetElementType(), items.Count);
        for (int i = 0; i < items.Count; i++) array.SetValue(Value(items[i], type.GetElementType()), i);
        return array;
    }
}
