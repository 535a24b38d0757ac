// The scene and prefabs that the Unity editor would hold, built in code, since they are not in
// the repository: "GI" with its components, the canvas, menus and backgrounds, and every window
// prefab with a blank object for each serialized reference its script uses (runtime state left
// null), the keypad with its Next label and show/close button. The start program and the tests
// build the app with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>The window prefabs by WindowsManager's field names, and the shared prefabs by the
    /// field names that the window scripts give them.</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    /// <summary>GameObject fields that the scripts instantiate besides "...Prefab" and "Active_...".</summary>
    static readonly string[] PrefabFields = { "EmptyImage", "ResultStart", "LNG_Window", "Country_Window", "Units_Window", "_SheetsSnipsRow" };

    /// <summary>Public fields that are the scripts' runtime state: null until the script sets them.</summary>
    static readonly string[] RuntimeFields = { "ActiveRow", "SelectedPartView", "SnipFirstView", "SnipSecondView", "SelectedEditText", "SelectedInputField", "SelectedCheckBox" };

    static readonly Dictionary<string, Type> Windows = new Dictionary<string, Type>
    {
        { "Parameters", typeof(ParametersScript) }, { "Parts", typeof(PartsWindowScript) },
        { "Snips", typeof(SnipsWindowScript) }, { "Sheets", typeof(SelectSheetScript) },
        { "Cut", typeof(CuttingWindowScript) }, { "LNG", typeof(LNG_WindowScript) },
        { "Del", typeof(DeleteWindowScript) }, { "Warning", typeof(WarningScript) },
        { "Select", typeof(SelectWindowScript) }, { "Units", typeof(UnitsScript) },
        { "Device", typeof(DeviceScript) }, { "NewFolder", typeof(NewFolderScript) },
        { "Exit", typeof(ExitWindowScript) }, { "GetPRO", typeof(GetPROScript) },
        { "KeyBoard", typeof(KeyboardScript) }, { "FileMenu", typeof(MenuScript) },
        { "FileDialog", typeof(NewDialogScript) }, { "PDF", typeof(PDF_DialogScript) },
        { "Edging", typeof(EdgingWindowScript) }, { "Editor", typeof(EditorWindowScript) },
        { "Results", typeof(ResultWindowScript) },
    };

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A prefab carrying the script, its null references filled.</summary>
    public static GameObject Prefab(string name, Type script)
    {
        GameObject p = EngineHost.Prefab(name);
        Fill(p.AddComponent(script));
        return p;
    }

    static IEnumerable<FieldInfo> References(Type type)
    {
        for (Type t = type; t.Namespace == null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    yield return f;
    }

    /// <summary>
    /// Gives every null serialized reference of the component a blank object of its type: a
    /// sprite, a shared or blank prefab for what the script instantiates, else a child named after
    /// the field. The runtime state fields stay null.
    /// </summary>
    public static void Fill(Component c)
    {
        foreach (FieldInfo f in References(c.GetType()))
        {
            if ((UnityEngine.Object)f.GetValue(c) != null || Array.IndexOf(RuntimeFields, f.Name) >= 0) continue;
            object value;
            if (f.FieldType == typeof(Sprite)) value = new Sprite();
            else if (f.FieldType != typeof(GameObject)) value = Child(c.gameObject, f.Name).AddComponent(f.FieldType);
            else if (Prefabs.TryGetValue(f.Name, out GameObject shared)) value = shared;
            else if (f.Name.Contains("Prefab") || f.Name.StartsWith("Active_") || Array.IndexOf(PrefabFields, f.Name) >= 0) value = EngineHost.Prefab(f.Name);
            else value = Child(c.gameObject, f.Name);
            f.SetValue(c, value);
        }
    }

    public static FieldInfo Field(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public static void Set(object target, string field, object value) { Field(target, field).SetValue(target, value); }

    static GameObject Rect(GameObject parent, string name, float width, float height)
    {
        GameObject go = Child(parent, name);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Points the stand-in at folders of the app's own under folder: the data folder, which a
    /// device always has, the streaming assets and the Android storage root that
    /// IOScript.GetInternalStorage reads.
    /// </summary>
    public static void UseFolder(string folder)
    {
        Application.persistentDataPath = Path.Combine(folder, "data");
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.streamingAssetsPath = Path.Combine(folder, "StreamingAssets");
        string storage = Path.Combine(folder, "storage");
        Directory.CreateDirectory(storage);
        Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
    }

    /// <summary>
    /// Builds the scene: "GI" with WindowsManager, ADS_Script, IOScript and GlobalParameters, added
    /// in the script execution order, the canvas and every prefab. Frames are then the host's.
    /// </summary>
    public static GameObject Build()
    {
        Prefabs.Clear();
        // The shared prefabs that windows instantiate, under the names their fields give them.
        Prefabs["DeleteFilePrefab"] = Prefab("DeleteFile", typeof(DeleteWindowScript));
        Prefabs["NewFolderPrefab"] = Prefab("NewFolder", typeof(NewFolderScript));
        Prefabs["SelectFIlePrefab"] = Prefab("SelectFile", typeof(SelectWindowScript));
        Prefabs["WarningPrefab"] = Prefab("Warning", typeof(WarningScript));
        Prefabs["WarningWindow"] = Prefabs["WarningPrefab"]; // SnipsWindowScript's warning window
        Prefabs["SelectSheetPrefab"] = Prefab("SelectSheet", typeof(SelectSheetScript));
        Prefabs["ItInPROPrefab"] = Prefab("ItInPRO", typeof(ItInPROScript));
        Prefabs["ResultStart"] = Prefab("ResultsStart", typeof(ResultsStartScript));
        Prefabs["LNG_Window"] = Prefab("LNG_Window", typeof(LNG_WindowScript));
        Prefabs["Units_Window"] = Prefab("Units_Window", typeof(UnitsScript));
        Prefabs["SSPrefab"] = Prefab("SS", typeof(EditorSS_Script));
        Prefabs["GDPRPrefab"] = Prefab("GDPR", typeof(GDPRWindowScript));

        GameObject canvas = Child(null, "Canvas");
        GameObject portretMenu = Rect(canvas, "PortretMenu", Screen.width, 160);
        GameObject landscapeMenu = Rect(canvas, "LandscapeMenu", 240, Screen.width);
        GameObject portretFon = Rect(canvas, "PortretFon", Screen.width, Screen.height - 320);
        GameObject landscapeFon = Rect(canvas, "LandscapeFon", Screen.height - 240, Screen.width - 160);
        GameObject topMenu = Rect(canvas, "TopMenu", Screen.width, 160);
        Child(topMenu, "ActiveFileNameText", typeof(Text));
        Child(topMenu, "HeadApp");
        Child(canvas, "LeftMenu");
        Child(canvas, "RightBottom");
        GameObject menu = Child(portretMenu, "Menu", typeof(ToggleGroup));
        GameObject fon = Child(portretFon, "Fon");

        GameObject gi = new GameObject("GI");
        WindowsManager wm = gi.AddComponent<WindowsManager>();
        gi.AddComponent<ADS_Script>();
        gi.AddComponent<IOScript>();
        GlobalParameters gp = gi.AddComponent<GlobalParameters>();
        gp.ClickDelay = 0.5f;
        Fill(gp);

        Set(wm, "Canvas", canvas);
        Set(wm, "Fon", fon);
        Set(wm, "TopMenu", topMenu);
        Set(wm, "Menu", menu);
        Set(wm, "PortretMenu", portretMenu);
        Set(wm, "Menu_Portrait", portretMenu);
        Set(wm, "LandscapeMenu", landscapeMenu);
        Set(wm, "Menu_Landscape", landscapeMenu);
        Set(wm, "PortretFon", portretFon);
        Set(wm, "Fon_Portrait", portretFon);
        Set(wm, "LandscapeFon", landscapeFon);
        Set(wm, "Fon_Landscape", landscapeFon);
        string[] toggles = { "CheckMenu", "CheckParameters", "CheckParts", "CheckSnips", "CheckEdging", "CheckResult", "CheckEdit" };
        string[] names = { "CheckBoxMenu", "CheckBoxParameters", "CheckBoxParts", "CheckBoxSnips", "CheckBoxEdging", "CheckBoxResult", "CheckBoxEdit" };
        string[] labels = { "MenuLabel", "SettingsLabel", "PartsLabel", "SnipsLabel", "EdgesLabel", "ResultsLabel", "EditLabel" };
        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle t = Child(menu, names[i], typeof(Toggle)).GetComponent<Toggle>();
            Child(t.gameObject, labels[i], typeof(Text));
            t.group = menu.GetComponent<ToggleGroup>();
            int window = i + 1;
            t.onValueChanged.AddListener(on => wm.CheckToggle(window));
            Set(wm, toggles[i], t);
        }
        Set(wm, "SaveButton", Child(topMenu, "SaveButton", typeof(Button)).GetComponent<Button>());
        Set(wm, "RotateButton", Child(topMenu, "RotateButton", typeof(Button)).GetComponent<Button>());
        Set(wm, "StatusString", Child(topMenu, "StatusString", typeof(Text)).GetComponent<Text>());

        foreach (KeyValuePair<string, Type> w in Windows)
            foreach (string variant in new[] { "_SMART", "_SMART_PORT", "_SMART_LAND", "_PAD", "_PAD_PORT", "_PAD_LAND" })
                if (Field(wm, w.Key + variant) != null)
                    Set(wm, w.Key + variant, Prefabs[w.Key + variant] = Prefab(w.Key + variant, w.Value));
        // The keypad: a label on its Next key, and its show/close button, which the parts and
        // offcuts windows find by name.
        foreach (string k in new[] { "KeyBoard_SMART", "KeyBoard_PAD" })
        {
            KeyboardScript keypad = Prefabs[k].GetComponent<KeyboardScript>();
            Child(((Button)Field(keypad, "Knext").GetValue(keypad)).gameObject, "Text", typeof(Text));
            Child(Prefabs[k], "ButtonShowClose", typeof(Button));
        }
        Set(wm, "StartWindow", Prefabs["StartWindow"] = Prefab("StartWindow", typeof(StartWindowScript)));
        Set(wm, "ResultsStartWindow", Prefabs["ResultStart"]);
        Set(wm, "GDPRPrefab", Prefabs["GDPRPrefab"]);
        Set(gp, "GDPRStartPrefab", Prefabs["GDPRPrefab"]);
        Fill(wm);
        return gi;
    }
}
