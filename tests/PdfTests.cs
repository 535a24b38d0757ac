/*
 * Exports finished layouts to PDF, either through the save dialog or by calling
 * MyUtils.Export_to_PDF directly. The files are then read back with PdfSharp to check page counts
 * and the number of straight segments drawn. Each test lays its order out with the optimal
 * algorithm before exporting.
 */
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PdfTests
{
    /// <summary>
    /// Import mode opens the file for reading its pages and content streams, which is all these
    /// checks need.
    /// </summary>
    static PdfDocument Read(string file) { return PdfReader.Open(file, PdfDocumentOpenMode.Import); }

    /// <summary>Straight lines drawn on the page.</summary>
    static int Lines(PdfPage page)
    {
        int n = 0;
        // In PDF content the l operator appends one straight segment to the current path, so this
        // counts segments rather than whole strokes.
        foreach (CObject c in ContentReader.ReadContent(page)) if (c is COperator op && op.Name == "l") n++;
        return n;
    }

    [Fact]
    public void ExportTheProjectAsPdf()
    {
        GameObject gi = App.Start(Temp.Dir());
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 1800, 1200, 3).Name = "Полка";
        Build.Part(o, 600, 400, 4);
        GP.order = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        gi.GetComponent<WindowsManager>().ChangeWindow(16);
        EngineHost.Frame();
        PDF_DialogScript dialog = GameObject.Find("PDFDialog").GetComponent<PDF_DialogScript>();

        // The name is typed without an extension; the file opened below and the listed row both
        // carry .pdf.
        dialog.IF.GetComponent<InputField>().text = "order";
        dialog.SaveClick();

        using (PdfDocument doc = Read(Path.Combine(Application.persistentDataPath, "order.pdf")))
            Assert.Equal(2 + 3, doc.PageCount);
        Assert.Equal("order.pdf", GameObject.Find("FileNameRow0").GetComponent<Text>().text);
    }

    // The edging marks in the parts list's length and width cells are drawn only when chosen.
    [Fact]
    public void PartsListShowsEdgingOnlyWhenChosen()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5).ELength = 2;
        Build.Part(o, 1000, 500, 2).EWidth = 4;
        o = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        string dir = Temp.Dir();

        Assert.True(MyUtils.Export_to_PDF(dir, "with.pdf", false, true, true, true, true, true, Languages.ENG, o, ""));
        // The two exports differ only in the fourth flag, so the difference in segments on the
        // second page comes from the edging marks alone.
        Assert.True(MyUtils.Export_to_PDF(dir, "without.pdf", false, true, true, false, true, true, Languages.ENG, o, ""));

        using (PdfDocument with = Read(Path.Combine(dir, "with.pdf")), without = Read(Path.Combine(dir, "without.pdf")))
            Assert.Equal(2 + 6, Lines(with.Pages[1]) - Lines(without.Pages[1]));
    }

    // A used offcut gets a page with its parts whatever its size against half the sheet.
    [Theory]
    [InlineData(1400, 900)]
    [InlineData(1000, 1035)]
    [InlineData(1400, 1035)]
    [InlineData(700, 500)]
    public void UsedOffcutGetsAPage(int length, int width)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 1);
        // The sizes sit at, above or below half of 2800×2070 on each side; in every case the
        // single part must go into the offcut, leaving no sheet and three pages.
        Build.Snip(o, length, width, 1);
        o = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        string dir = Temp.Dir();

        Assert.True(MyUtils.Export_to_PDF(dir, "o.pdf", false, true, true, true, true, true, Languages.ENG, o, ""));

        Assert.Equal((1, 0), (o.UsedSnipsCount, o.SheetCount));
        using (PdfDocument doc = Read(Path.Combine(dir, "o.pdf")))
            Assert.Equal(3, doc.PageCount);
    }
}
