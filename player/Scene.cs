// The scene and prefabs that the Unity editor would hold, built in code, since they are not in
// the repository: "GI" with its components, the canvas, menus and backgrounds, and every window
// prefab with a blank object for each serialized reference its script uses (runtime state left
// null), and in every device and orientation variant the children, components, toggle groups and
// toggle handlers that the scripts find by name or type. The start program and the tests build
// the app with it.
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
    static readonly string[] RuntimeFields = { "ActiveRow", "SelectedPartView", "SnipFirstView", "SnipSecondView", "SelectedEditText", "SelectedInputField", "SelectedCheckBox", "GI" };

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

    public static T Get<T>(object target, string field) { return (T)Field(target, field).GetValue(target); }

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
    /// in the script execution order, and KeyboardScript, the canvas and every prefab. Frames are
    /// then the host's.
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
        Prefabs["AgreesGDPRPrefab"] = Prefab("AgreesGDPR", typeof(GDPRWindowScript));
        Prefabs["NotAgreesGDPRPrefab"] = Prefab("NotAgreesGDPR", typeof(GDPRWindowScript));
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
        gi.AddComponent<KeyboardScript>(); // the copy whose Start takes the "GI" branch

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
        Set(wm, "StartWindow", Prefabs["StartWindow"] = Prefab("StartWindow", typeof(StartWindowScript)));
        Set(wm, "ResultsStartWindow", Prefabs["ResultStart"]);
        Set(wm, "GDPRPrefab", Prefabs["GDPRPrefab"]);
        Set(gp, "GDPRStartPrefab", Prefabs["GDPRPrefab"]);
        foreach (GameObject p in new HashSet<GameObject>(Prefabs.Values)) Furnish(p);
        // Scaled by name when the tablet's parameters window opens or turns.
        Kids(Prefabs["Parameters_PAD"], null, "CutParPanel", "OrderPanel");
        Fill(wm);
        return gi;
    }

    /// <summary>Children of the given names, each with the component.</summary>
    static void Kids(GameObject parent, Type component, params string[] names)
    {
        foreach (string n in names) Child(parent, n, component ?? typeof(RectTransform));
    }

    /// <summary>What a window's prefab holds beyond its script's references, the same in each of
    /// its variants.</summary>
    static void Furnish(GameObject p)
    {
        if (p.GetComponent<StartWindowScript>() != null || p.GetComponent<UnitsScript>() != null || p.GetComponent<DeviceScript>() != null) Choices(p);
        if (p.GetComponent<LNG_WindowScript>() != null)
            foreach (Toggle t in Choices(p)) Child(t.gameObject, "Label", typeof(Text)).GetComponent<Text>().text = LanguageNames[t.name][0];
        if (p.GetComponent<KeyboardScript>() is KeyboardScript keypad) Keypad(keypad);
        if (p.GetComponent<ParametersScript>() is ParametersScript ps) Parameters(ps);
        if (p.GetComponent<SelectSheetScript>() is SelectSheetScript ss)
        {
            SheetRows(Get<GameObject>(ss, "RowPrefab"), Get<GameObject>(ss, "RowContainer"));
            // Named as size fields for the keypad, which edits names beginning with A as counts.
            Get<Text>(ss, "AddLength").gameObject.name = "NewSheetLength";
            Get<Text>(ss, "AddWidth").gameObject.name = "NewSheetWidth";
            Cursor(Get<Text>(ss, "AddLength"));
            Cursor(Get<Text>(ss, "AddWidth"));
        }
        if (p.GetComponent<EditorSS_Script>() is EditorSS_Script es) SheetRows(Get<GameObject>(es, "RowPrefab"), Get<GameObject>(es, "Content"));
        if (p.GetComponent<PartsWindowScript>() is PartsWindowScript parts)
        {
            Row(Get<GameObject>(parts, "RowPrefab"), "_NCellText", "_NameCell", new[] { "_TurnCheck", "_PP" }, "_LengthCellText", "_WidthCellText", "_AmountCellText");
            Headers(parts, "LengthImage", "LengthTitle", "WidthImage", "WidthTitle", "AmountImage", "CountTitle", "NameImage", "NameTitle", "PPImage", "PPTitle");
        }
        if (p.GetComponent<SnipsWindowScript>() is SnipsWindowScript snips)
        {
            Row(Get<GameObject>(snips, "RowPrefab"), "_NCellTextS", null, new[] { "_OffcutCell" }, "_LengthCellTextS", "_WidthCellTextS", "_AmountCellTextS");
            Headers(snips, "LengthImage", "LengthTitle", "WidthImage", "WidthTitle", "AmountImage", "CountTitle", "OffCutImage", "OffCutTitle");
        }
        if (p.GetComponent<EdgingWindowScript>() is EdgingWindowScript edging) EdgingRow(edging);
        if (p.GetComponent<ResultsStartScript>() is ResultsStartScript start) Group(p, "AlgorithmGroup", start, "LToggle", "WToggle", "OToggle");
        if (p.GetComponent<ResultWindowScript>() is ResultWindowScript results) Results(results);
        if (p.GetComponent<EditorWindowScript>() is EditorWindowScript editor) Editor(editor);
        if (p.GetComponent<CuttingWindowScript>() is CuttingWindowScript cut) Cutting(cut);
        if (p.GetComponent<NewDialogScript>() is NewDialogScript nd) FileDialog(nd, "NewFileInputField");
        if (p.GetComponent<PDF_DialogScript>() is PDF_DialogScript pdf)
        {
            FileDialog(pdf, "PDFFileInputField");
            foreach (string t in new[] { "OrderToggle", "PartsListToggle", "EdgingPLToggle", "MapsToggle", "EdgingMapsToggle" })
                Child(Get<Toggle>(pdf, t).gameObject, "Label", typeof(Text));
        }
        if (p.GetComponent<NewFolderScript>() is NewFolderScript nf) InField(nf.FName, "FolderNameField");
    }

    /// <summary>The language window's toggles by name, and the table whose first entry names the
    /// language on its label.</summary>
    static readonly Dictionary<string, string[]> LanguageNames = new Dictionary<string, string[]>
    {
        { "EngCB", Languages.ENG }, { "GerCB", Languages.GER }, { "RusCB", Languages.RUS }, { "CzhCB", Languages.CZH },
        { "FrnCB", Languages.FRN }, { "PorCB", Languages.POR }, { "SpnCB", Languages.SPN }, { "UzbCB", Languages.UZB },
        { "JewCB", Languages.IZR }, { "BlgCB", Languages.BLG }, { "TrkCB", Languages.TRK }, { "HolCB", Languages.HOL },
        { "UkrCB", Languages.UKR }, { "ArmCB", Languages.ARM },
    };

    /// <summary>The window's toggles, one choice of them at a time.</summary>
    static List<Toggle> Choices(GameObject window)
    {
        ToggleGroup group = window.AddComponent<ToggleGroup>();
        List<Toggle> toggles = new List<Toggle>();
        for (int i = 0; i < window.transform.childCount; i++)
        {
            Toggle t = window.transform.GetChild(i).gameObject.GetComponent<Toggle>();
            if (t == null) continue;
            t.group = group;
            toggles.Add(t);
        }
        return toggles;
    }

    /// <summary>The script's toggles of the given fields in a group of their own.</summary>
    static void Group(GameObject window, string name, Component script, params string[] toggles)
    {
        ToggleGroup group = Child(window, name, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        foreach (string t in toggles) Get<Toggle>(script, t).group = group;
    }

    /// <summary>The toggle of the script's field calls its handler, as the scene wires it.</summary>
    static void Wire(Component script, string toggle, string handler)
    {
        ToggleHandler h = Get<Toggle>(script, toggle).gameObject.AddComponent<ToggleHandler>();
        (h.toggle, h.target, h.handler) = (Get<Toggle>(script, toggle), (MonoBehaviour)script, handler);
    }

    /// <summary>A text that the keypad edits: selectable, with a blinking cursor.</summary>
    static void Cursor(Text text)
    {
        text.gameObject.AddComponent<EditTextSelect>();
        BlinkScript blink = Child(text.gameObject, "Cursor", typeof(Image), typeof(BlinkScript)).GetComponent<BlinkScript>();
        blink.wh = Color.white;
        blink.bl = Color.black;
    }

    /// <summary>The text moved inside an input field of its own, which shows what is typed.</summary>
    static void InField(Text text, string field)
    {
        text.transform.SetParent(Child(text.transform.parent.gameObject, field, typeof(InputField)).transform, false);
    }

    /// <summary>The keypad: a label on its Next key, its show/close button, which the parts and
    /// offcuts windows find by name, and the size it shows at.</summary>
    static void Keypad(KeyboardScript keypad)
    {
        Child(Get<Button>(keypad, "Knext").gameObject, "Text", typeof(Text));
        Image showClose = Get<Image>(keypad, "ShowCloseImage");
        showClose.name = "ButtonShowClose";
        showClose.gameObject.AddComponent<Button>();
        keypad.FullSize = Get<GameObject>(keypad, "Keyb").GetComponent<RectTransform>().sizeDelta;
    }

    static void Parameters(ParametersScript ps)
    {
        foreach (string f in "T1 T1Note T2 T2Note Material Thickness Order Date ReadyDate Info".Split(' ')) InField(Get<Text>(ps, f), f + "Field");
        foreach (string f in new[] { "ListLength", "ListWidth", "Blade", "Padding" }) Cursor(Get<Text>(ps, f));
        Group(ps.gameObject, "AlgorithmGroup", ps, "LengthWay", "WidthWay", "OptWay");
        Group(ps.gameObject, "CornerGroup", ps, "LUP", "LDN", "RUP", "RDN");
        ChangeValuesScript swap = Child(ps.gameObject, "SwapButton", typeof(Button), typeof(ChangeValuesScript)).GetComponent<ChangeValuesScript>();
        Set(swap, "Length", Get<Text>(ps, "ListLength"));
        Set(swap, "Width", Get<Text>(ps, "ListWidth"));
    }

    /// <summary>A saved sheet's row: a toggle of the container's group with the two sizes.</summary>
    static void SheetRows(GameObject row, GameObject container)
    {
        row.AddComponent<Toggle>();
        Kids(row, typeof(Text), "_SSRLengthText", "_SSRWidthText");
        container.AddComponent<ToggleGroup>();
    }

    /// <summary>A table row: each text in a cell, the sizes with a cursor, the toggles, and the
    /// input field in a cell of its own.</summary>
    static void Row(GameObject row, string number, string input, string[] toggles, params string[] sizes)
    {
        row.AddComponent<Image>();
        Child(Child(row, number + "Cell", typeof(Image)), number, typeof(Text));
        foreach (string n in sizes) Cursor(Child(Child(row, n + "Cell", typeof(Image)), n, typeof(Text)).GetComponent<Text>());
        Kids(row, typeof(Toggle), toggles);
        if (input != null)
            Child(Child(Child(row, input + "Cell", typeof(Image)), input, typeof(InputField), typeof(InputFieldClickScript)), "Text", typeof(Text));
    }

    /// <summary>Column headers: each image with its title.</summary>
    static void Headers(Component window, params string[] imageTitles)
    {
        for (int i = 0; i < imageTitles.Length; i += 2)
            Get<Text>(window, imageTitles[i + 1]).transform.SetParent(Get<Image>(window, imageTitles[i]).transform, false);
    }

    static readonly string[] EdgeToggles = { "CBType1Length1", "CBType1Length2", "CBType2Length1", "CBType2Length2",
        "CBType1Width_1", "CBType1Width_2", "CBType2Width_1", "CBType2Width_2", "CBSlotsLength1", "CBSlotsLength2", "CBSlotsWidth1", "CBSlotsWidth2" };

    /// <summary>The edging window's row: cells, edge images, toggles, the edge toggles paired per
    /// side and kind.</summary>
    static void EdgingRow(EdgingWindowScript window)
    {
        GameObject row = Get<GameObject>(window, "RowPrefab");
        EdgesChangeScript s = row.AddComponent<EdgesChangeScript>();
        Kids(row, typeof(Text), "NPartInRow", "NamePartInRow", "LengthPartInRow", "WidthPartInRow", "AmountPartInRow",
            "SlotsLengthText_", "SlotsWidthText_", "Type1InRow", "Type2InRow");
        Image[] im = new Image[4];
        string[] images = { "LengthImage1", "LengthImage2", "WidthImage1", "WidthImage2" };
        for (int i = 0; i < 4; i++) im[i] = Child(row, images[i], typeof(Image)).GetComponent<Image>();
        Toggle[] t = new Toggle[12];
        for (int i = 0; i < 12; i++) t[i] = Child(row, EdgeToggles[i], typeof(Toggle)).GetComponent<Toggle>();
        for (int i = 0; i < 8; i++) t[i].gameObject.AddComponent<GroupEdgeScript>().para = t[i ^ 2];
        (s.L1Image, s.L2Image, s.W1Image, s.W2Image) = (im[0], im[1], im[2], im[3]);
        (s.L11, s.L12, s.L21, s.L22, s.W11, s.W12, s.W21, s.W22) = (t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7]);
        (s.SL1, s.SL2, s.SW1, s.SW2) = (t[8], t[9], t[10], t[11]);
        (s.line, s.shtrih) = (window.lineSprite, window.shtrihSprite);
    }

    /// <summary>The results window: its scrollbar, scroll area and toggle handler, the title that
    /// stays first in the list, and the sheet, part and offcut prefabs' children.</summary>
    static void Results(ResultWindowScript r)
    {
        Child(r.gameObject, "ResultsScrollbar", typeof(Scrollbar));
        Get<GameObject>(r, "ResultScroll").GetComponent<RectTransform>().sizeDelta = new Vector2(800, 700);
        Get<Text>(r, "ResultTitle").transform.SetParent(Get<GameObject>(r, "Container").transform, false);
        Wire(r, "ColorToggle", "ColorOnClick");
        GameObject list = Get<GameObject>(r, "ListPrefab"), two = Get<GameObject>(r, "_2SnipsPrefab"), one = Get<GameObject>(r, "_1SnipPrefab");
        foreach (GameObject g in new[] { list, two, one }) g.AddComponent<LayoutElement>();
        Kids(list, typeof(Text), "ListText"); Kids(list, null, "_ListFon");
        PartView(Get<GameObject>(r, "PartPrefab"));
        SnipView(Get<GameObject>(r, "SnipPrefab"));
        Kids(two, typeof(Text), "1stSnipText", "2ndSnipText"); Kids(two, null, "1stSnip", "2ndSnip");
        Kids(one, typeof(Text), "1SnipText"); Kids(one, null, "1SnipImage");
        Kids(Get<GameObject>(r, "_SheetsSnipsRow"), typeof(Text), "Text");
    }

    static void PartView(GameObject part)
    {
        part.AddComponent<Image>();
        Kids(part, typeof(Text), "lengthText", "widthText", "HNText", "VNText");
    }

    static void SnipView(GameObject snip)
    {
        Kids(snip, typeof(Image), "SnipPrefabFon");
        Kids(snip, typeof(Text), "SlengthText", "SwidthText");
    }

    /// <summary>What the editor and cutting windows share: the sheet, offcut and part views, the
    /// sheet/offcut toggles in a group and wired to the handler.</summary>
    static void SheetViews(Component w, string sheetsSnips)
    {
        Kids(Get<GameObject>(w, "SheetPrefab"), typeof(Text), "ListText");
        SnipView(Get<GameObject>(w, "SnipPrefab"));
        PartView(Get<GameObject>(w, "PartPrefab"));
        Group(w.gameObject, "SheetsSnipsGroup", w, "SheetsToggle", "SnipsToggle");
        Wire(w, "SheetsToggle", sheetsSnips);
        Wire(w, "SnipsToggle", sheetsSnips);
    }

    /// <summary>The editor: a sheet area and a parts list that do not overlap, under the names
    /// that the part and offcut views find, the views with their scripts, the cut direction.</summary>
    static void Editor(EditorWindowScript e)
    {
        SheetViews(e, "SheetsSnips");
        Group(e.gameObject, "CutGroup", e, "LCutToggle", "WCutToggle");
        Wire(e, "LCutToggle", "OnChangeCut");
        Wire(e, "ColorToggle", "ColorChange");
        GameObject part = Get<GameObject>(e, "PartPrefab"), snip = Get<GameObject>(e, "SnipPrefab"), np = Get<GameObject>(e, "NPPartPrefab");
        part.AddComponent<PartEditScript>();
        Kids(part, typeof(Image), "PEPRotateButton");
        snip.AddComponent<Image>();
        snip.AddComponent<SnipEditScript>();
        Kids(np, typeof(Text), "_npText", "_nplText", "_npwText");
        Kids(np, typeof(Image), "_RImage");
        Child(np, "_npPart", typeof(Image), typeof(PartEditScript));
        Get<GameObject>(e, "ESScroll").GetComponent<RectTransform>().sizeDelta = new Vector2(800, 700);
        Get<GameObject>(e, "ESContainer").transform.localPosition = new Vector3(-400, 300, 0);
        Get<GameObject>(e, "ESContainer").name = "EditSheetsContainer";
        Get<GameObject>(e, "EPContainer").name = "EditPartsContainer";
        Get<GameObject>(e, "EPScroll").name = "EditPartsScroll";
        Get<GameObject>(e, "EPScroll").transform.localPosition = new Vector3(0, 10000, 0);
        Get<Button>(e, "CombineButton").name = "EditCombineButton";
    }

    /// <summary>The cutting window: the part views with their script, the size texts and edging
    /// images under the names that the part views find, the sheets shown first.</summary>
    static void Cutting(CuttingWindowScript c)
    {
        SheetViews(c, "SheetsSnips");
        Get<Toggle>(c, "SheetsToggle").isOn = true;
        Get<GameObject>(c, "CutScroll").GetComponent<RectTransform>().sizeDelta = new Vector2(800, 700);
        Fill(Get<GameObject>(c, "PartPrefab").AddComponent<PartCutScript>());
        string[] fields = { "ButtonLengthText", "ButtonWidthText", "L1E", "L2E", "W1E", "W2E", "SL1", "SL2", "SW1", "SW2" };
        string[] names = { "CutLengthText", "CutWidthText", "EdgingL1", "EdgingL2", "EdgingW1", "EdgingW2", "SlotsL1", "SlotsL2", "SlotsW1", "SlotsW2" };
        for (int i = 0; i < fields.Length; i++) Get<Component>(c, fields[i]).name = names[i];
    }

    /// <summary>A file dialog: its name field, and the file, folder and folder-up rows with their
    /// scripts and texts.</summary>
    static void FileDialog(Component d, string input)
    {
        GameObject field = Get<GameObject>(d, "IF");
        field.name = input;
        field.AddComponent<InputField>();
        GameObject file = Get<GameObject>(d, "FilePrefab");
        file.AddComponent<FileClickScript>().FileNameUI = Child(file, "FileNameText", typeof(Text)).GetComponent<Text>();
        Child(file, "FileDateText", typeof(Text));
        GameObject folder = Get<GameObject>(d, "FolderPrefab");
        folder.AddComponent<FolderClickScript>();
        Child(folder, "FolderNameText", typeof(Text));
        Get<GameObject>(d, "FolderUPPrefab").AddComponent<FolderUpClickScript>();
    }
}

/// <summary>
/// A handler that the scene wires to a toggle of a prefab. Unity keeps it with the prefab, so each
/// copy calls its own script: the copy's toggle gets it when the copy wakes. A handler with a
/// parameter gets 0.
/// </summary>
public class ToggleHandler : MonoBehaviour
{
    public Toggle toggle;
    public MonoBehaviour target;
    public string handler;

    void Awake()
    {
        MethodInfo m = target.GetType().GetMethod(handler);
        object[] args = m.GetParameters().Length == 0 ? null : new object[] { 0 };
        toggle.onValueChanged.AddListener(on => m.Invoke(target, args));
    }
}
