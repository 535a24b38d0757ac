/*
 * Drives the input windows as a user would. Each test starts the app on an order, opens a window
 * by setting its menu toggle, types into cells found by name or through the keypad, then leaves by
 * tapping the menu toggle. The order is checked only after that tap. Failures show up as the
 * window left active and as the warnings on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The input windows: sheet parameters, saved sheets, parts, offcuts and the keypad.</summary>
public class InputTests
{
    /// <summary>
    /// Indexed by window number; no window has number 0, so that slot is null.
    /// </summary>
    static readonly string[] Toggles = { null, "CheckBoxMenu", "CheckBoxParameters", "CheckBoxParts", "CheckBoxSnips" };

    /// <summary>Starts the app on the order and opens the window by its menu toggle.</summary>
    static GlobalParameters Open(Order o, int window)
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        // The order is put in place before the window opens, so the window starts from it.
        GP.order = o;
        Tap(window);
        // A frame runs after the toggle so that the opened window is live before the test looks
        // for its objects.
        EngineHost.Frame();
        return GP;
    }

    /// <summary>
    /// Only isOn is set; the toggle's onValueChanged wiring does the switching, as a tap would.
    /// </summary>
    static void Tap(int window) { GameObject.Find(Toggles[window]).GetComponent<Toggle>().isOn = true; }

    static Text Cell(string name) { return GameObject.Find(name).GetComponent<Text>(); }

    /// <summary>
    /// Cells are named by column letter (L length, W width, A amount) plus the row name, as in
    /// "LRow1".
    /// </summary>
    static void Cells(string row, string length, string width, string amount)
    {
        Cell("L" + row).text = length;
        Cell("W" + row).text = width;
        Cell("A" + row).text = amount;
    }

    static bool Warned(string message)
    {
        // Every live warning counts, so a warning raised earlier in the test also matches.
        return EngineHost.Live<WarningScript>().Exists(w => w.Message.text.Contains(message));
    }

    [Fact]
    public void EnterSheetParametersAndOrderDetails()
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 2);
        ParametersScript ps = GameObject.Find("ParamsWindow").GetComponent<ParametersScript>();
        Scene.Get<Text>(ps, "ListLength").text = "1220";
        Scene.Get<Text>(ps, "ListWidth").text = "3050";
        // Length 1220 and width 3050 are swapped, giving 3050 by 1220 as asserted; with OptWay on,
        // the stored algorithm is 3.
        GameObject.Find("SwapButton").GetComponent<ChangeValuesScript>().OnClick();
        Scene.Get<Text>(ps, "Blade").text = "5";
        Scene.Get<Text>(ps, "Padding").text = "15";
        Scene.Get<Text>(ps, "Material").GetComponentInParent<InputField>().text = "MDF";
        Scene.Get<Text>(ps, "Info").GetComponentInParent<InputField>().text = "rush";
        Scene.Get<Toggle>(ps, "OptWay").isOn = true;

        Tap(1);

        Parameters p = GP.order.parameters;
        Assert.Equal(1, GP.GetComponent<WindowsManager>().ActiveWindow);
        Assert.Equal((3050, 1220, 5, 15, 3), (p.ListLength_mm, p.ListWidth_mm, p.Blade, p.Padding, p.Algoritm));
        Assert.Equal(("MDF", "rush"), (GP.order.Material, GP.order.Info));
        Assert.True(GP.order.ChangeParameters);
    }

    [Fact]
    public void PickAddDeleteSavedSheetSizes()
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 2);
        GP.Sheets = new List<Sheet> { new Sheet { _length = "2800", _width = "2070" }, new Sheet { _length = "2500", _width = "1830" } };
        ParametersScript ps = GameObject.Find("ParamsWindow").GetComponent<ParametersScript>();
        ps.SelectSheetClick();
        EngineHost.Frame();
        SelectSheetScript ss = GameObject.Find("ChangeSheet").GetComponent<SelectSheetScript>();
        // With both fields empty, AddClick adds nothing and puts the length field up for typing;
        // the final list shows no extra sheet.
        ss.AddClick();
        Assert.Same(Scene.Get<Text>(ss, "AddLength").gameObject, GP.GetComponent<WindowsManager>().SelectedEditText);

        Scene.Get<Text>(ss, "AddLength").text = "3050";
        Scene.Get<Text>(ss, "AddWidth").text = "1220";
        ss.AddClick();
        // Deleting sheet 0 removes 2800 x 2070. Choosing sheet 1 then picks the 3050 x 1220 just
        // added, and OK copies it into the parameter fields.
        GameObject.Find("sheet 0").GetComponent<Toggle>().isOn = true;
        ss.DelClick();
        GameObject.Find("sheet 1").GetComponent<Toggle>().isOn = true;
        ss.OKClick();

        Assert.Equal(new[] { "2500 x 1830", "3050 x 1220" }, GP.Sheets.ConvertAll(s => s._length + " x " + s._width));
        Assert.Equal(("3050", "1220"), (Scene.Get<Text>(ps, "ListLength").text, Scene.Get<Text>(ps, "ListWidth").text));
    }

    // Next on the keypad moves from the picker's length field to its width field, and the
    // keypad edits both as sizes in the units' format.
    [Theory]
    [InlineData(1, "2 8 0 0", "1 5 3 0", "2800 x 1530")]
    [InlineData(2, "9 6 dot 5", "4 8", "96.5\" x 48\"")]
    public void SheetSizeTypedInThePickerIsAdded(int units, string length, string width, string added)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        // Units are set before the window opens: 1 gives plain mm, and 2 gives a decimal size with
        // an inch mark, as the data rows show.
        o.parameters.Units = units;
        GlobalParameters GP = Open(o, 2);
        GP.Sheets = new List<Sheet>();
        GameObject.Find("ParamsWindow").GetComponent<ParametersScript>().SelectSheetClick();
        EngineHost.Frame();
        SelectSheetScript ss = GameObject.Find("ChangeSheet").GetComponent<SelectSheetScript>();
        KeyboardScript kb = GameObject.Find("KeyBoard").GetComponent<KeyboardScript>();

        // Clicking the length field selects it for the keypad; NextKeyDown then moves on to the
        // width field.
        Scene.Get<Text>(ss, "AddLength").GetComponent<EditTextSelect>().OnClick();
        foreach (string key in length.Split(' ')) kb.KeyDown(key);
        kb.NextKeyDown();
        foreach (string key in width.Split(' ')) kb.KeyDown(key);
        ss.AddClick();

        Assert.Equal(new[] { added }, GP.Sheets.ConvertAll(s => s._length + " x " + s._width));
    }

    [Fact]
    public void EnterThePartsList()
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 3);
        PartsWindowScript pw = GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>();
        pw.AddRow();
        pw.AddRow();
        pw.AddRow();
        EngineHost.Frame();
        Cells("Row1", "1000", "500", "1");
        Cells("Row2", "600", "400", "2");
        GameObject.Find("PNameRow2").GetComponent<InputField>().text = "Shelf";
        GameObject.Find("TCRow2").GetComponent<Toggle>().isOn = true;
        Cells("Row3", "8", "8", "4");
        GameObject.Find("LRow1").GetComponent<EditTextSelect>().OnClick();
        // LRow1 was selected last, so DeleteRow removes row 1, and the count left is 2 + 4 = 6.
        pw.DeleteRow();
        Assert.Equal("6", Scene.Get<Text>(pw, "PartsCount").text);

        Tap(1);

        List<Part> parts = GP.order.Parts;
        // The two parts left are the former rows 2 and 3, in table order.
        Assert.Equal(2, parts.Count);
        Assert.Equal((600, 400, 2, true, "Shelf"), (parts[0].Length_mm, parts[0].Width_mm, parts[0].Amount, parts[0].Turn, parts[0].Name));
        Assert.Equal((8, 8, 4), (parts[1].Length_mm, parts[1].Width_mm, parts[1].Amount));
        Assert.Equal(6, GP.order.PartsCount);
        Assert.True(GP.order.ChangeParts);
    }

    [Fact]
    public void EnterStockOffcuts()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        // The order's offcut fills row S1, and the two added rows become S2 and S3; selecting S1
        // before DeleteRow removes it.
        Build.Snip(o, 700, 450, 1);
        GlobalParameters GP = Open(o, 4);
        SnipsWindowScript sw = GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>();
        sw.AddRow();
        sw.AddRow();
        EngineHost.Frame();
        Cells("RowS2", "1000", "500", "1");
        Cells("RowS3", "8", "8", "2");
        GameObject.Find("OCRowS3").GetComponent<Toggle>().isOn = true;
        GameObject.Find("LRowS1").GetComponent<EditTextSelect>().OnClick();
        sw.DeleteRow();

        Tap(1);

        List<Snip> snips = GP.order.Snips;
        Assert.Equal(2, snips.Count);
        // Only row S3's offcut toggle is on, so only the 8x8 offcut is flagged.
        Assert.Equal((1000, 500, 1, false), (snips[0].Length_mm, snips[0].Width_mm, snips[0].Amount, snips[0].offcut));
        Assert.Equal((8, 8, 2, true), (snips[1].Length_mm, snips[1].Width_mm, snips[1].Amount, snips[1].offcut));
    }

    // Deleting an offcut must mark the offcuts changed, so Results lays the parts out again.
    [Fact]
    public void DeletingAnOffcutTheLayoutUsedMarksTheOffcutsChanged()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 1);
        Build.Snip(o, 700, 450, 1);
        Build.Snip(o, 1000, 500, 1);
        // The asserted count shows the layout used one offcut; row S1, the 700x450 one, is then
        // deleted.
        o = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        Assert.Equal(1, o.UsedSnipsCount);
        GlobalParameters GP = Open(o, 4);
        GameObject.Find("LRowS1").GetComponent<EditTextSelect>().OnClick();
        GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>().DeleteRow();

        Tap(1);

        Assert.True(GP.order.ChangeSnips);
        Assert.Equal("1000", Assert.Single(GP.order.Snips)._length);
    }

    // A part bigger than the sheet, or with a count that is no number, warns.
    [Theory]
    [InlineData("3000", "500", "1", false, Constants.PARTS_WINDOW, 115)]
    [InlineData("2000", "2400", "1", false, Constants.PARTS_WINDOW, 115)]
    [InlineData("2000", "2400", "1", true, 1, 115)]
    [InlineData("600", "400", "x", false, Constants.PARTS_WINDOW, 116)]
    public void ABadPartWarnsAndKeepsTheWindow(string length, string width, string count, bool turn, int window, int message)
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 3);
        GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        Cells("Row1", length, width, count);
        // 2000x2400 is wider than the 2070 sheet. With turning allowed it fits as 2400x2000 within
        // 2800x2070, so it is accepted without a warning and the menu opens.
        GameObject.Find("TCRow1").GetComponent<Toggle>().isOn = turn;

        Tap(1);

        Assert.Equal(window, GP.GetComponent<WindowsManager>().ActiveWindow);
        // A warning is expected exactly when the window stayed open.
        Assert.Equal(window != 1, Warned(GP.Lng[message]));
    }

    // A count is a number of pieces in any units, not a size in inches over the size limit.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void ACountOf990InInchesIsKept(int window)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        o.parameters.Units = 2;
        GlobalParameters GP = Open(o, window);
        if (window == 3) GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        if (window == 4) GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>().AddRow();
        Cells(window == 3 ? "Row1" : "RowS1", "10\"", "5\"", "990");

        Tap(1);

        Assert.Equal(990, window == 3 ? Assert.Single(GP.order.Parts).Amount : Assert.Single(GP.order.Snips).Amount);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void AnEmptySizeFieldWarnsAndKeepsTheWindow(int window)
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), window);
        // Window 2 gets an empty sheet width, and windows 3 and 4 get a new row left empty; each
        // must warn with message 114.
        if (window == 2) Scene.Get<Text>(GameObject.Find("ParamsWindow").GetComponent<ParametersScript>(), "ListWidth").text = "";
        if (window == 3) GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        if (window == 4) GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>().AddRow();

        Tap(1);

        Assert.Equal(window, GP.GetComponent<WindowsManager>().ActiveWindow);
        Assert.True(Warned(GP.Lng[114]));
    }

    // A part with a zero size warns on every save and turn, and the order keeps a part for each
    // row, so nothing indexes it past its end.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APartWithAZeroSizeWarnsOnEverySaveAndTurn(bool turn)
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 3);
        WindowsManager WM = GP.GetComponent<WindowsManager>();
        GP.ActiveFile = "order.sct";
        for (int i = 0; i < 2; i++) GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        Cells("Row1", "0", "400", "1");
        // Row 1 has length 0, and row 2 is a valid part after it.
        Cells("Row2", "500", "300", "1");

        WM.ClickSaveButton();
        // A second save, or a screen turn, runs the check again over the same rows.
        if (turn) WM.Orientation_Change(); else WM.ClickSaveButton();
        EngineHost.Frame();

        Assert.Equal(3, WM.ActiveWindow);
        Assert.True(Warned(GP.Lng[118]));
        // The table keeps both rows as typed, including the 0, after the warnings.
        Assert.Equal(("0", "500"), (Cell("LRow1").text, Cell("LRow2").text));
    }

    // An offcut row with no count is left out, so the order is shorter than the table: turning
    // the screen must not index the order by row.
    [Fact]
    public void AnOffcutRowWithNoCountSavedThenTurned()
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 4);
        WindowsManager WM = GP.GetComponent<WindowsManager>();
        GP.ActiveFile = "order.sct";
        for (int i = 0; i < 2; i++) GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>().AddRow();
        // A count of 0 leaves row S1 out of the order, so the order holds one offcut for two rows.
        Cells("RowS1", "600", "400", "0");
        Cells("RowS2", "500", "300", "1");

        WM.ClickSaveButton();
        WM.Orientation_Change();
        EngineHost.Frame();

        Assert.Equal(4, WM.ActiveWindow);
        Assert.Equal("500", Assert.Single(GP.order.Snips)._length);
        // After the turn the table still shows both rows' counts as typed.
        Assert.Equal(("0", "1"), (Cell("ARowS1").text, Cell("ARowS2").text));
    }

    [Fact]
    public void OnScreenKeypad()
    {
        GlobalParameters GP = Open(Build.Order(2800, 2070, 4, 10), 3);
        WindowsManager WM = GP.GetComponent<WindowsManager>();
        GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        EngineHost.Frame();
        KeyboardScript kb = GameObject.Find("KeyBoard").GetComponent<KeyboardScript>();

        GameObject.Find("LRow1").GetComponent<EditTextSelect>().OnClick();
        // "125" loses its 5 to back, then 0 gives "120"; the hardware Keypad0 press followed by a
        // frame makes "1200".
        foreach (string key in "1 2 5 back 0".Split(' ')) kb.KeyDown(key);
        EngineHost.PressKey(KeyCode.Keypad0);
        EngineHost.Frame();
        // This 9 does not change the field: the length stays 1200, as asserted.
        kb.KeyDown("9");
        kb.NextKeyDown();
        // The leading 0 typed into the width is dropped, giving 400.
        foreach (string key in "0 4 0 0".Split(' ')) kb.KeyDown(key);

        Assert.Equal(("1200", "400"), (Cell("LRow1").text, Cell("WRow1").text));
        Assert.Equal("WRow1", WM.SelectedEditText.name);
        // Moving on turns off the length field's blinking cursor.
        Assert.False(GameObject.Find("LRow1").GetComponentInChildren<BlinkScript>().selected);
        BlinkScript cursor = GameObject.Find("WRow1").GetComponentInChildren<BlinkScript>();
        // After 16 frames the width cursor's image has the colour bl.
        EngineHost.Frame(16);
        Assert.Equal(cursor.bl, cursor.GetComponent<Image>().color);

        GameObject name = GameObject.Find("PNameRow1");
        // Selecting the name InputField takes the keypad away from the size cells: the 7 leaves
        // the width at 400, and no edit text stays selected.
        name.GetComponent<InputField>().Select();
        kb.KeyDown("7");
        Assert.Same(name, WM.SelectedInputField);
        Assert.Null(WM.SelectedEditText);
        Assert.Equal("400", Cell("WRow1").text);
    }

    // A key of the computer's keyboard types once, and Tab moves on one field.
    [Fact]
    public void KeysOfTheKeyboardActOnce()
    {
        Open(Build.Order(2800, 2070, 4, 10), 3);
        GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        EngineHost.Frame();
        GameObject.Find("LRow1").GetComponent<EditTextSelect>().OnClick();
        foreach (KeyCode key in new[] { KeyCode.Alpha6, KeyCode.Tab, KeyCode.Keypad4 })
        {
            // A frame after each press lets the key be read; the result 6 and 4 shows that each
            // key acted once and that Tab moved from length to width.
            EngineHost.PressKey(key);
            EngineHost.Frame();
        }

        Assert.Equal(("6", "4"), (Cell("LRow1").text, Cell("WRow1").text));
    }

    // The keypad writes sizes in the units' format, and leaving the window stores them in mm.
    [Theory]
    [InlineData(2, "2 dot 5 ok", "2.5\"")]
    [InlineData(2, "2 dot 5 dot", "2.5\"")]
    [InlineData(3, "2 dot 1 slash 2", "2 1/2\"")]
    public void SizesTypedInInchesAreStoredInMm(int units, string keys, string shown)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        o.parameters.Units = units;
        GlobalParameters GP = Open(o, 3);
        GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().AddRow();
        EngineHost.Frame();
        KeyboardScript kb = GameObject.Find("KeyBoard").GetComponent<KeyboardScript>();
        GameObject.Find("LRow1").GetComponent<EditTextSelect>().OnClick();
        // "ok" and a second "dot" both leave 2.5"; with units 3 the keypad writes a whole number
        // and a fraction, as in "2 1/2"".
        foreach (string key in keys.Split(' ')) kb.KeyDown(key);
        Assert.Equal(shown, Cell("LRow1").text);
        Cell("WRow1").text = "10\"";
        Cell("ARow1").text = "1";

        Tap(1);

        Part p = Assert.Single(GP.order.Parts);
        // Inches are converted at 25.4 mm each: 2.5" is 63.5 mm, stored as 64, and 10" is 254; 2
        // 1/2" gives the same result.
        Assert.Equal((shown, 64, 254), (p._length, p.Length_mm, p.Width_mm));
    }
}
