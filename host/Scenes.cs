// Stand-in for Unity's scene files (not Unity's code): builds each scene's GameObjects in code, with
// their names, tags, children in the order the scripts index them, components and wired fields.
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterBuilder("Title", Title);
    }

    /// <summary>What `look` adds for scenes with a world to show.</summary>
    public static void Describe(StringBuilder sb)
    {
    }

    // ---- building blocks ----
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static TextMeshProUGUI Label(string name, Transform parent, string text = "")
    {
        var label = Obj<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button whose onClick calls target.method(args), as the scene file wires it.</summary>
    public static Button Btn(string name, Transform parent, Object target, string method, params object[] args)
    {
        var button = Obj<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        if (target != null) button.onClick.AddPersistentListener(target, method, args);
        return button;
    }

    static void Title()
    {
        var canvas = Obj("Canvas");
        var starter = canvas.AddComponent<Start_game_Script>();
        starter.Master_Mobile = canvas;
        starter.FTB_Animator = Obj<Animator>("FadeToBlack", canvas.transform);
        Label("Title", canvas.transform, "Pellaria");
        Btn("Start", canvas.transform, starter, "OpenGame");
    }
}
