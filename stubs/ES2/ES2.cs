// Stand-in for Easy Save 2 (ES2): "file?tag=name" paths, one JSON file per file name under
// persistentDataPath, written through on every Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static void Split(string path, out string file, out string tag)
    {
        int at = path.IndexOf("?tag=");
        file = Path.Combine(Application.persistentDataPath, at < 0 ? path : path.Substring(0, at));
        tag = at < 0 ? null : path.Substring(at + 5);
    }

    static Dictionary<string, JsonElement> Read(string file)
    {
        return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
    }

    static JsonElement Entry(string path)
    {
        Split(path, out var file, out var tag);
        if (Read(file).TryGetValue(tag, out var value)) return value;
        throw new KeyNotFoundException("ES2: no data saved at " + path);
    }

    public static void Save<T>(T param, string path)
    {
        Split(path, out var file, out var tag);
        var entries = Read(file);
        // Uses System.Text.Json defaults, which skip public fields, whereas Easy Save 2 writes its
        // own binary format.
        entries[tag] = JsonSerializer.SerializeToElement(param);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, JsonSerializer.Serialize(entries));
    }

    public static T Load<T>(string path) { return Entry(path).Deserialize<T>(); }
    public static List<T> LoadList<T>(string path) { return Entry(path).Deserialize<List<T>>(); }
    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string path) { return Entry(path).Deserialize<Dictionary<TKey, TValue>>(); }

    public static bool Exists(string path)
    {
        Split(path, out var file, out var tag);
        return File.Exists(file) && (tag == null || Read(file).ContainsKey(tag));
    }

    public static void Delete(string path)
    {
        Split(path, out var file, out var tag);
        if (tag == null) { File.Delete(file); return; }
        var entries = Read(file);
        if (entries.Remove(tag)) File.WriteAllText(file, JsonSerializer.Serialize(entries));
    }
}
