/*
 * Checks the cutting-layout engine and its results window. Each test builds a small order in code
 * and lays it out with MyUtils.GetMaps using one of the three algorithms, then AssertValidLayout
 * checks the result against sheet and offcut bounds, the turning rules and the kerf. Tests that
 * need the user interface start the app in a fresh temp folder and assign the order to
 * GlobalParameters. They then switch windows through WindowsManager and run one engine frame
 * before reading the scene.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LayoutTests
{
    /// <summary>
    /// Every copy is placed, turned only if its part may turn, inside the margins of its sheet or
    /// inside its stock offcut (within the margins if the offcut is marked for trimming), with at
    /// least the kerf to every other copy on the same board.
    /// </summary>
    internal static void AssertValidLayout(Order o)
    {
        // Padding serves as the margin from every edge of a board, and Blade as the smallest gap
        // allowed between two copies.
        int pad = o.parameters.Padding, kerf = o.parameters.Blade;
        List<int[]> rects = new List<int[]>();
        foreach (Part p in o.Parts)
            foreach (Coord c in p.Coords)
            {
                Assert.True(c.onList, "a copy is not placed");
                Assert.True(p.Turn || !c.isTurn, "a copy is turned that may not turn");
                // A turned copy swaps its footprint: a 600×400 part, turned, takes 400 along X and
                // 600 along Y.
                int l = c.isTurn ? p.Width_mm : p.Length_mm, w = c.isTurn ? p.Length_mm : p.Width_mm;
                int m = pad, L = o.parameters.ListLength_mm, W = o.parameters.ListWidth_mm;
                // A negative board number means an offcut from o.Snips: -2 maps to Snips[0] and -3
                // to Snips[1]. nlist then picks which cut copy of that offcut it is, from 1 to
                // nCutted.
                if (c.list < 0)
                {
                    Snip s = o.Snips[-c.list - 2];
                    Assert.InRange(c.nlist, 1, s.nCutted);
                    (m, L, W) = (s.offcut ? pad : 0, s.Length_mm, s.Width_mm);
                }
                else Assert.InRange(c.list, 1, o.SheetCount);
                // The copy must lie between the margins on both axes; for example, with L 2800,
                // margin m and a 600-long copy, X may run from m to 2200 - m.
                Assert.InRange(c.X, m, L - m - l);
                Assert.InRange(c.Y, m, W - m - w);
                // Each footprint is stored as board, copy of that board, X, Y, length and width
                // for the pairwise check below.
                rects.Add(new int[] { c.list, c.nlist, c.X, c.Y, l, w });
            }
        for (int i = 0; i < rects.Count; i++)
            for (int j = i + 1; j < rects.Count; j++)
            {
                int[] a = rects[i], b = rects[j];
                // Two copies pass if they are on different boards, or if on either axis one ends
                // at least the kerf before the other begins; a copy at X 10 with length 600 leaves
                // the next free to start at 610 + kerf.
                bool apart = a[0] != b[0] || a[1] != b[1] || a[2] + a[4] + kerf <= b[2] || b[2] + b[4] + kerf <= a[2]
                    || a[3] + a[5] + kerf <= b[3] || b[3] + b[5] + kerf <= a[3];
                Assert.True(apart, "copies overlap or lie closer than the kerf");
            }
        // The count the order reports as placed must equal MyUtils.GetPartsCount, so a skipped
        // copy is caught even if every placed copy is valid.
        Assert.Equal(MyUtils.GetPartsCount(o), o.PartsPlased);
    }

    static (GlobalParameters, WindowsManager) App_()
    {
        // Invariant culture makes decimals print with a point, which the expected "2.2" in the
        // statistics test relies on.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameObject gi = App.Start(Temp.Dir());
        return (gi.GetComponent<GlobalParameters>(), gi.GetComponent<WindowsManager>());
    }

    [Fact]
    public void ComputeTheCuttingLayout()
    {
        (GlobalParameters GP, WindowsManager WM) = App_();
        Order o = GP.order = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5);
        Build.Part(o, 1000, 500, 2, true);
        Build.Snip(o, 700, 450, 1);
        // A first layout is needed so that placed copies exist; one is then marked as cut and a
        // larger part is added after it.
        o = GP.order = MyUtils.GetMaps(Constants.ALGORITM_LENGTH, o, true);
        o.Parts[0].Coords[0].Cutted = true;
        Build.Part(o, 1800, 1200, 2);
        o.ChangeParts = true;
        // The new window's scene exists only after EngineHost.Frame has run.
        WM.ChangeWindow(6);
        EngineHost.Frame();
        ResultsStartScript start = GameObject.Find("Results_Start").GetComponent<ResultsStartScript>();

        Scene.Get<Toggle>(start, "OToggle").isOn = true;
        start.OKClick();

        // The order is read again from GlobalParameters because OK may have replaced the object.
        o = GP.order;
        Assert.Equal(Constants.ALGORITM_OPT, o.parameters.Algoritm);
        AssertValidLayout(o);
        // The added part may not turn, and two of its copies fit neither end to end (3600 > 2800)
        // nor side by side (2400 > 2070), so a second sheet is required.
        Assert.Equal(2, o.SheetCount);
        Assert.Equal(1, o.UsedSnipsCount);
        Assert.NotEmpty(o.NSnips);
        Assert.False(o.ChangeParts);
        // Cut marks from the earlier layout do not survive the new one.
        Assert.DoesNotContain(o.Parts, p => p.Coords.Exists(c => c.Cutted));
        Assert.NotNull(GameObject.Find("list2"));
    }

    [Fact]
    public void SeeResultsAndStatistics()
    {
        (GlobalParameters GP, WindowsManager WM) = App_();
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5).ELength = 2;
        Build.Part(o, 1000, 500, 2);
        GP.order = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);

        WM.ChangeWindow(6);
        EngineHost.Frame();

        ResultWindowScript r = GameObject.Find("ResultsWindow").GetComponent<ResultWindowScript>();
        Transform sheet = GameObject.Find("listFon_1").transform;
        int drawn = 0;
        // Only children whose names start with part_ are counted, so other objects on the sheet
        // are ignored; 5 + 2 copies give 7.
        for (int i = 0; i < sheet.childCount; i++) if (sheet.GetChild(i).name.StartsWith("part_")) drawn++;
        Assert.Equal(7, drawn);
        // All seven copies fit on one sheet, so no second sheet object is created.
        Assert.Null(GameObject.Find("list2"));
        Assert.Equal("2800X2070 - 1 (1)", GameObject.Find("listtext1").GetComponent<Text>().text);
        // The expected area is 5 × 0.6 × 0.4 + 2 × 1.0 × 0.5 = 2.2, and the edging value 6 matches
        // 5 copies × 2 × 0.6.
        string m = " " + GP.Lng[83], m2 = " " + GP.Lng[81];
        Assert.Equal(("1", "7", "2.2" + m2, "6" + m), (Scene.Get<Text>(r, "SheetsCount").text, Scene.Get<Text>(r, "PartsCount").text,
            Scene.Get<Text>(r, "PartsSq").text, Scene.Get<Text>(r, "LEdging1").text));
    }

    // Stock offcuts are cut first; those marked for trimming lose the margin on every side.
    [Theory]
    [InlineData(Constants.ALGORITM_LENGTH)]
    [InlineData(Constants.ALGORITM_WIDTH)]
    [InlineData(Constants.ALGORITM_OPT)]
    public void EachAlgorithmCutsStockOffcutsFirst(int alg)
    {
        // Two untrimmed 1000×820 offcuts and one trimmed 640×440 must all be used, and the
        // remaining copies must fit on a single sheet.
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 6);
        Build.Part(o, 1000, 500, 3);
        Build.Part(o, 300, 200, 7);
        Build.Snip(o, 1000, 820, 2);
        Build.Snip(o, 640, 440, 1, true);
        o = MyUtils.GetMaps(alg, o, true);
        AssertValidLayout(o);
        Assert.Equal(3, o.UsedSnipsCount);
        Assert.Equal(1, o.SheetCount);
    }

    // A part that may turn is turned where it fits only so; one that may not is never turned.
    [Theory]
    [InlineData(Constants.ALGORITM_LENGTH)]
    [InlineData(Constants.ALGORITM_WIDTH)]
    [InlineData(Constants.ALGORITM_OPT)]
    public void EachAlgorithmTurnsOnlyPartsThatMayTurn(int alg)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        // Unturned, the 2500 side exceeds the 2070 sheet width, so only a turned copy (2500 along
        // the 2800 length) fits; the assertion below checks that both copies are turned.
        Build.Part(o, 1500, 2500, 2, true);
        Build.Part(o, 500, 1200, 4);
        Build.Part(o, 700, 300, 6, true);
        o = MyUtils.GetMaps(alg, o, true);
        AssertValidLayout(o);
        Assert.True(o.Parts[0].Coords.TrueForAll(c => c.isTurn));
    }

    // Offcuts marked for trimming that are too small once the margin is off are left alone.
    [Theory]
    [InlineData(Constants.ALGORITM_LENGTH)]
    [InlineData(Constants.ALGORITM_WIDTH)]
    [InlineData(Constants.ALGORITM_OPT)]
    public void TrimmedOffcutTooSmallForAPartIsNotUsed(int alg)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 2);
        // The offcut is exactly the part's size, so once a margin is trimmed from each side the
        // part no longer fits, and both copies go on one sheet.
        Build.Snip(o, 600, 400, 2, true);
        o = MyUtils.GetMaps(alg, o, true);
        AssertValidLayout(o);
        Assert.Equal((0, 0, 1), (o.UsedSnipsCount, o.Snips[0].nCutted, o.SheetCount));
    }

    // Once the sheet has shrunk below a part, the results window sends the user back to the parts
    // list instead of laying out.
    [Fact]
    public void ResultsOfAPartBiggerThanTheSheetReturnToThePartsList()
    {
        (GlobalParameters GP, WindowsManager WM) = App_();
        Order o = GP.order = Build.Order(2800, 2070, 4, 10);
        // The part fits the 2800×2070 sheet neither way: unturned, 2100 > 2070; turned, 2500 >
        // 2070.
        Build.Part(o, 2500, 2100, 1, true);
        o.ChangeParameters = true;

        WM.ChangeWindow(6);
        EngineHost.Frame();

        // The active window ends as 3 instead of the requested 6, and no copy is placed.
        Assert.Equal(3, WM.ActiveWindow);
        Assert.Equal(0, o.PartsPlased);
    }
}
