// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
using PdfSharp.Drawing;

namespace PDFjet.NET
{
    /// <summary>
    /// A square box whose bottom left corner is the location, its side 0.8 of the font size, with a
    /// tick in the checkmark colour when checked and the label (if any) after it on the same baseline.
    /// </summary>
    public class CheckBox
    {
        private readonly Font font;
        private readonly string label;
        private double x, y;
        private int checkmarkColor;
        private bool ticked;

        public CheckBox(Font font, string label)
        {
            this.font = font;
            this.label = label ?? string.Empty;
        }

        public void SetLocation(float x, float y) { this.x = x; this.y = y; }
        public void SetCheckmark(int color) { checkmarkColor = color; }

        /// <summary>1 draws the tick, 0 leaves the box empty.</summary>
        public void Check(int mark) { ticked = mark != 0; }

        public void DrawOn(Page page)
        {
            XGraphics gfx = page.Gfx;
            double side = font.Size * 0.8;
            gfx.DrawRectangle(Page.Pen(0, 0.5), x, y - side, side, side);
            if (ticked)
            {
                XPen pen = Page.Pen(checkmarkColor, side / 8);
                pen.LineJoin = XLineJoin.Round;
                pen.LineCap = XLineCap.Round;
                gfx.DrawLines(pen, new XPoint[] {
                    new XPoint(x + side * 0.2, y - side * 0.5),
                    new XPoint(x + side * 0.42, y - side * 0.22),
                    new XPoint(x + side * 0.82, y - side * 0.82) });
            }
            if (label.Length > 0)
                gfx.DrawString(label, font.XFontFor(label), Page.Brush(0), x + side * 1.5, y, XStringFormats.BaseLineLeft);
        }
    }
}
