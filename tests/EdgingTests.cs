using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EdgingTests
{
    /// <summary>The app with the edging window open on the order's parts.</summary>
    static GlobalParameters Open()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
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
        Assert.Equal("3.6", Scene.Get<Text>(GameObject.Find("EdgingWindow").GetComponent<EdgingWindowScript>(), "T1Length").text);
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
