// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PDFjet.NET
{
    /// <summary>
    /// A page of the document. Coordinates are points from the top left corner, y growing downwards,
    /// which is PDFsharp's XGraphics default.
    /// </summary>
    public class Page
    {
        internal readonly XGraphics Gfx;
        private double penWidth = 1;
        private int penColor = 0;
        private int brushColor = 0;

        /// <summary>Adds a page of the given size (width, height in points) to the document.</summary>
        public Page(PDF pdf, float[] pageSize)
        {
            PdfPage page = pdf.Document.AddPage();
            page.Width = XUnit.FromPoint(pageSize[0]);
            page.Height = XUnit.FromPoint(pageSize[1]);
            Gfx = XGraphics.FromPdfPage(page);
            pdf.Pages.Add(this);
        }

        public void SetPenWidth(float width) { penWidth = width; }
        public void SetPenColor(int color) { penColor = color; }
        public void SetBrushColor(int color) { brushColor = color; }

        public void DrawLine(double x1, double y1, double x2, double y2)
        {
            Gfx.DrawLine(Pen(penColor, penWidth), x1, y1, x2, y2);
        }

        /// <summary>Outlines the rectangle with the pen.</summary>
        public void DrawRect(double x, double y, double w, double h)
        {
            Gfx.DrawRectangle(Pen(penColor, penWidth), x, y, w, h);
        }

        /// <summary>Fills the rectangle with the brush, without an outline.</summary>
        public void FillRect(double x, double y, double w, double h)
        {
            Gfx.DrawRectangle(Brush(brushColor), x, y, w, h);
        }

        internal void Finish() { Gfx.Dispose(); }

        /// <summary>Converts 0xRRGGBB to a PDFsharp colour.</summary>
        internal static XColor Color(int rgb)
        {
            return XColor.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        }

        internal static XPen Pen(int rgb, double width) { return new XPen(Color(rgb), width); }
        internal static XBrush Brush(int rgb) { return new XSolidBrush(Color(rgb)); }
    }
}
