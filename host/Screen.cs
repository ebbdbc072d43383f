// Stand-in for Unity's player (not Unity's code): prints what is on screen for `look` and finds the
// button, slider or input field that a command names.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Works only on Engine.AllObjects, walking the Canvas roots in hierarchy order. Look and
/// FindButton both call Buttons, so the numbers printed by look match the "#n" names that
/// FindButton accepts.
/// </summary>
public static class Screen
{
    /// <summary>Active UI objects not scaled to nothing, in hierarchy order.</summary>
    public static IEnumerable<GameObject> Shown()
    {
        // Only parentless objects named "Canvas" count as roots, so UI built anywhere else never
        // shows. ToList takes the roots before the walk begins.
        foreach (var root in Engine.AllObjects.Where(g => g.transform.parent == null && g.name == "Canvas").ToList())
            foreach (var go in Walk(root)) yield return go;
    }

    static IEnumerable<GameObject> Walk(GameObject go)
    {
        var scale = go.transform.localScale;
        // An inactive or zero-scaled object hides its whole subtree, because the walk stops before
        // its children. Checking activeSelf is enough, since every parent was already checked on
        // the way down.
        if (!go.activeSelf || scale.x == 0 || scale.y == 0) yield break;
        yield return go;
        foreach (Transform child in go.transform)
            foreach (var g in Walk(child.gameObject)) yield return g;
    }

    public static List<Selectable> Buttons()
    {
        // Only enabled Buttons and Toggles count here. Sliders and input fields are reached by
        // name through Find instead.
        return Shown().SelectMany(g => g.GetComponents<Selectable>())
            .Where(s => s.enabled && (s is Button || s is Toggle)).ToList();
    }

    public static Selectable FindButton(string name)
    {
        var buttons = Buttons();
        // "#3" picks the third listed button, counting from 1 as Look does. A number out of range
        // gives null. Any other name gives the first exact match, so with duplicate names the
        // earliest in hierarchy order wins.
        if (name.StartsWith("#") && int.TryParse(name.Substring(1), out var n))
            return n >= 1 && n <= buttons.Count ? buttons[n - 1] : null;
        return buttons.FirstOrDefault(b => b.gameObject.name == name);
    }

    public static T Find<T>(string name) where T : Component
    {
        // Returns the component from the first shown object with that name that has a T, or null
        // if none does.
        return Shown().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    // What a button shows: the art set on it and the texts on it.
    static string Describe(GameObject button)
    {
        var parts = new List<string>();
        foreach (var image in button.GetComponentsInChildren<Image>())
            if (image.enabled && image.sprite != null && image.sprite.name != image.gameObject.name) parts.Add(image.sprite.name);
        foreach (var text in button.GetComponentsInChildren<TMP_Text>())
            if (text.enabled && !string.IsNullOrWhiteSpace(text.text)) parts.Add(text.text);
        return parts.Count == 0 ? "" : " (" + string.Join(", ", parts.Distinct()) + ")";
    }

    public static string Look()
    {
        var sb = new StringBuilder();
        sb.AppendLine("== " + SceneManager.GetActiveScene().name + " ==");
        foreach (var go in Shown())
        {
            foreach (var t in go.GetComponents<TMP_Text>())
                if (t.enabled && !string.IsNullOrWhiteSpace(t.text)) sb.AppendLine(go.name + ": " + t.text.Replace("\n", " / "));
            foreach (var t in go.GetComponents<Text>())
                if (t.enabled && !string.IsNullOrWhiteSpace(t.text)) sb.AppendLine(go.name + ": " + t.text.Replace("\n", " / "));
            foreach (var s in go.GetComponents<Slider>().Where(s => s.enabled))
                sb.AppendLine("slider " + go.name + " = " + s.value.ToString("0.##", CultureInfo.InvariantCulture));
            foreach (var f in go.GetComponents<TMP_InputField>())
                sb.AppendLine("input " + go.name + " = \"" + f.text + "\"");
        }
        var buttons = Buttons();
        if (buttons.Count > 0)
        {
            sb.Append("buttons:");
            for (int i = 0; i < buttons.Count; i++)
            {
                var b = buttons[i];
                // The printed number is i + 1, which is what FindButton expects after "#".
                sb.Append(" [" + (i + 1) + "] " + b.gameObject.name + Describe(b.gameObject));
                if (b is Toggle toggle) sb.Append(toggle.isOn ? " (on)" : " (off)");
            }
            sb.AppendLine();
        }
        Scenes.Describe(sb);
        // TrimEnd drops the final newline, so a caller that prints the result adds no blank line.
        return sb.ToString().TrimEnd();
    }
}
