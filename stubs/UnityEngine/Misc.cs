// Stand-in for the Unity engine (not Unity's code): attributes, Debug, Application, JsonUtility,
// sprites, materials, and the audio, animation, particle and line components, which only keep the
// state they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The type is not kept, so the required component is never added. Unity adds it along with the
    /// class that carries this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Debug
    {
        /// <summary>Where the log lines go; the host may point it elsewhere.</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) { Sink(message?.ToString() ?? "Null"); }
        public static void LogException(Exception e) { Log(e.ToString()); }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pellaria");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Public fields of plain classes, arrays and lists included, as Unity's JsonUtility.</summary>
    public static class JsonUtility
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static string ToJson(object obj) { return Write(obj, obj.GetType()).ToJsonString(); }
        public static T FromJson<T>(string json) { return (T)Read(JsonNode.Parse(json), typeof(T)); }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            // Fields of any class type are written and read here. Unity's JsonUtility skips fields
            // whose nested class lacks the Serializable attribute.
            foreach (var f in t.GetFields(Fields))
                if (!f.IsStatic && !f.Attributes.HasFlag(FieldAttributes.NotSerialized) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) yield return f;
        }

        static JsonNode Write(object v, Type t)
        {
            if (v == null) return null;
            if (t == typeof(string)) return JsonValue.Create((string)v);
            if (t == typeof(bool)) return JsonValue.Create((bool)v);
            if (t == typeof(int)) return JsonValue.Create((int)v);
            if (t == typeof(long)) return JsonValue.Create((long)v);
            if (t == typeof(float)) return JsonValue.Create((float)v);
            if (t == typeof(double)) return JsonValue.Create((double)v);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt32(v));
            if (v is IList list)
            {
                var arr = new JsonArray();
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                foreach (var item in list) arr.Add(Write(item, et));
                return arr;
            }
            var o = new JsonObject();
            foreach (var f in Serialized(t)) o[f.Name] = Write(f.GetValue(v), f.FieldType);
            return o;
        }

        static object Read(JsonNode n, Type t)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n.GetValue<string>();
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t == typeof(int)) return (int)n.GetValue<double>();
            if (t == typeof(long)) return (long)n.GetValue<double>();
            if (t == typeof(float)) return (float)n.GetValue<double>();
            if (t == typeof(double)) return n.GetValue<double>();
            if (t.IsEnum) return Enum.ToObject(t, (int)n.GetValue<double>());
            if (t.IsArray)
            {
                var src = n.AsArray();
                var arr = Array.CreateInstance(t.GetElementType(), src.Count);
                for (int i = 0; i < src.Count; i++) arr.SetValue(Read(src[i], t.GetElementType()), i);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in n.AsArray()) list.Add(Read(item, t.GetGenericArguments()[0]));
                return list;
            }
            var obj = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            var o = n.AsObject();
            foreach (var f in Serialized(t))
                if (o.TryGetPropertyValue(f.Name, out var value)) f.SetValue(obj, Read(value, f.FieldType));
            return obj;
        }
    }

    public class Texture2D : Object
    {
        public int width = 100, height = 100;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Vector3 size { get { return extents * 2; } }
    }

    /// <summary>A blank placeholder of 100 by 100 pixels, named after its asset.</summary>
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        /// <summary>
        /// This builds a blank sprite from a name alone. Unity's Sprite.Create builds one from a
        /// texture, a rect and a pivot.
        /// </summary>
        public static Sprite Create(string name) { return new Sprite { name = name }; }
    }
    public class Material : Object { public Color color = Color.white; }
    public class AudioClip : Object { public float length = 1; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public bool useWorldSpace = true;
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 p) { if (index >= positions.Length) Array.Resize(ref positions, index + 1); positions[index] = p; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// This stays true until Stop is called. Unity clears it once the clip has played to its
        /// end.
        /// </summary>
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// These bodies are empty. Unity plays the clip once, alongside anything the source is
        /// already playing.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void Play(string state) { parameters["state"] = state; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Both overloads always report success. Unity's Play returns false when the animation
        /// cannot be played.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string name) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        public void Rewind() { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true is returned. Unity returns false for a mixer parameter
        /// that is not exposed. GetFloat here only knows names that were set earlier.
        /// </summary>
        public bool SetFloat(string name, float value) { floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return floats.TryGetValue(name, out value); }
    }
}
