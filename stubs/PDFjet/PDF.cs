// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf;

namespace PDFjet.NET
{
    /// <summary>A PDF document written to the given stream when it is closed.</summary>
    public class PDF
    {
        private readonly Stream stream;
        internal readonly PdfDocument Document = new PdfDocument();
        internal readonly List<Page> Pages = new List<Page>();

        public PDF(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>Finishes every page, writes the document to the stream and closes the stream.</summary>
        public void Close()
        {
            foreach (Page page in Pages) page.Finish();
            Document.Save(stream, true);
        }
    }
}
