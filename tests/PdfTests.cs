using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

public class PdfTests
{
    [Fact]
    public void ExportWritesOrderPagePartsListAndOneSheetPage()
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5).Name = "Полка";
        Build.Part(o, 1000, 500, 2);
        o = MyUtils.GetMaps(Constants.ALGORITM_OPT, o, true);
        string dir = Temp.Dir();

        Assert.True(MyUtils.Export_to_PDF(dir, "order.pdf", false, true, true, true, true, true, Languages.ENG, o, Path.Combine(dir, "none.font")));

        using (PdfDocument doc = PdfReader.Open(Path.Combine(dir, "order.pdf"), PdfDocumentOpenMode.Import))
            Assert.Equal(3, doc.PageCount);
    }
}
