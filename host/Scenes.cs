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
        SceneManager.RegisterBuilder("EloShop", EloShop);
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

    public static Image Img(string name, Transform parent, string sprite = null)
    {
        var image = Obj<Image>(name, parent);
        image.sprite = Assets.Sprite(sprite ?? name);
        return image;
    }

    public static Slider SliderObj(string name, Transform parent, float min = 0, float max = 1)
    {
        var slider = Obj<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>An input field as TextMeshPro lays it out: child 0 the text area with caret, placeholder and, at 2, the typed text.</summary>
    public static TMP_InputField InputObj(string name, Transform parent)
    {
        var field = Obj<TMP_InputField>(name, parent);
        var area = Obj("Text Area", field.transform);
        Obj("Caret", area.transform);
        Obj<TextMeshProUGUI>("Placeholder", area.transform).enabled = false;
        field.textComponent = Obj<TextMeshProUGUI>("Text", area.transform);
        field.textComponent.enabled = false;
        return field;
    }

    /// <summary>Prefabs are kept under an inactive root, as assets the scene refers to.</summary>
    static Transform Prefabs()
    {
        return Obj("Prefabs", null, false).transform;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Assets.Sprite(prefix + (i + 1));
        return sprites;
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
