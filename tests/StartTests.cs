using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartTheApp()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        string folder = Temp.Dir();
        GameObject gi = App.Start(folder);
        WindowsManager WM = gi.GetComponent<WindowsManager>();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();

        Assert.Equal(Constants.START_DIALOG, WM.ActiveWindow);
        Assert.Same(Languages.ENG, GP.Lng);
        Assert.Equal(Path.Combine(folder, "storage", "SketchCut"), GP.ActivePath);
        Assert.True(Directory.Exists(Path.Combine(GP.ActivePath, "PDF")));
    }
}
