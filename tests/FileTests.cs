using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FileTests
{
    static GameObject GI()
    {
        EngineHost.Reset();
        GameObject gi = new GameObject("GI");
        gi.AddComponent<GlobalParameters>();
        gi.AddComponent<IOScript>();
        return gi;
    }

    [Fact]
    public void SavedProjectReopensWithItsPartsPlacementsAndCutMarks()
    {
        GameObject gi = GI();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5).Name = "Полка\tверх";
        Build.Part(o, 1000, 500, 2);
        Build.Snip(o, 700, 450, 1);
        o.Info = "שורה\nשנייה";
        GP.order = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        o.Parts[1].Coords[1].Cutted = true;
        string file = Path.Combine(Temp.Dir(), "a.sct");

        gi.GetComponent<IOScript>().SaveFile(file);
        Order r = gi.GetComponent<IOScript>().readFile(file);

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

    [Fact]
    public void ReadFileReturnsNullForAFileThatIsNotAProject()
    {
        GameObject gi = GI();
        string dir = Temp.Dir();
        File.WriteAllText(Path.Combine(dir, "x.sct"), "not a project");
        gi.GetComponent<GlobalParameters>().order = Build.Order(2800, 2070, 4, 10);
        gi.GetComponent<IOScript>().SaveFile(Path.Combine(dir, "cut.sct"));
        string whole = File.ReadAllText(Path.Combine(dir, "cut.sct"));
        File.WriteAllText(Path.Combine(dir, "cut.sct"), whole.Substring(0, whole.Length / 2));

        Assert.Null(gi.GetComponent<IOScript>().readFile(Path.Combine(dir, "x.sct")));
        Assert.Null(gi.GetComponent<IOScript>().readFile(Path.Combine(dir, "cut.sct")));
    }

    [Fact]
    public void SettingsKeepLanguageSheetPresetsAndEndTheFirstRun()
    {
        Application.persistentDataPath = Temp.Dir();
        GameObject gi = GI();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        GP.Sheets = new List<Sheet> { new Sheet { _length = "2800", _width = "2070" } };
        GP.LNG = "GER";
        Parameters p = gi.GetComponent<IOScript>().ReadSettings();
        Assert.Equal(2750, p.ListLength_mm);
        Assert.True(GP.firstRun);
        gi.GetComponent<IOScript>().SaveSettings(p);

        gi = GI();
        GP = gi.GetComponent<GlobalParameters>();
        gi.GetComponent<IOScript>().ReadSettings();

        Assert.Equal("GER", GP.LNG);
        Assert.Equal("2070", GP.Sheets[0]._width);
        Assert.False(GP.firstRun);
    }
}
