/*
 * Drives the app's start-up and settings flow through its window scripts. Each test starts the app
 * in a fresh temp folder with an English system language, reaches the File menu from the start
 * window, and opens dialogs by calling the same handlers the buttons use. EngineHost.Frame must
 * run after every window change before the new window can be found. Open<T> asserts that exactly
 * one instance of a window script is live, so a window left behind or opened twice fails the step.
 * The tests cover first-run choices, language, units, device layout, orientation changes, exit
 * with saved settings, and the consent and upgrade screens.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartTheApp()
    {
        // An en-US UI culture makes the app pick the English table, which is checked below by
        // reference identity.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        string folder = Temp.Dir();
        GameObject gi = App.Start(folder);
        WindowsManager WM = gi.GetComponent<WindowsManager>();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();

        Assert.Equal(Constants.START_DIALOG, WM.ActiveWindow);
        Assert.Same(Languages.ENG, GP.Lng);
        // Data goes under storage/SketchCut inside the folder passed to App.Start, and a PDF
        // subfolder is created at start.
        Assert.Equal(Path.Combine(folder, "storage", "SketchCut"), GP.ActivePath);
        Assert.True(Directory.Exists(Path.Combine(GP.ActivePath, "PDF")));
    }

    /// <summary>The app started in portrait, the system's language English.</summary>
    static GameObject StartApp(string folder = null)
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        // Portrait is set before start, so every test begins in the same orientation whatever an
        // earlier test left.
        Screen.orientation = ScreenOrientation.Portrait;
        return App.Start(folder ?? Temp.Dir());
    }

    /// <summary>The open window (or overlay) carrying the script.</summary>
    static T Open<T>() where T : Component
    {
        // Live returns the scripts currently alive in the scene; demanding exactly one catches
        // both a window that failed to open and a duplicate.
        List<T> live = EngineHost.Live<T>();
        Assert.Single(live);
        return live[0];
    }

    static WindowsManager WM(GameObject gi) { return gi.GetComponent<WindowsManager>(); }

    /// <summary>
    /// Whether the menu toggle is interactable serves as the sign that the menu is usable; the
    /// upgrade prompt turns it off.
    /// </summary>
    static bool MenuOn() { return GameObject.Find("CheckBoxMenu").GetComponent<Toggle>().interactable; }

    /// <summary>Start on the start window with its defaults: the File menu opens.</summary>
    static void ToFileMenu()
    {
        // With the start window's defaults left untouched, StartClick leads to the File menu once
        // a frame has run.
        Open<StartWindowScript>().StartClick();
        EngineHost.Frame();
    }

    /// <summary>From the File menu, the device window's toggle tapped and OK.</summary>
    static void ChooseDevice(string toggle)
    {
        Open<MenuScript>().Click(Constants.DEVICE_DIALOG);
        EngineHost.Frame();
        DeviceScript d = Open<DeviceScript>();
        // The toggle is set first, then Click and OKClick run in the order the buttons would fire
        // them.
        Scene.Get<Toggle>(d, toggle).isOn = true;
        d.Click();
        d.OKClick();
    }

    [Fact]
    public void FirstRunSetup()
    {
        GameObject gi = StartApp();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        StartWindowScript s = Open<StartWindowScript>();

        Scene.Get<Toggle>(s, "TabToggle").isOn = true;
        s.ClickToggle();
        // The language and units dialogs are opened from the start window itself, and each choice
        // is shown back on it before StartClick.
        s.LNGClick();
        EngineHost.Frame();
        LNG_WindowScript lng = Open<LNG_WindowScript>();
        lng.RusCB.isOn = true;
        lng.Click();
        lng.OKClick();
        s.UnitsClick();
        EngineHost.Frame();
        UnitsScript units = Open<UnitsScript>();
        Scene.Get<Toggle>(units, "II").isOn = true;
        units.OnValueChange(3);
        units.Change();
        // The start window's labels show the choices in the new language: entry 0 of the Russian
        // table in the language label and entry 88 in the units label.
        Assert.Equal(Languages.RUS[0], Scene.Get<Text>(s, "LngText").text);
        Assert.Equal(Languages.RUS[88], Scene.Get<Text>(s, "UnitsText").text);
        s.StartClick();

        Assert.Equal(2, GP.Device);
        Assert.Equal("RUS", GP.LNG);
        Assert.Equal(Constants.UNITS_IMPERIAL_INCHES, GP.order.parameters.Units);
        Assert.Equal(9, GP.Sheets.Count);
        // Sizes are kept in millimetres and shown in the chosen units: 72 × 25.4 = 1828.8 rounds
        // to 1829 mm, and 1/8 inch = 3.175 rounds to 3 mm.
        Assert.Equal(("1/8\"", 3, "72\"", 1829), (GP.order.parameters._Blade, GP.order.parameters.Blade, GP.order.parameters._ListLength, GP.order.parameters.ListLength_mm));
        Assert.Equal(Constants.FILE_MENU, WM(gi).ActiveWindow);
        // Choosing the tablet makes the File menu come from the tablet prefab.
        Assert.Equal("FileMenu_PAD(Clone)", WM(gi).Fon.transform.GetChild(0).name);
        Assert.True(MenuOn());
    }

    [Fact]
    public void ChooseTheInterfaceLanguage()
    {
        GameObject gi = StartApp();
        ToFileMenu();
        Open<MenuScript>().Click(Constants.LNG_DIALOG);
        EngineHost.Frame();
        LNG_WindowScript lng = Open<LNG_WindowScript>();

        lng.GerCB.isOn = true;
        // Click applies the language at once, before OK, so the menu label and the dialog's own
        // label already use the German table.
        lng.Click();
        Assert.Equal("GER", gi.GetComponent<GlobalParameters>().LNG);
        Assert.Same(Languages.GER, gi.GetComponent<GlobalParameters>().Lng);
        Assert.Equal(Languages.GER[30], GameObject.Find("MenuLabel").GetComponent<Text>().text);
        Assert.Equal(Languages.GER[0], lng.ActiveLang.text);
        lng.OKClick();
        EngineHost.Frame();

        Assert.Equal(Constants.FILE_MENU, WM(gi).ActiveWindow);
        Assert.Equal(Languages.GER[1], Scene.Get<Text>(Open<MenuScript>(), "NP_TExt").text);
    }

    [Fact]
    public void ChooseUnits()
    {
        GameObject gi = StartApp();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        // Units are set directly rather than through the start window, so the part and offcut
        // texts below are written in fractional inches to match.
        GP.order.parameters.Units = Constants.UNITS_IMPERIAL_INCHES; // chosen on the start window
        ToFileMenu();
        // 318 mm is 12 1/2 inches (317.5 rounded) and 3 mm matches 1/8 inch; the offcut's 610×305
        // mm is 24×12 inches.
        Part p = Build.Part(GP.order, 318, 3, 2);
        p._length = "12 1/2\""; p._width = "1/8\"";
        Snip sn = Build.Snip(GP.order, 610, 305, 1);
        sn._length = "24\""; sn._width = "12\"";
        Open<MenuScript>().Click(Constants.UNITS_DIALOG);
        EngineHost.Frame();
        UnitsScript units = Open<UnitsScript>();

        Scene.Get<Toggle>(units, "DI").isOn = true;
        units.OnValueChange(2);
        // Choosing a new unit shows a warning built from entry 87 before Change applies it.
        Assert.Contains(GP.Lng[87], Scene.Get<Text>(units, "warning").text);
        units.Change();

        Parameters par = GP.order.parameters;
        Assert.Equal(Constants.UNITS_DECIMAL_INCHES, par.Units);
        // Switching to decimal inches rewrites every text field while the millimetre values stay
        // the same: 12 1/2" becomes 12.5" and 1/8" becomes 0.12".
        Assert.Equal(("72\"", "109\"", "0.5\"", "0.12\""), (par._ListLength, par._ListWidth, par._Padding, par._Blade));
        Assert.Equal(("49\"", "97\""), (GP.Sheets[0]._length, GP.Sheets[0]._width));
        Assert.Equal(("12.5\"", 318, "0.12\"", 3), (p._length, p.Length_mm, p._width, p.Width_mm));
        Assert.Equal(("24\"", 610, "12\"", 305), (sn._length, sn.Length_mm, sn._width, sn.Width_mm));
        // Changing units from the menu leaves the settings window open rather than the File menu.
        Assert.Equal(Constants.SETTINGS_WINDOW, WM(gi).ActiveWindow);
    }

    [Fact]
    public void ChoosePhoneOrTabletLayout()
    {
        GameObject gi = StartApp();
        ToFileMenu();

        ChooseDevice("TabToggle");

        Assert.Equal(Constants.DEVICE_PAD, gi.GetComponent<GlobalParameters>().Device);
        Assert.Equal(Constants.FILE_MENU, WM(gi).ActiveWindow);
        Assert.Equal("FileMenu_PAD(Clone)", WM(gi).Fon.transform.GetChild(0).name);
    }

    // Each layout has prefabs of its own: every window opens in them, and again when turned.
    [Theory]
    [InlineData(Constants.DEVICE_SMART, false)]
    [InlineData(Constants.DEVICE_SMART, true)]
    [InlineData(Constants.DEVICE_PAD, false)]
    [InlineData(Constants.DEVICE_PAD, true)]
    public void EveryWindowOpensAndTurnsInEachLayout(int device, bool landscape)
    {
        GameObject gi = StartApp();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        ToFileMenu();
        // Each layout is tested in portrait and, after one turn, in landscape.
        ChooseDevice(device == Constants.DEVICE_PAD ? "TabToggle" : "SmartToggle");
        if (landscape) WM(gi).Orientation_Change();
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5).ELength = 2;
        Build.Snip(o, 700, 450, 1);
        GP.order = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        // The colour option is switched on, so every window is also opened with it on.
        GP.order.parameters.ColorON = true;

        // Each window is opened, checked, then turned twice so it is rebuilt in the other
        // orientation and back again; the list ends on window 1.
        foreach (int w in new[] { 2, 3, 4, 5, 6, 7, 8, 11, 12, 16, 18, 21, 22, 24, 1 })
        {
            WM(gi).ChangeWindow(w);
            EngineHost.Frame();
            Assert.Equal(w, WM(gi).ActiveWindow);
            // The window equal to RESULT_WINDOW must draw the first sheet of the order laid out
            // above.
            if (w == Constants.RESULT_WINDOW) Assert.NotNull(GameObject.Find("listFon_1"));
            WM(gi).Orientation_Change();
            EngineHost.Frame();
            WM(gi).Orientation_Change();
            EngineHost.Frame();
        }
        // Opening windows and turning must leave the device choice unchanged.
        Assert.Equal(device, GP.Device);
    }

    [Fact]
    public void Exit()
    {
        string folder = Temp.Dir();
        GameObject gi = StartApp(folder);
        ToFileMenu();
        Open<MenuScript>().Click(Constants.EXIT_DIALOG);
        EngineHost.Frame();
        // Cancelling the exit dialog lands on the start window rather than the File menu, so the
        // menu has to be reached again.
        Open<ExitWindowScript>().CancelClick();
        EngineHost.Frame();
        Assert.Equal(Constants.START_DIALOG, WM(gi).ActiveWindow);
        ToFileMenu();
        Assert.Equal(Constants.FILE_MENU, WM(gi).ActiveWindow);
        Assert.True(MenuOn());

        Open<MenuScript>().Click(Constants.EXIT_DIALOG);
        EngineHost.Frame();
        Open<ExitWindowScript>().OkClick();
        // OK asks the engine to quit, which is recorded in Application.quitRequested rather than
        // ending the test process.
        Assert.True(Application.quitRequested);

        // A second start in the same folder reads the saved settings: it is not a first run, the
        // first sheet's length reads back as 2440, and the start window is skipped.
        gi = StartApp(folder);
        Assert.False(gi.GetComponent<GlobalParameters>().firstRun);
        Assert.Equal("2440", gi.GetComponent<GlobalParameters>().Sheets[0]._length);
        Assert.NotEqual(Constants.START_DIALOG, WM(gi).ActiveWindow);
    }

    [Fact]
    public void RotateTheScreen()
    {
        GameObject gi = StartApp();
        ToFileMenu();
        GameObject.Find("CheckBoxParameters").GetComponent<Toggle>().isOn = true;
        EngineHost.Frame();
        // A value is typed but not saved, to check whether rebuilding the window on a turn keeps
        // it.
        Scene.Get<Text>(Open<ParametersScript>(), "ListLength").text = "3000";

        WM(gi).Orientation_Change();
        EngineHost.Frame();
        // After Orientation_Change the screen is wider than tall, and the background and menu are
        // moved under the landscape parents.
        Assert.True(Screen.width > Screen.height);
        Assert.Equal("LandscapeFon", WM(gi).Fon.transform.parent.name);
        Assert.Equal("LandscapeMenu", GameObject.Find("Menu").transform.parent.name);
        // The rebuilt window is stretched to the width of the background area.
        Assert.Equal(WM(gi).FonRect.width, Open<ParametersScript>().GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal("3000", Scene.Get<Text>(Open<ParametersScript>(), "ListLength").text);

        // Setting Screen.orientation directly, without calling Orientation_Change, is picked up by
        // the app within two frames.
        Screen.orientation = ScreenOrientation.Portrait;
        EngineHost.Frame(2);
        Assert.Equal("PortretFon", WM(gi).Fon.transform.parent.name);
        Assert.Equal("3000", Scene.Get<Text>(Open<ParametersScript>(), "ListLength").text);
        Assert.Equal(Constants.SETTINGS_WINDOW, WM(gi).ActiveWindow);
    }

    [Fact]
    public void TurningAfterTheSheetPickerIsCancelledLeavesItClosed()
    {
        GameObject gi = StartApp();
        ToFileMenu();
        GameObject.Find("CheckBoxParameters").GetComponent<Toggle>().isOn = true;
        EngineHost.Frame();
        Open<ParametersScript>().SelectSheetClick();
        EngineHost.Frame();
        // The picker is closed before the turn; the turn must not bring it back, and exactly one
        // parameters window must remain.
        Open<SelectSheetScript>().CancelClick();

        WM(gi).Orientation_Change();
        EngineHost.Frame();
        Assert.Empty(EngineHost.Live<SelectSheetScript>());
        Open<ParametersScript>();
    }

    // The parameters window rebuilt under the open picker makes no keypad of its own until a
    // size is picked, so one keypad is left.
    [Fact]
    public void TurningWithTheSheetPickerOpenLeavesOneKeypad()
    {
        GameObject gi = StartApp();
        ToFileMenu();
        GameObject.Find("CheckBoxParameters").GetComponent<Toggle>().isOn = true;
        EngineHost.Frame();
        Open<ParametersScript>().SelectSheetClick();
        EngineHost.Frame();

        // Turning while the picker is still open rebuilds the parameters window beneath it.
        WM(gi).Orientation_Change();
        EngineHost.Frame();
        GameObject.Find("sheet 0").GetComponent<Toggle>().isOn = true;
        Open<SelectSheetScript>().OKClick();
        EngineHost.Frame();

        // The KeyboardScript on the app's root object is not counted; of the rest, exactly one
        // keypad may be live after a size is picked.
        Assert.Single(EngineHost.Live<KeyboardScript>(), k => k.gameObject != gi);
    }

    [Fact]
    public void ProAndAdsScreens()
    {
        GameObject gi = StartApp();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        // The consent window is opened directly rather than reached through start-up.
        WM(gi).ChangeWindow(Constants.GDPR_DIALOG);
        EngineHost.Frame();
        Open<GDPRWindowScript>().LearnMore();
        // A frame runs after Agree and before the window is closed; the agreement flag and the
        // return to the start window are checked afterwards.
        Open<GDPRWindowScript>().Agree();
        EngineHost.Frame();
        Open<GDPRWindowScript>().CloseGDPRDialog();
        Assert.True(GP.GDPR_Agreements);
        Assert.Equal(Constants.START_DIALOG, WM(gi).ActiveWindow);

        EngineHost.Frame();
        ToFileMenu();
        Open<MenuScript>().Click(Constants.PRO_WINDOW);
        EngineHost.Frame();
        // The upgrade window's first text comes from entry 89 of the active table.
        Assert.Equal(GP.Lng[89], Scene.Get<Text>(Open<GetPROScript>(), "text1").text);
        Open<GetPROScript>().GoToPRO();
        Open<GetPROScript>().CloseWindow();
        Assert.Equal(Constants.FILE_MENU, WM(gi).ActiveWindow);

        GameObject.Find("CheckBoxParameters").GetComponent<Toggle>().isOn = true;
        EngineHost.Frame();
        Open<ParametersScript>().ItInPRODialog();
        EngineHost.Frame();
        // The upgrade prompt opened from the parameters window turns the menu off while it is
        // open; ADClick turns it back on and closes the prompt.
        Assert.False(MenuOn());
        Open<ItInPROScript>().ADClick();
        Assert.True(MenuOn());
        Assert.Empty(EngineHost.Live<ItInPROScript>());
        // Three addresses are opened in all, and the second and third must be identical.
        Assert.Equal(3, Application.openedURLs.Count);
        Assert.Equal("https://www.zennotix.example/privacy-policy-en", Application.openedURLs[0]);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURLs[1]);
        Assert.Equal(Application.openedURLs[1], Application.openedURLs[2]);
    }
}
