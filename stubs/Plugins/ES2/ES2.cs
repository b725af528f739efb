// Stand-in for the Easy Save 2 plug-in: values saved under a tag, in a JSON file under
// Application.persistentDataPath. An identifier "file?tag=name" names the file and the tag; a plain
// identifier is a tag in the default file. A value whose type has an ES2Type goes through it (ES2Type.cs).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
    const string DefaultFile = "ES2Default.txt";

    static void Split(string identifier, out string file, out string tag)
    {
        int q = identifier.IndexOf("?tag=");
        file = Path.Combine(Application.persistentDataPath, q < 0 ? DefaultFile : identifier.Substring(0, q));
        tag = q < 0 ? identifier : identifier.Substring(q + 5);
    }

    static Dictionary<string, JToken> Read(string file)
    {
        return File.Exists(file)
            ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(file)) ?? new Dictionary<string, JToken>()
            : new Dictionary<string, JToken>();
    }

    static void Write(string file, Dictionary<string, JToken> data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, JsonConvert.SerializeObject(data, Formatting.Indented));
    }

    public static void Save<T>(T data, string identifier)
    {
        Split(identifier, out var file, out var tag);
        var all = Read(file);
        all[tag] = ES2Writer.Token(data, typeof(T));
        Write(file, all);
    }

    public static T Load<T>(string identifier)
    {
        Split(identifier, out var file, out var tag);
        if (!Read(file).TryGetValue(tag, out var token))
            throw new KeyNotFoundException("Easy Save: no data saved with the tag " + tag);
        return (T)ES2Reader.Value(token, typeof(T));
    }

    public static bool Exists(string identifier)
    {
        Split(identifier, out var file, out var tag);
        return Read(file).ContainsKey(tag);
    }

    public static void Delete(string identifier)
    {
        Split(identifier, out var file, out var tag);
        var all = Read(file);
        if (all.Remove(tag)) Write(file, all);
    }
}
