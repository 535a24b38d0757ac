using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EdgingTests
{
    static readonly string[] EdgeToggles = { "CBType1Length1", "CBType1Length2", "CBType2Length1", "CBType2Length2",
        "CBType1Width_1", "CBType1Width_2", "CBType2Width_1", "CBType2Width_2" };
    static readonly string[] SlotToggles = { "CBSlotsLength1", "CBSlotsLength2", "CBSlotsWidth1", "CBSlotsWidth2" };

    /// <summary>The edging window's row as the prefab holds it: cells, edge images, toggles, the
    /// edge toggles paired per side and kind (GroupEdgeScript).</summary>
    static GameObject Row()
    {
        GameObject row = EngineHost.Prefab("EdgesRow");
        EdgesChangeScript s = row.AddComponent<EdgesChangeScript>();
        foreach (string n in new[] { "NPartInRow", "NamePartInRow", "LengthPartInRow", "WidthPartInRow", "AmountPartInRow",
            "SlotsLengthText_", "SlotsWidthText_", "Type1InRow", "Type2InRow" })
            Scene.Child(row, n, typeof(Text));
        Image[] im = new Image[4];
        string[] images = { "LengthImage1", "LengthImage2", "WidthImage1", "WidthImage2" };
        for (int i = 0; i < 4; i++) im[i] = Scene.Child(row, images[i], typeof(Image)).GetComponent<Image>();
        Toggle[] t = new Toggle[12];
        for (int i = 0; i < 12; i++)
            t[i] = Scene.Child(row, i < 8 ? EdgeToggles[i] : SlotToggles[i - 8], typeof(Toggle)).GetComponent<Toggle>();
        for (int i = 0; i < 8; i++) t[i].gameObject.AddComponent<GroupEdgeScript>().para = t[i ^ 2];
        (s.L1Image, s.L2Image, s.W1Image, s.W2Image) = (im[0], im[1], im[2], im[3]);
        (s.L11, s.L12, s.L21, s.L22, s.W11, s.W12, s.W21, s.W22) = (t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7]);
        (s.SL1, s.SL2, s.SW1, s.SW2) = (t[8], t[9], t[10], t[11]);
        s.line = new Sprite(); s.shtrih = new Sprite();
        return row;
    }

    /// <summary>The app with the edging window open on the order's parts.</summary>
    static GlobalParameters Open()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        foreach (GameObject w in Scene.Prefabs.Values)
            if (w.GetComponent<EdgingWindowScript>() != null) Scene.Set(w.GetComponent<EdgingWindowScript>(), "RowPrefab", Row());
        GP.order = Build.Order(2800, 2070, 4, 10);
        Build.Part(GP.order, 600, 400, 3);
        Build.Part(GP.order, 1000, 500, 2);
        gi.GetComponent<WindowsManager>().ChangeWindow(5);
        EngineHost.Frame();
        return GP;
    }

    /// <summary>The user taps a toggle of a row: it flips, then the scene calls its handlers.</summary>
    static void Tap(string toggle)
    {
        GameObject go = GameObject.Find(toggle);
        go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;
        if (go.GetComponent<GroupEdgeScript>() != null) go.GetComponent<GroupEdgeScript>()._OnClick();
        EdgesChangeScript row = go.GetComponentInParent<EdgesChangeScript>();
        if (go.GetComponent<GroupEdgeScript>() != null) row._OnClick(); else row.SlotsClick();
    }

    [Fact]
    public void MarkEdgingAndGrooves()
    {
        GlobalParameters GP = Open();

        Tap("CBLType11_0"); Tap("CBLType12_0");
        Tap("CBWType21_0");
        Tap("CBSlotsL11"); Tap("CBSlotsL21");

        Part p = GP.order.Parts[0], q = GP.order.Parts[1];
        Assert.Equal((2, 3, 0, 0), (p.ELength, p.EWidth, p.ESlotsLength, p.ESlotsWidth));
        Assert.Equal((0, 0, 2, 0), (q.ELength, q.EWidth, q.ESlotsLength, q.ESlotsWidth));
        Assert.Equal((600 * 2 * 3, 400 * 3, 1000 * 2 * 2), (GP.order.L_Edging1, GP.order.L_Edging2, GP.order.L_Slots));
        Assert.Equal("3.6", Ui.Get<Text>(GameObject.Find("EdgingWindow").GetComponent<EdgingWindowScript>(), "T1Length").text);
    }

    // Each side takes one kind of edging: the other kind's toggle on that side springs back.
    // The window shows a saved code again with the toggles that make it.
    [Theory]
    [InlineData("CBLType11_0", 1, 1800, 0)]
    [InlineData("CBLType11_0 CBLType12_0", 2, 3600, 0)]
    [InlineData("CBLType21_0", 3, 0, 1800)]
    [InlineData("CBLType21_0 CBLType22_0", 4, 0, 3600)]
    [InlineData("CBLType11_0 CBLType22_0", 5, 1800, 1800)]
    [InlineData("CBLType11_0 CBLType21_0", 1, 1800, 0)]
    public void EdgeCodeOfTheTogglesAndBack(string taps, int code, int edging1, int edging2)
    {
        GlobalParameters GP = Open();
        foreach (string t in taps.Split(' ')) Tap(t);
        Assert.Equal((code, edging1, edging2), (GP.order.Parts[0].ELength, GP.order.L_Edging1, GP.order.L_Edging2));

        GameObject.Find("GI").GetComponent<WindowsManager>().ChangeWindow(5);
        EngineHost.Frame();
        GameObject.Find("EdgesRow0").GetComponent<EdgesChangeScript>()._OnClick();
        Assert.Equal((code, edging1, edging2), (GP.order.Parts[0].ELength, GP.order.L_Edging1, GP.order.L_Edging2));
    }
}
