/*
 * Drives the layout editor and the cutting window as a user would, then checks the order they
 * change. Each test builds an order, usually lays it out with MyUtils.GetMaps, starts the app on
 * it and opens a window through Ui.Open. Views are found by name and sent drags, clicks and button
 * calls. Results are read back from the order: part coordinates, the free areas in NSnips as
 * rendered by Areas, sheet and offcut counts, and the page each window shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 13 and 14: editing a layout by hand (window 7) and marking parts as cut (window 8).</summary>
public class EditorTests
{
    /// <summary>The app started with the order.</summary>
    static WindowsManager Start(Order o)
    {
        // App.Start resets the engine, builds the scene on a fresh folder and runs one frame, so
        // no state carries over between tests.
        GameObject gi = App.Start(Temp.Dir());
        gi.GetComponent<GlobalParameters>().order = o;
        return gi.GetComponent<WindowsManager>();
    }

    static string Shown(Component w, string field) { return Scene.Get<Text>(w, field).text; }

    /// <summary>Lays the views of the drawn sheet out as the engine would (each centred in its
    /// offsets) and gives the screen point x, y mm from the sheet's top-left corner.</summary>
    static Vector2 OnSheet(int x, int y)
    {
        // The container's first child is the drawn sheet. k is drawn units per mm, for example 0.5
        // for a sheet drawn 1400 wide with ListLength_mm 2800.
        RectTransform list = (RectTransform)GameObject.Find("EditSheetsContainer").transform.GetChild(0);
        float k = list.sizeDelta.x / GameObject.Find("GI").GetComponent<GlobalParameters>().order.parameters.ListLength_mm;
        for (int i = 0; i < list.childCount; i++)
        {
            RectTransform r = (RectTransform)list.GetChild(i);
            // Stub rects do no layout, and the stub's RectangleContainsScreenPoint tests against
            // position, so each child is moved to the centre of its offsets. Offsets (0,-400) to
            // (600,0) give (300,-200).
            r.localPosition = new Vector3((r.offsetMin.x + r.offsetMax.x) / 2, (r.offsetMin.y + r.offsetMax.y) / 2, 0);
        }
        // The point is list.position shifted by the scaled mm, with y negated so that going down
        // the sheet goes down the screen: x 900, y 200 at k 0.5 is (450, -100) from it.
        return list.position + new Vector3(x * k, -y * k, 0);
    }

    /// <summary>Drags a part view from x, y on the sheet (the parts list when x is -1) to tx, ty.</summary>
    static void Drag(string view, int x, int y, int tx, int ty)
    {
        PartEditScript p = GameObject.Find(view).GetComponent<PartEditScript>();
        // A negative x starts the drag from the scroll list of unplaced parts instead of from the
        // sheet.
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
        // Ordinal sorting makes the text independent of NSnips order and of culture. It compares
        // characters, so "1:10,818" comes before "1:614,10", and an offcut's "-2:" comes before
        // every sheet.
        a.Sort(string.CompareOrdinal);
        return string.Join("; ", a);
    }

    [Fact]
    public void EditALayoutByHand()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        // The asserts read o, not the order that GetMaps returns, so the test relies on GetMaps
        // laying out the order it was given.
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        Ui.Open<EditorWindowScript>(WM, 7);

        Drag("part_0_1", 900, 200, 1400, 1200);

        Coord c = o.Parts[0].Coords[1];
        // The drop was at 1400, 1200, yet the copy is expected to settle under the first copy: Y
        // 414 is the padding 10 plus the width 400 plus the blade 4.
        Assert.Equal((1, 10, 414), (c.list, c.X, c.Y));
        // Each area follows from the 2800x2070 sheet with padding 10 and blade 4: 414+400+4 = 818
        // and 2070-10-818 = 1242; 10+600+4 = 614 and 2800-10-614 = 2176; 2070-10-414 = 1646.
        Assert.Equal("1:10,818 600x1242; 1:614,10 2176x400; 1:614,414 2176x1646", Areas(o));
        LayoutTests.AssertValidLayout(o);
    }

    [Fact]
    public void ACopyDroppedOnAnAreaTooSmallStaysUnplaced()
    {
        // A sheet 804 long with no padding: a 300x300 part plus the blade 4 leaves the 500x300
        // area at X 304.
        Order o = Build.Order(804, 300, 4, 0);
        Build.Part(o, 300, 300, 1);
        o = MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true);
        // This part is added after the layout, so it starts unplaced, and at 600x400 it is bigger
        // than the 500x300 area.
        Build.Part(o, 600, 400, 1);
        WindowsManager WM = Start(o);
        Ui.Open<EditorWindowScript>(WM, 7);

        Drag("NPpart1", -1, 0, 554, 150);

        Assert.False(o.Parts[1].Coords[0].onList);
        Assert.Equal(0, o.Parts[1].nPlased);
        // The failed drop leaves the free area as it was and keeps the part's view in the unplaced
        // list.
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
        EditorWindowScript e = Ui.Open<EditorWindowScript>(WM, 7);
        Scene.Get<Toggle>(e, cutAcross ? "WCutToggle" : "LCutToggle").isOn = true;

        Click("part_0_0");
        e.RotateButtonClick();

        Assert.True(o.Parts[0].Coords[0].isTurn);
        // After the turn the part spans 600 by 400. Cutting across leaves a full-height 2196x2070
        // area beside it (2800-604) and a 600-wide area below. The other direction leaves a
        // full-length 2800x1666 area below (2070-404) and a 400-high area beside.
        Assert.Equal(areas, Areas(o));
        Ui.Open<CuttingWindowScript>(WM, 8);
        Assert.Equal(cutAcross, Ui.Open<EditorWindowScript>(WM, 7).Cut);
    }

    [Fact]
    public void TwoTouchingFreeAreasCombineIntoOne()
    {
        Order o = Build.Order(2800, 2070, 4, 0);
        Build.Part(o, 400, 600, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Ui.Open<EditorWindowScript>(WM, 7);

        Click("snip1");
        Click("snip2");
        e.CombineButtonClick();

        // With a 400x600 part at 0,0 and blade 4: 404 = 400+4 and 2800-404 = 2396 give the
        // full-height area, and 604 = 600+4 and 2070-604 = 1466 give the area below.
        Assert.Equal("1:0,604 400x1466; 1:404,0 2396x2070", Areas(o));
    }

    [Fact]
    public void SheetsAreAddedBrowsedAndDeletedAndThePageIsKept()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Ui.Open<EditorWindowScript>(WM, 7);

        // The added sheet becomes the active page. Its free area is the whole sheet less the
        // padding on each side: 2800-20 = 2780 by 2070-20 = 2050.
        e.AddListClick();
        Assert.Equal((2, 2, "2", "2"), (o.SheetCount, e.ActiveSheet, Shown(e, "ActiveSheetText"), Shown(e, "LastSheetText")));
        Assert.Contains("2:10,10 2780x2050", Areas(o));
        // Two steps back from page 2 end on page 1, because browsing stops at the first page.
        e.BackSheetClick();
        e.BackSheetClick();
        Assert.Equal((1, "1"), (e.ActiveSheet, Shown(e, "ActiveSheetText")));
        e.LastSheetClick();
        Ui.Open<CuttingWindowScript>(WM, 8);
        e = Ui.Open<EditorWindowScript>(WM, 7);
        Assert.Equal(2, e.ActiveSheet);
        e.FirstSheetClick();
        // Deleting page 1 frees both copies and renumbers the added sheet as page 1, with its free
        // area now listed under 1.
        e.DeleteSheet();

        Assert.Equal((1, 1), (o.SheetCount, e.ActiveSheet));
        Assert.Equal("1:10,10 2780x2050", Areas(o));
        Assert.All(o.Parts[0].Coords, c => Assert.False(c.onList));
        Assert.Equal(0, o.Parts[0].nPlased);
        Assert.NotNull(GameObject.Find("NPpart0"));
    }

    [Fact]
    public void DeleteWithNoPageLeftChangesNothing()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Ui.Open<EditorWindowScript>(WM, 7);

        // Both copies fit on one sheet, so the first delete empties the layout and the second
        // finds no page.
        e.DeleteSheet();
        e.DeleteSheet();

        Assert.Equal((0, 0, 0), (o.SheetCount, o.UsedSnipsCount, e.ActiveSheet));
        Assert.Equal(0, o.Parts[0].nPlased);
    }

    [Fact]
    public void AStockOffcutAddedInTheEditorIsAPageOfItsOwnUntilDeleted()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 1);
        Build.Snip(o, 500, 300, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        EditorWindowScript e = Ui.Open<EditorWindowScript>(WM, 7);

        // AddSnipClick opens a picker of stock offcuts, which needs a frame to appear before its
        // rows can be found.
        e.AddSnipClick();
        EngineHost.Frame();
        GameObject.Find("SSRow0").GetComponent<Toggle>().isOn = true;
        GameObject.Find("EditSSWindow").GetComponent<EditorSS_Script>().OKClick();

        // The offcut page is active page -1 while its free area is listed under -2. The area is
        // the whole 500x300 from 0,0, with no padding.
        Assert.Equal((1, 1, -1), (o.Snips[0].nCutted, o.UsedSnipsCount, e.ActiveSheet));
        Assert.Contains("-2:0,0 500x300", Areas(o));
        Assert.NotNull(GameObject.Find("list0_1"));
        Scene.Get<Toggle>(e, "SheetsToggle").isOn = true;
        Assert.Equal((1, "1"), (e.ActiveSheet, Shown(e, "ActiveSheetText")));
        Scene.Get<Toggle>(e, "SnipsToggle").isOn = true;
        Assert.Equal(-1, e.ActiveSheet);
        e.DeleteSheet();

        // Deleting the offcut page returns the offcut to stock and moves the editor to sheet 1.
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
        Ui.Open<CuttingWindowScript>(WM, 8);
        PartCutScript p = GameObject.Find("part_0_1").GetComponent<PartCutScript>();

        p.ONClick();
        Assert.Equal("600", GameObject.Find("CutLengthText").GetComponent<Text>().text);
        p.ONClick();

        Assert.True(o.Parts[0].Coords[1].Cutted);
        Assert.False(o.Parts[0].Coords[0].Cutted);
        // Only the clicked copy is marked as cut, and its view turns gray.
        Assert.Equal(Color.gray, p.GetComponent<Image>().color);
        p.ONClick();
        Assert.False(o.Parts[0].Coords[1].Cutted);
    }

    [Fact]
    public void CuttingWindowBrowsesSheetsAndOffcutsAndKeepsItsPage()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        // Five 1300x1000 parts need 6,500,000 mm², more than the 2780x2050 = 5,699,000 inside the
        // padding, so a sheet holds at most four. With one part on the 1400x1100 offcut, nine
        // parts take two sheets.
        Build.Part(o, 1300, 1000, 9);
        Build.Snip(o, 1400, 1100, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        CuttingWindowScript w = Ui.Open<CuttingWindowScript>(WM, 8);
        Assert.Equal((2, 1), (o.SheetCount, o.UsedSnipsCount));

        // Moving forward twice from page 1 stops on the last page, 2.
        w.ForwardSheetClick();
        w.ForwardSheetClick();
        Assert.Equal(("2", "2"), (Shown(w, "ActiveSheetText"), Shown(w, "LastSheetText")));
        Scene.Get<Toggle>(w, "SnipsToggle").isOn = true;
        Assert.NotNull(GameObject.Find("list0_1"));
        Scene.Get<Toggle>(w, "SheetsToggle").isOn = true;
        Ui.Open<EditorWindowScript>(WM, 7);
        w = Ui.Open<CuttingWindowScript>(WM, 8);

        Assert.Equal("2", Shown(w, "ActiveSheetText"));
        Assert.NotNull(GameObject.Find("list2"));
    }

    [Fact]
    public void CuttingWindowReopensOnTheOffcutItWasLeftOn()
    {
        // The 2000x1000 part needs the sheet, and the asserts expect the two 600x400 parts to go
        // on the two 700x500 offcuts.
        Order o = Build.Order(2440, 1220, 3, 10);
        Build.Part(o, 600, 400, 2);
        Build.Part(o, 2000, 1000, 1);
        Build.Snip(o, 700, 500, 2);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        CuttingWindowScript w = Ui.Open<CuttingWindowScript>(WM, 8);
        Assert.Equal((1, 2), (o.SheetCount, o.UsedSnipsCount));

        Scene.Get<Toggle>(w, "SnipsToggle").isOn = true;
        w.ForwardSheetClick();
        Ui.Open<ParametersScript>(WM, 2);
        w = Ui.Open<CuttingWindowScript>(WM, 8);

        // The second offcut is kept as active page -2 and shown as 2.
        Assert.Equal((-2, "2"), (Scene.Get<int>(w, "ActiveSheet"), Shown(w, "ActiveSheetText")));
    }

    [Fact]
    public void CuttingWindowOpensOnTheOffcutWhenNoSheetIsUsed()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        // Both 600x400 parts fit side by side on the 1300x500 offcut (600+4+600 = 1204), so no
        // sheet is used and the window opens on the offcut as page 1 of 1.
        Build.Snip(o, 1300, 500, 1);
        WindowsManager WM = Start(MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true));
        CuttingWindowScript w = Ui.Open<CuttingWindowScript>(WM, 8);

        Assert.Equal((0, 1), (o.SheetCount, o.UsedSnipsCount));
        Assert.Equal(("1", "1"), (Shown(w, "ActiveSheetText"), Shown(w, "LastSheetText")));
        Assert.NotNull(GameObject.Find("part_0_1"));
    }
}
