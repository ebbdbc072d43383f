// Stand-in for Unity's asset loading (not Unity's code): reads the game's data assets from
// src/Assets/Data/*.json into the game's ScriptableObject classes; every image is a blank
// placeholder sprite named after its asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;

public static class Assets
{
    /// <summary>
    /// These lists are public and Load replaces them with new lists, so a reference kept from
    /// before a reload still holds the old contents, while Character and Item always search the
    /// current list.
    /// </summary>
    public static List<Character> Characters = new List<Character>();
    public static List<Item> Items = new List<Item>();
    public static List<Artifact> Artifacts = new List<Artifact>();
    public static List<Rewards> Rewards = new List<Rewards>();
    public static List<Hard_Currency> Currencies = new List<Hard_Currency>();
    public static UnityEngine.Audio.AudioMixer Mixer = new UnityEngine.Audio.AudioMixer();
    /// <summary>
    /// The sprite cache is never cleared, including by Load, so a given name yields the same Sprite
    /// object for the life of the process.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>Reads every asset anew, as a fresh launch of the app would.</summary>
    public static void Load()
    {
        // Read returns an empty list when its file is absent, so a missing data file gives an
        // empty collection rather than an error.
        Characters = Read<Character>("Characters.json");
        Items = Read<Item>("Items.json");
        Artifacts = Read<Artifact>("Artifacts.json");
        Rewards = Read<Rewards>("Rewards.json");
        Currencies = Read<Hard_Currency>("Currencies.json");
        Mixer = new UnityEngine.Audio.AudioMixer { name = "Master" };
    }

    /// <summary>
    /// First throws InvalidOperationException when nothing matches; names and codes are compared
    /// exactly, case included.
    /// </summary>
    public static Character Character(string name) { return Characters.First(c => c.Name == name); }
    public static Item Item(string code) { return Items.First(i => i.Code == code); }

    /// <summary>A blank placeholder sprite standing for the named art.</summary>
    public static Sprite Sprite(string name)
    {
        // The sprite is created on the first request for a name and cached, so every later request
        // for that name returns the same object.
        if (!sprites.TryGetValue(name, out var sprite)) sprites[name] = sprite = UnityEngine.Sprite.Create(name);
        return sprite;
    }

    static List<T> Read<T>(string file) where T : ScriptableObject, new()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "Assets", "Data", file);
        var list = new List<T>();
        if (!File.Exists(path)) return list;
        // The file must hold a JSON array of objects; each object becomes one new T, and its keys
        // must name public fields of T.
        foreach (JsonObject entry in JsonNode.Parse(File.ReadAllText(path)).AsArray())
        {
            var asset = new T();
            foreach (var (key, value) in entry)
            {
                // The "asset" key sets the object's name instead of a field, and that name later
                // seeds its default sprite names.
                if (key == "asset") { asset.name = value.GetValue<string>(); continue; }
                // An unknown key stops the load with an exception instead of being skipped.
                var field = typeof(T).GetField(key) ?? throw new InvalidDataException(file + ": no field " + key);
                field.SetValue(asset, Convert(value, field.FieldType));
            }
            // Sprite fields the JSON left null get a sprite by name: a field called Image takes
            // the asset's name, and any other takes the asset name, an underscore and the field
            // name, so asset "Knight" with field Icon gets "Knight_Icon".
            foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Sprite) && f.GetValue(asset) == null))
                f.SetValue(asset, Sprite(f.Name == "Image" ? asset.name : asset.name + "_" + f.Name));
            list.Add(asset);
        }
        return list;
    }

    static object Convert(JsonNode value, Type type)
    {
        // A JSON string here names a sprite; float fields are read as double and narrowed, and any
        // type not listed throws.
        if (type == typeof(Sprite)) return Sprite(value.GetValue<string>());
        if (type == typeof(int[])) return value.AsArray().Select(v => v.GetValue<int>()).ToArray();
        if (type == typeof(string)) return value.GetValue<string>();
        if (type == typeof(bool)) return value.GetValue<bool>();
        if (type == typeof(int)) return value.GetValue<int>();
        if (type == typeof(float)) return (float)value.GetValue<double>();
        throw new InvalidDataException("unsupported field type " + type);
    }
}
