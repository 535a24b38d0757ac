using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The project files: new, open, save, browse, share, autosave, through the file dialog.</summary>
public class FileTests
{
    /// <summary>The row of the list showing name (a folder's or file's), or the folder-up row.</summary>
    static T Row<T>(Component dialog, string name) where T : Component
    {
        // A row matches by its object name or by the text of its first Text child, so the
        // folder-up row is found by name. Null is returned when nothing matches.
        GameObject list = Scene.Get<GameObject>(dialog, "FileContainer");
        for (int i = 0; i < list.transform.childCount; i++)
        {
            GameObject row = list.transform.GetChild(i).gameObject;
            Text t = row.GetComponentInChildren<Text>();
            if (row.name == name || t != null && t.text == name) return row.GetComponent<T>();
        }
        return null;
    }

    static List<string> Listed(NewDialogScript d)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < d.FileContainer.transform.childCount; i++)
        {
            Text t = d.FileContainer.transform.GetChild(i).gameObject.GetComponentInChildren<Text>();
            // Rows without a Text child are skipped.
            if (t != null) names.Add(t.text);
        }
        return names;
    }

    static string Caption() { return GameObject.Find("ActiveFileNameText").GetComponent<Text>().text; }

    [Fact]
    public void NewProject()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        Build.Part(GP.order, 600, 400, 2);
        // A part and an info line are set first, so the test shows that the new project starts
        // empty.
        GP.order.Info = "old";
        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 11);

        d.IF.GetComponent<InputField>().text = "Kitchen";
        // ".sct" is added to the typed name. The empty project is written at once and named in the
        // caption.
        d.OpenClick();

        Order saved = gi.GetComponent<IOScript>().readFile(Path.Combine(GP.ActivePath, "Kitchen.sct"));
        Assert.Empty(saved.Parts);
        Assert.Equal("", saved.Info);
        Assert.Equal("Kitchen.sct", saved.ActiveFile);
        Assert.Equal("Kitchen.sct", GP.ActiveFile);
        Assert.Equal("Kitchen.sct", Caption());
        Assert.Equal(Constants.SETTINGS_WINDOW, gi.GetComponent<WindowsManager>().ActiveWindow);
    }

    [Fact]
    public void OpenAProject()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        GP.order = Build.Order(2800, 2070, 4, 10);
        GP.order._Order = "K-7";
        Build.Part(GP.order, 600, 400, 2).Name = "Shelf";
        gi.GetComponent<IOScript>().SaveFile(Path.Combine(GP.ActivePath, "Kitchen.sct"));
        // A fresh order replaces the saved one, so the part name can only come back from the file.
        GP.order = Build.Order(2800, 2070, 4, 10);
        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 12);

        // A single click on a file shows its order number before anything is opened.
        Row<FileClickScript>(d, "Kitchen.sct").onClick();
        Assert.Equal("K-7", Scene.Get<Text>(d, "OrderS").text);
        d.OpenClick();

        Assert.Equal("Shelf", GP.order.Parts[0].Name);
        Assert.Equal("Kitchen.sct", GP.ActiveFile);
        Assert.Equal("Kitchen.sct", Caption());
        Assert.Equal(Constants.SETTINGS_WINDOW, gi.GetComponent<WindowsManager>().ActiveWindow);
    }

    [Fact]
    public void SaveSaveAs()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        IOScript io = gi.GetComponent<IOScript>();
        // B.sct already exists, so the later Save As to "B" must ask before replacing it.
        File.WriteAllText(Path.Combine(GP.ActivePath, "B.sct"), "an older project");
        Build.Part(GP.order, 600, 400, 2);

        Ui.Open<MenuScript>(gi.GetComponent<WindowsManager>(), 1).SaveClick();
        // The dialog a click opens is looked up only after a frame has passed.
        EngineHost.Frame();
        NewDialogScript d = EngineHost.Live<NewDialogScript>()[0];
        d.IF.GetComponent<InputField>().text = "A";
        d.OpenClick();
        Assert.Single(io.readFile(Path.Combine(GP.ActivePath, "A.sct")).Parts);

        EngineHost.Frame();
        EngineHost.Live<MenuScript>()[0].Click(13);
        EngineHost.Frame();
        d = EngineHost.Live<NewDialogScript>()[0];
        d.IF.GetComponent<InputField>().text = "B";
        d.OpenClick();
        EngineHost.Frame();
        // Confirms replacing B.sct.
        EngineHost.Live<SelectWindowScript>()[0].OKClick();
        Build.Part(GP.order, 300, 200, 1);
        // The plain Save now goes to B.sct, the active file, and leaves A.sct with its one part.
        gi.GetComponent<WindowsManager>().ClickSaveButton();

        Assert.Equal(2, io.readFile(Path.Combine(GP.ActivePath, "B.sct")).Parts.Count);
        Assert.Single(io.readFile(Path.Combine(GP.ActivePath, "A.sct")).Parts);
        Assert.Equal("B.sct", Caption());
    }

    [Theory]
    [InlineData(Constants.NEW_FILE_DIALOG)]
    [InlineData(Constants.SAVE_AS_FILE_DIALOG)]
    public void NewOrSaveAsAsksBeforeReplacingAFileNamedInOtherLetterCase(int window)
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        gi.GetComponent<IOScript>().SaveFile(Path.Combine(GP.ActivePath, "Kitchen.sct"));
        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), window);

        // Only the letter case differs from Kitchen.sct, yet the dialog asks and stays open.
        d.IF.GetComponent<InputField>().text = "kitchen";
        d.OpenClick();

        Assert.Single(EngineHost.Live<SelectWindowScript>());
        Assert.Equal(window, gi.GetComponent<WindowsManager>().ActiveWindow);
    }

    [Fact]
    public void SaveAsWithAnEmptyNameSavesNothing()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        GP.StartNewOrder(GP.ActivePath, "A.sct");
        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), Constants.SAVE_AS_FILE_DIALOG);

        // An empty name writes nothing and leaves the active file and the window unchanged.
        d.IF.GetComponent<InputField>().text = "";
        d.OpenClick();

        Assert.Equal(new[] { "A.sct" }, gi.GetComponent<IOScript>().GetFiles(GP.ActivePath, "*.sct"));
        Assert.Equal(("A.sct", Constants.SAVE_AS_FILE_DIALOG), (GP.ActiveFile, gi.GetComponent<WindowsManager>().ActiveWindow));
    }

    [Fact]
    public void BrowseFoldersNewFolderDelete()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        string home = GP.ActivePath;
        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 12);

        d.NewFolderClick();
        EngineHost.Frame();
        NewFolderScript nf = EngineHost.Live<NewFolderScript>()[0];
        nf.FName.GetComponentInParent<InputField>().text = "Jobs";
        nf.OKClick();
        // Jobs is listed before PDF, which a new home folder already holds.
        Assert.Equal(new[] { "Jobs", "PDF" }, Listed(d));

        EngineHost.Frame();
        FolderClickScript jobs = Row<FolderClickScript>(d, "Jobs");
        // Two clicks with no frame between them fall within the click delay and open the folder.
        jobs.onClick();
        jobs.onClick();
        Assert.Equal(Path.Combine(home, "Jobs"), GP.ActivePath);
        Assert.Empty(Listed(d));

        EngineHost.Frame();
        FolderUpClickScript up = Row<FolderUpClickScript>(d, "FolderUp");
        up.onClick();
        up.onClick();
        Assert.Equal(home, GP.ActivePath);

        EngineHost.Frame();
        // A single click only selects the folder. The delete takes effect after OK in the confirm
        // window.
        Row<FolderClickScript>(d, "Jobs").onClick();
        d.DelButtonClick();
        EngineHost.Frame();
        EngineHost.Live<DeleteWindowScript>()[0].OKClick();

        Assert.False(Directory.Exists(Path.Combine(home, "Jobs")));
        Assert.Equal(new[] { "PDF" }, Listed(d));
    }

    [Fact]
    public void ShareAFile()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        string project = Path.Combine(GP.ActivePath, "Kitchen.sct");
        gi.GetComponent<IOScript>().SaveFile(project);
        // The PDF dialog finds its files in persistentDataPath, so the folder is made before the
        // file is written.
        Directory.CreateDirectory(Application.persistentDataPath);
        string pdf = Path.Combine(Application.persistentDataPath, "Kitchen.pdf");
        File.WriteAllText(pdf, "%PDF-1.4");
        // Shares left by other tests are cleared, so only these two are counted, in the order they
        // were shared.
        NativeShare.Shared.Clear();

        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 12);
        Row<FileClickScript>(d, "Kitchen.sct").onClick();
        d.ShareClick();
        PDF_DialogScript p = Ui.Open<PDF_DialogScript>(gi.GetComponent<WindowsManager>(), 16);
        Row<FileClickScript>(p, "Kitchen.pdf").onClick();
        p.ShareClick();

        Assert.Equal(new[] { project, pdf }, NativeShare.Shared.ConvertAll(f => f.Key));
    }

    [Fact]
    public void AutosaveAndKeepSettings()
    {
        string folder = Temp.Dir();
        GameObject gi = App.Start(folder);
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        GP.Sheets.Add(new Sheet { Length = 2800, Width = 2070, _length = "2800", _width = "2070" });
        Build.Part(GP.order, 600, 400, 2);

        // Pausing the app writes both the autosave and the settings file.
        EngineHost.ApplicationPause(true);
        Assert.Single(gi.GetComponent<IOScript>().readFile(Path.Combine(GP.SketchCutFolderPath, "autosave.sct")).Parts);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, IOScript.SETTINGS_FILENAME)));
        // The language is set after the pause, so only quitting can carry it into the settings.
        GP.LNG = "GER";
        EngineHost.Quit();

        GP = App.Start(folder).GetComponent<GlobalParameters>();
        Assert.False(GP.firstRun);
        Assert.Same(Languages.GER, GP.Lng);
        Assert.Equal("2070", GP.Sheets[0]._width);
    }

    [Fact]
    public void AutosaveOnIOSGoesToTheAppsFolder()
    {
        // On iOS the autosave goes to persistentDataPath instead of SketchCutFolderPath.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            GameObject gi = App.Start(Temp.Dir());
            Build.Part(gi.GetComponent<GlobalParameters>().order, 600, 400, 2);

            EngineHost.ApplicationPause(true);

            Assert.Single(gi.GetComponent<IOScript>().readFile(Path.Combine(Application.persistentDataPath, "autosave.sct")).Parts);
        }
        finally
        {
            // Puts the platform back to Android for the tests that follow, even when an assert
            // fails.
            Application.platform = RuntimePlatform.Android;
        }
    }

    [Fact]
    public void ASingleClickOnAFolderKeepsTheOpenProject()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        WindowsManager WM = gi.GetComponent<WindowsManager>();
        GP.StartNewOrder(GP.ActivePath, "A.sct");
        Ui.Open<MenuScript>(gi.GetComponent<WindowsManager>(), 1).Click(13);
        EngineHost.Frame();
        NewDialogScript d = EngineHost.Live<NewDialogScript>()[0];

        // One click on a folder selects it but neither opens it nor changes the active file.
        Row<FolderClickScript>(d, "PDF").onClick();
        d.CancelClick();
        Build.Part(GP.order, 600, 400, 2);
        // Saving after Cancel still writes A.sct in the same folder.
        WM.ClickSaveButton();

        Assert.Equal(Constants.FILE_MENU, WM.ActiveWindow);
        Assert.Single(gi.GetComponent<IOScript>().readFile(Path.Combine(GP.ActivePath, "A.sct")).Parts);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ADamagedProjectShowsAnErrorLineAndKeepsTheOrder(bool truncated)
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        string file = Path.Combine(GP.ActivePath, "bad.sct");
        Build.Part(GP.order, 600, 400, 2);
        gi.GetComponent<IOScript>().SaveFile(file);
        string whole = File.ReadAllText(file);
        // The file holds either the first half of a valid project or text that is no project at
        // all.
        File.WriteAllText(file, truncated ? whole.Substring(0, whole.Length / 2) : "not a project");
        Order kept = GP.order;
        NewDialogScript d = Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 12);

        Row<FileClickScript>(d, "bad.sct").onClick();
        d.OpenClick();

        // The status line shows message 18 followed by "!". The same order object stays loaded and
        // the open dialog stays active.
        Assert.Equal(GP.Lng[18] + "!", GameObject.Find("StatusString").GetComponent<Text>().text);
        Assert.Same(kept, GP.order);
        Assert.Equal(Constants.OPEN_FILE_DIALOG, gi.GetComponent<WindowsManager>().ActiveWindow);
        Assert.Null(gi.GetComponent<IOScript>().readFile(file));
    }

    [Theory]
    [InlineData(0.5f, 10, true)]
    [InlineData(0.5f, 20, false)]
    [InlineData(1f, 20, true)]
    public void AFolderOpensOnASecondClickWithinTheClickDelay(float delay, int frames, bool opens)
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        // Ten frames fall within 0.5 s, while twenty frames exceed 0.5 s but fall within 1 s.
        // These cases hold only while one frame lasts more than 0.025 s and at most 0.05 s.
        GP.ClickDelay = delay;
        string home = GP.ActivePath;
        FolderClickScript pdf = Row<FolderClickScript>(Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 12), "PDF");

        pdf.onClick();
        EngineHost.Frame(frames);
        pdf.onClick();

        Assert.Equal(opens ? Path.Combine(home, "PDF") : home, GP.ActivePath);
    }

    [Theory]
    [InlineData("")]
    [InlineData("PDF")]
    public void NewFolderStaysOpenForAnEmptyOrTakenName(string name)
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        Ui.Open<NewDialogScript>(gi.GetComponent<WindowsManager>(), 12).NewFolderClick();
        EngineHost.Frame();
        NewFolderScript nf = EngineHost.Live<NewFolderScript>()[0];

        nf.FName.GetComponentInParent<InputField>().text = name;
        nf.OKClick();

        // The test compares with != instead of calling Assert.NotNull, so that a destroyed window
        // counts as closed under Unity's null check.
        Assert.True(nf != null);
        // The home folder still holds only PDF, so no folder was created.
        Assert.Equal(new[] { "PDF" }, gi.GetComponent<IOScript>().GetFolders(GP.ActivePath));
    }

    [Fact]
    public void SavedProjectReopensWithItsPartsPlacementsAndCutMarks()
    {
        // Resetting the host and building a bare GI with just these two components tests the file
        // alone, with no windows.
        EngineHost.Reset();
        GameObject gi = new GameObject("GI");
        GlobalParameters GP = gi.AddComponent<GlobalParameters>();
        IOScript io = gi.AddComponent<IOScript>();
        Order o = Build.Order(2800, 2070, 4, 10);
        // A tab, non-Latin letters and a newline must all survive the file format.
        Build.Part(o, 600, 400, 5).Name = "Полка\tверх";
        Build.Part(o, 1000, 500, 2);
        Build.Snip(o, 700, 450, 1);
        o.Info = "שורה\nשנייה";
        GP.order = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        // The cut mark is set after the layout, so a matching mark can only come from the file.
        o.Parts[1].Coords[1].Cutted = true;
        string file = Path.Combine(Temp.Dir(), "a.sct");

        io.SaveFile(file);
        Order r = io.readFile(file);

        Assert.Equal(o.Info, r.Info);
        Assert.Equal(o.SheetCount, r.SheetCount);
        Assert.Equal(o.Parts.Count, r.Parts.Count);
        for (int i = 0; i < o.Parts.Count; i++)
        {
            Assert.Equal(o.Parts[i].Name, r.Parts[i].Name);
            Assert.Equal(o.Parts[i]._length, r.Parts[i]._length);
            for (int k = 0; k < o.Parts[i].Amount; k++)
            {
                Coord a = o.Parts[i].Coords[k], b = r.Parts[i].Coords[k];
                Assert.Equal((a.list, a.X, a.Y, a.isTurn, a.Cutted), (b.list, b.X, b.Y, b.isTurn, b.Cutted));
            }
        }
        Assert.Equal(o.NSnips.Count, r.NSnips.Count);
        Assert.Equal(o.Snips[0].nCutted, r.Snips[0].nCutted);
    }
}
