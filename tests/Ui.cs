using UnityEngine;
using UnityEngine.UI;

/// <summary>What the UI tests share: the scripts' fields, children for prefabs, a table row, and
/// opening a window.</summary>
static class Ui
{
    public static T Get<T>(object o, string field) { return (T)Scene.Field(o, field).GetValue(o); }

    /// <summary>Children of the given names, each with the component.</summary>
    public static void Kids(GameObject parent, System.Type component, params string[] names)
    {
        foreach (string n in names) Scene.Child(parent, n, component ?? typeof(RectTransform));
    }

    /// <summary>A table row as the editor holds it: each text in a cell with a blinking cursor,
    /// the toggles, and the input field in a cell of its own.</summary>
    public static void Row(GameObject row, string input, string[] toggles, params string[] texts)
    {
        row.AddComponent<Image>();
        foreach (string n in texts)
        {
            GameObject text = Scene.Child(Scene.Child(row, n + "Cell", typeof(Image)), n, typeof(Text), typeof(EditTextSelect));
            BlinkScript blink = Scene.Child(text, "Cursor", typeof(Image), typeof(BlinkScript)).GetComponent<BlinkScript>();
            blink.wh = Color.white;
            blink.bl = Color.black;
        }
        foreach (string n in toggles) Scene.Child(row, n, typeof(Toggle));
        if (input != null)
            Scene.Child(Scene.Child(Scene.Child(row, input + "Cell", typeof(Image)), input, typeof(InputField), typeof(InputFieldClickScript)), "Text", typeof(Text));
    }

    /// <summary>The parts window's row.</summary>
    public static void PartsRow(PartsWindowScript parts)
    {
        Row(Get<GameObject>(parts, "RowPrefab"), "_NameCell", new[] { "_TurnCheck", "_PP" }, "_NCellText", "_LengthCellText", "_WidthCellText", "_AmountCellText");
    }

    /// <summary>Opens the window by its number, runs a frame and gives its script.</summary>
    public static T Open<T>(WindowsManager WM, int window) where T : Component
    {
        WM.ChangeWindow(window);
        EngineHost.Frame();
        return Get<GameObject>(WM, "Window").GetComponent<T>();
    }
}
