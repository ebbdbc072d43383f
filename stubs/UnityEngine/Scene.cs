// Stand-in for the Unity engine (not Unity's code): Time, WaitForSeconds and scene loading through
// the builders that the host registers for each scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";
        static string pending;

        /// <summary>The host registers how each scene is built, as Unity's player would load its scene file.</summary>
        public static void RegisterBuilder(string name, Action builder)
        {
            builders[name] = builder;
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' has no builder");
            pending = name;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            LoadNow(name);
        }

        /// <summary>Destroys every object of the scene and builds the named one at once.</summary>
        public static void LoadNow(string name)
        {
            pending = null;
            Engine.ClearScene();
            active = name;
            Engine.Build(builders[name]);
        }
    }
}
