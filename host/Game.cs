// Stand-in for Unity's player (not Unity's code): starts the game at a scene, runs the frame loop at
// 60 frames a second of game time and turns typed commands into taps, swipes and drags.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// One frame advances game time by one sixtieth of a second, and Wait turns seconds into a
    /// count of these frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// The snapshot is static, so the first Game records it and every later Game in the process
    /// restores from it.
    /// </summary>
    static Dictionary<FieldInfo, object> firstStatics;
    /// <summary>Whether frames are paced to real time, as the console plays; tests may turn it on where scripts time themselves in real time.</summary>
    public bool Paced;
    readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

    /// <summary>Starts the game as a fresh launch of the app would: statics and data assets as built.</summary>
    public Game(string scene = "Title", bool paced = false, int? seed = null)
    {
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Paced = paced;
        ResetStatics();
        // Touches are cleared so no finger from an earlier game carries into this one.
        Input.touches = new Touch[0];
        Assets.Load();
        Scenes.Register();
        SceneManager.LoadNow(scene);
        // One frame runs before the constructor returns, so the loaded scene has had a first
        // update before any command.
        Frame();
    }

    // A new launch of the app starts with the static fields as the assembly first had them.
    static void ResetStatics()
    {
        var types = typeof(FloorManager).Assembly.GetTypes();
        if (firstStatics == null)
        {
            firstStatics = new Dictionary<FieldInfo, object>();
            foreach (var t in types.Where(t => !t.ContainsGenericParameters))
            {
                // Running each static constructor first makes the snapshot hold initialized
                // values, not defaults.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                // Constant and readonly statics are neither recorded nor restored.
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) firstStatics[f] = Copy(f.GetValue(null));
            }
        }
        else
        {
            // Each recorded field is given a fresh copy of its first value, so one game's edits do
            // not leak into the next.
            foreach (var pair in firstStatics) pair.Key.SetValue(null, Copy(pair.Value));
        }
    }

    static object Copy(object value)
    {
        // Generic lists are rebuilt as a new instance of the same type from the old items, so
        // later edits to the list do not reach the snapshot; arrays and other values are kept and
        // restored as the same reference.
        return value is IList list && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), list) : value;
    }

    public string Scene { get { return SceneManager.GetActiveScene().name; } }

    public void Frame()
    {
        Engine.Frame(FrameTime);
        if (Paced)
        {
            // When pacing, the frame sleeps out whatever remains of a sixtieth of a second since
            // the clock last restarted; if engine work took 5 ms, it sleeps about 11.7 ms, and if
            // work took longer it does not sleep.
            var ahead = FrameTime - clock.Elapsed.TotalSeconds;
            if (ahead > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        clock.Restart();
    }

    public void Wait(float seconds)
    {
        // The frame count is rounded: Wait(0.5) runs 30 frames, and Wait(0.005) rounds 0.3 to 0
        // and runs none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
    }

    /// <summary>Applies one command line and returns what it prints.</summary>
    public string Do(string line)
    {
        // The line splits at its first space into a command and the rest, which stays whole as the
        // argument.
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "look": return Screen.Look();
            case "tap": return Tap(arg);
            case "swipe": return Swipe(arg);
            case "touch": return TouchObject(arg);
            case "drag": return Drag(arg);
            case "slide": return Slide(arg);
            case "type": return Type(arg);
            case "wait":
                // float.Parse throws FormatException when the argument is not a number.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            default: return "unknown command: " + parts[0];
        }
    }

    string Tap(string name)
    {
        var target = Screen.FindButton(name);
        if (target == null) return "no button " + name;
        // A toggle flips directly; for a button that is not interactable nothing is invoked, but a
        // frame still runs.
        if (target is Toggle toggle) toggle.isOn = !toggle.isOn;
        else if (((Button)target).interactable) ((Button)target).onClick.Invoke();
        Frame();
        return "";
    }

    string Swipe(string direction)
    {
        var d = direction switch
        {
            "up" => new Vector2(0, 1), "down" => new Vector2(0, -1), "left" => new Vector2(-1, 0), "right" => new Vector2(1, 0),
            _ => throw new ArgumentException("swipe up|down|left|right")
        };
        // The swipe starts at the screen centre and moves 150 pixels in two steps of 75, taking
        // five frames with the release.
        var start = new Vector2(Camera.Width / 2f, Camera.Height / 2f);
        Press(start, TouchPhase.Began);
        Press(start + d * 75, TouchPhase.Moved);
        Press(start + d * 150, TouchPhase.Moved);
        Press(start + d * 150, TouchPhase.Ended);
        Release();
        return "";
    }

    string TouchObject(string name)
    {
        var go = Engine.AllObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        if (go == null || Camera.main == null) return "no object " + name;
        // The object's world position is projected to screen coordinates so the touch lands where
        // the camera draws it.
        var at = (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);
        Press(at, TouchPhase.Began);
        Press(at, TouchPhase.Ended);
        Release();
        return "";
    }

    string Drag(string arg)
    {
        // X and Y are world coordinates; the finger goes from the player's screen position to the
        // target in ten even steps, thirteen frames in all with the start, end and release.
        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        if (xy.Length < 2) return "drag X Y";
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player == null || Camera.main == null) return "no player";
        Vector2 from = Camera.main.WorldToScreenPoint(player.transform.position);
        Vector2 to = Camera.main.WorldToScreenPoint(new Vector3(xy[0], xy[1], 0));
        Press(from, TouchPhase.Began);
        for (int i = 1; i <= 10; i++) Press(Vector2.Lerp(from, to, i / 10f), TouchPhase.Moved);
        Press(to, TouchPhase.Ended);
        Release();
        return "";
    }

    string Slide(string arg)
    {
        // Splitting at the last space lets slider names contain spaces: "slide Music Volume 0.5"
        // sets "Music Volume" to 0.5.
        var i = arg.LastIndexOf(' ');
        if (i < 0) return "slide NAME VALUE";
        var slider = Screen.Find<Slider>(arg.Substring(0, i));
        if (slider == null) return "no slider " + arg.Substring(0, i);
        slider.value = float.Parse(arg.Substring(i + 1), CultureInfo.InvariantCulture);
        Frame();
        return "";
    }

    string Type(string arg)
    {
        var i = arg.IndexOf(' ');
        // Splitting at the first space keeps the field name to one word and lets the text contain
        // spaces; with no text the field is cleared.
        var name = i < 0 ? arg : arg.Substring(0, i);
        var field = Screen.Find<TMP_InputField>(name);
        if (field == null) return "no input field " + name;
        field.text = i < 0 ? "" : arg.Substring(i + 1);
        Frame();
        return "";
    }

    void Press(Vector2 position, TouchPhase phase)
    {
        // Each press replaces all touches with a single finger 0 and runs one frame, so every
        // phase is seen for exactly one frame.
        Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = phase } };
        Frame();
    }

    void Release()
    {
        Input.touches = new Touch[0];
        Frame();
    }
}
