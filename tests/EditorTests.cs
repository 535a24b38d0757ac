using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 13 and 14: editing a layout by hand (window 7) and marking parts as cut (window 8).</summary>
public class EditorTests
{
    /// <summary>The app started with the order, and the editor and cutting windows' prefabs given the
    /// named children their code finds; the editor draws a 2800 mm sheet 700 px long inside its window,
    /// the parts list lies apart from it.</summary>
    static WindowsManager Start(Order o)
    {
        GameObject gi = App.Start(Temp.Dir());
        gi.GetComponent<GlobalParameters>().order = o;
        GameObject ed = Scene.Prefabs["Editor_SMART_PORT"], cut = Scene.Prefabs["Cut_SMART"];
        foreach (GameObject w in new[] { ed, cut })
        {
            Component s = w.GetComponent<EditorWindowScript>() ?? (Component)w.GetComponent<CuttingWindowScript>();
            Ui.Kids(Ui.Get<GameObject>(s, "SheetPrefab"), typeof(Text), "ListText");
            GameObject snip = Ui.Get<GameObject>(s, "SnipPrefab");
            Ui.Kids(snip, typeof(Image), "SnipPrefabFon");
            Ui.Kids(snip, typeof(Text), "SlengthText", "SwidthText");
            GameObject part = Ui.Get<GameObject>(s, "PartPrefab");
            part.AddComponent<Image>();
            Ui.Kids(part, typeof(Text), "lengthText", "widthText", "HNText", "VNText");
            ToggleGroup g = w.AddComponent<ToggleGroup>();
            Ui.Get<Toggle>(s, "SheetsToggle").group = Ui.Get<Toggle>(s, "SnipsToggle").group = g;
        }
        EditorWindowScript e = ed.GetComponent<EditorWindowScript>();
        Ui.Get<GameObject>(e, "PartPrefab").AddComponent<PartEditScript>();
        Ui.Kids(Ui.Get<GameObject>(e, "PartPrefab"), typeof(Image), "PEPRotateButton");
        Ui.Get<GameObject>(e, "SnipPrefab").AddComponent<Image>();
        Ui.Get<GameObject>(e, "SnipPrefab").AddComponent<SnipEditScript>();
        GameObject np = Ui.Get<GameObject>(e, "NPPartPrefab");
        Ui.Kids(np, typeof(Text), "_npText", "_nplText", "_npwText");
        Ui.Kids(np, typeof(Image), "_RImage");
        Scene.Child(np, "_npPart", typeof(Image), typeof(PartEditScript));
        ToggleGroup cg = ed.AddComponent<ToggleGroup>();
        Ui.Get<Toggle>(e, "LCutToggle").group = Ui.Get<Toggle>(e, "WCutToggle").group = cg;
        Ui.Get<GameObject>(e, "ESScroll").GetComponent<RectTransform>().sizeDelta = new Vector2(800, 700);
        Ui.Get<GameObject>(e, "ESContainer").transform.localPosition = new Vector3(-400, 300, 0);
        Ui.Get<GameObject>(e, "ESContainer").name = "EditSheetsContainer";
        Ui.Get<GameObject>(e, "EPContainer").name = "EditPartsContainer";
        Ui.Get<GameObject>(e, "EPScroll").name = "EditPartsScroll";
        Ui.Get<GameObject>(e, "EPScroll").transform.localPosition = new Vector3(0, 10000, 0);
        Ui.Get<Button>(e, "CombineButton").name = "EditCombineButton";
        GameObject ss = Scene.Prefabs["SSPrefab"];
        Ui.Get<GameObject>(ss.GetComponent<EditorSS_Script>(), "Content").AddComponent<ToggleGroup>();
        GameObject row = Ui.Get<GameObject>(ss.GetComponent<EditorSS_Script>(), "RowPrefab");
        row.AddComponent<Toggle>();
        Ui.Kids(row, typeof(Text), "_SSRLengthText", "_SSRWidthText");
        CuttingWindowScript c = cut.GetComponent<CuttingWindowScript>();
        Scene.Fill(Ui.Get<GameObject>(c, "PartPrefab").AddComponent<PartCutScript>());
        Ui.Kids(cut, typeof(Text), "CutLengthText", "CutWidthText");
        Ui.Kids(cut, typeof(Image), "EdgingL1", "EdgingL2", "EdgingW1", "EdgingW2", "SlotsL1", "SlotsL2", "SlotsW1", "SlotsW2");
        return gi.GetComponent<WindowsManager>();
    }

    /// <summary>Opens window 7 or 8 and wires its toggles to their handlers, as the scene does.</summary>
    static T Open<T>(WindowsManager WM, int window) where T : Component
    {
        T w = Ui.Open<T>(WM, window);
        Action sheets = w is EditorWindowScript e ? () => e.SheetsSnips(0) : (Action)(w as CuttingWindowScript).SheetsSnips;
        Ui.Get<Toggle>(w, "SheetsToggle").onValueChanged.AddListener(on => sheets());
        Ui.Get<Toggle>(w, "SnipsToggle").onValueChanged.AddListener(on => sheets());
        if (w is EditorWindowScript ed) Ui.Get<Toggle>(w, "LCutToggle").onValueChanged.AddListener(on => ed.OnChangeCut());
        return w;
    }

    static string Shown(Component w, string field) { return Ui.Get<Text>(w, field).text; }

    /// <summary>Lays the views of the drawn sheet out as the engine would (each centred in its
    /// offsets) and gives the screen point x, y mm from the sheet's top-left corner.</summary>
    static Vector2 OnSheet(int x, int y)
    {
        RectTransform list = (RectTransform)GameObject.Find("EditSheetsContainer").transform.GetChild(0);
        float k = list.sizeDelta.x / GameObject.Find("GI").GetComponent<GlobalParameters>().order.parameters.ListLength_mm;
        for (int i = 0; i < list.childCount; i++)
        {
            RectTransform r = (RectTransform)list.GetChild(i);
            r.localPosition = new Vector3((r.offsetMin.x + r.offsetMax.x) / 2, (r.offsetMin.y + r.offsetMax.y) / 2, 0);
        }
        return list.position + new Vector3(x * k, -y * k, 0);
    }

    /// <summary>Drags a part view from x, y on the sheet (the parts list when x is -1) to tx, ty.</summary>
    static void Drag(string view, int x, int y, int tx, int ty)
    {
        PartEditScript p = GameObject.Find(view).GetComponent<PartEditScript>();
        Vector2 from = x < 0 ? (Vector2)GameObject.Find("EditPartsScroll").transform.position : OnSheet(x, y);
        p.OnBeginDrag(new PointerEventData(EventSystem.current) { position = from });
        Vector2 to = OnSheet(tx, ty);
        p.OnDrag(new PointerEventData(EventSystem.current) { position = to });
        p.OnEndDrag(new PointerEventData(EventSystem.current) { position = to });
    }

    static void Click(string view)
    {
        GameObject.Find(view).GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    /// <summary>The free areas as "list:X,Y LxW", sorted.</summary>
    static string Areas(Order o)
    {
        List<string> a = new List<string>();
        foreach (Snip s in o.NSnips) a.Add(s.list + ":" + s.X + "," + s.Y + " " + s.Length_mm + "x" + s.Width_mm);
        a.Sort(string.CompareOrdinal);
        return string.Join("; ", a);
    }

    [Fact]
    public void EditALayoutByHand()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        Open<EditorWindowScript>(WM, 7);

        Drag("part_0_1", 900, 200, 1400, 1200);

        Coord c = o.Parts[0].Coords[1];
        Assert.Equal((1, 10, 414), (c.list, c.X, c.Y));
        Assert.Equal("1:10,818 600x1242; 1:614,10 2176x400; 1:614,414 2176x1646", Areas(o));
        LayoutTests.AssertValidLayout(o);
    }

    [Fact]
    public void ACopyDroppedOnAnAreaTooSmallStaysUnplaced()
    {
        Order o = Build.Order(804, 300, 4, 0);
        Build.Part(o, 300, 300, 1);
        o = MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true);
        Build.Part(o, 600, 400, 1);
        WindowsManager WM = Start(o);
        Open<EditorWindowScript>(WM, 7);

        Drag("NPpart1", -1, 0, 554, 150);

        Assert.False(o.Parts[1].Coords[0].onList);
        Assert.Equal(0, o.Parts[1].nPlased);
        Assert.Equal("1:304,0 500x300", Areas(o));
        Assert.NotNull(GameObject.Find("NPpart1"));
    }

    [Theory]
    [InlineData(true, "1:0,404 600x1666; 1:604,0 2196x2070")]
    [InlineData(false, "1:0,404 2800x1666; 1:604,0 2196x400")]
    public void RotatingAPlacedPartReshapesTheFreeAreasByTheCutDirectionKeptInTheOrder(bool cutAcross, string areas)
    {
        Order o = Build.Order(2800, 2070, 4, 0);
        Build.Part(o, 400, 600, 1, true);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Open<EditorWindowScript>(WM, 7);
        Ui.Get<Toggle>(e, cutAcross ? "WCutToggle" : "LCutToggle").isOn = true;

        Click("part_0_0");
        e.RotateButtonClick();

        Assert.True(o.Parts[0].Coords[0].isTurn);
        Assert.Equal(areas, Areas(o));
        Open<CuttingWindowScript>(WM, 8);
        Assert.Equal(cutAcross, Open<EditorWindowScript>(WM, 7).Cut);
    }

    [Fact]
    public void TwoTouchingFreeAreasCombineIntoOne()
    {
        Order o = Build.Order(2800, 2070, 4, 0);
        Build.Part(o, 400, 600, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Open<EditorWindowScript>(WM, 7);

        Click("snip1");
        Click("snip2");
        e.CombineButtonClick();

        Assert.Equal("1:0,604 400x1466; 1:404,0 2396x2070", Areas(o));
    }

    [Fact]
    public void SheetsAreAddedBrowsedAndDeletedAndThePageIsKept()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Open<EditorWindowScript>(WM, 7);

        e.AddListClick();
        Assert.Equal((2, 2, "2", "2"), (o.SheetCount, e.ActiveSheet, Shown(e, "ActiveSheetText"), Shown(e, "LastSheetText")));
        Assert.Contains("2:10,10 2780x2050", Areas(o));
        e.BackSheetClick();
        e.BackSheetClick();
        Assert.Equal((1, "1"), (e.ActiveSheet, Shown(e, "ActiveSheetText")));
        e.LastSheetClick();
        Open<CuttingWindowScript>(WM, 8);
        e = Open<EditorWindowScript>(WM, 7);
        Assert.Equal(2, e.ActiveSheet);
        e.FirstSheetClick();
        e.DeleteSheet();

        Assert.Equal((1, 1), (o.SheetCount, e.ActiveSheet));
        Assert.Equal("1:10,10 2780x2050", Areas(o));
        Assert.All(o.Parts[0].Coords, c => Assert.False(c.onList));
        Assert.Equal(0, o.Parts[0].nPlased);
        Assert.NotNull(GameObject.Find("NPpart0"));
    }

    [Fact]
    public void AStockOffcutAddedInTheEditorIsAPageOfItsOwnUntilDeleted()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 1);
        Build.Snip(o, 500, 300, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Open<EditorWindowScript>(WM, 7);

        e.AddSnipClick();
        EngineHost.Frame();
        GameObject.Find("SSRow0").GetComponent<Toggle>().isOn = true;
        GameObject.Find("EditSSWindow").GetComponent<EditorSS_Script>().OKClick();

        Assert.Equal((1, 1, -1), (o.Snips[0].nCutted, o.UsedSnipsCount, e.ActiveSheet));
        Assert.Contains("-2:0,0 500x300", Areas(o));
        Assert.NotNull(GameObject.Find("list0_1"));
        Ui.Get<Toggle>(e, "SheetsToggle").isOn = true;
        Assert.Equal((1, "1"), (e.ActiveSheet, Shown(e, "ActiveSheetText")));
        Ui.Get<Toggle>(e, "SnipsToggle").isOn = true;
        Assert.Equal(-1, e.ActiveSheet);
        e.DeleteSheet();

        Assert.Equal((0, 0, 1), (o.Snips[0].nCutted, o.UsedSnipsCount, e.ActiveSheet));
        Assert.DoesNotContain("-2:", Areas(o));
        Assert.NotNull(GameObject.Find("list1"));
    }

    [Fact]
    public void MarkPartsAsCut()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        Open<CuttingWindowScript>(WM, 8);
        PartCutScript p = GameObject.Find("part_0_1").GetComponent<PartCutScript>();

        p.ONClick();
        Assert.Equal("600", GameObject.Find("CutLengthText").GetComponent<Text>().text);
        p.ONClick();

        Assert.True(o.Parts[0].Coords[1].Cutted);
        Assert.False(o.Parts[0].Coords[0].Cutted);
        Assert.Equal(Color.gray, p.GetComponent<Image>().color);
        p.ONClick();
        Assert.False(o.Parts[0].Coords[1].Cutted);
    }

    [Fact]
    public void CuttingWindowBrowsesSheetsAndOffcutsAndKeepsItsPage()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 1300, 1000, 9);
        Build.Snip(o, 1400, 1100, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        CuttingWindowScript w = Open<CuttingWindowScript>(WM, 8);
        Assert.Equal((2, 1), (o.SheetCount, o.UsedSnipsCount));

        w.ForwardSheetClick();
        w.ForwardSheetClick();
        Assert.Equal(("2", "2"), (Shown(w, "ActiveSheetText"), Shown(w, "LastSheetText")));
        Ui.Get<Toggle>(w, "SnipsToggle").isOn = true;
        Assert.NotNull(GameObject.Find("list0_1"));
        Ui.Get<Toggle>(w, "SheetsToggle").isOn = true;
        Open<EditorWindowScript>(WM, 7);
        w = Open<CuttingWindowScript>(WM, 8);

        Assert.Equal("2", Shown(w, "ActiveSheetText"));
        Assert.NotNull(GameObject.Find("list2"));
    }

    [Fact]
    public void CuttingWindowOpensOnTheOffcutWhenNoSheetIsUsed()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        Build.Snip(o, 1300, 500, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        CuttingWindowScript w = Open<CuttingWindowScript>(WM, 8);

        Assert.Equal((0, 1), (o.SheetCount, o.UsedSnipsCount));
        Assert.Equal(("1", "1"), (Shown(w, "ActiveSheetText"), Shown(w, "LastSheetText")));
        Assert.NotNull(GameObject.Find("part_0_1"));
    }
}
