// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
using PdfSharp.Drawing;

namespace PDFjet.NET
{
    /// <summary>One line of text, placed by the start of its baseline.</summary>
    public class TextLine
    {
        private readonly Font font;
        private readonly string text;
        private double x, y;
        private int direction;
        private int color;

        public TextLine(Font font, string text)
        {
            this.font = font;
            this.text = text ?? string.Empty;
        }

        public void SetLocation(float x, float y) { this.x = x; this.y = y; }

        /// <summary>Degrees counter-clockwise: 90 runs the text bottom to top, 180 upside down.</summary>
        public void SetTextDirection(int degrees) { direction = degrees; }

        public void SetColor(int color) { this.color = color; }

        public void DrawOn(Page page)
        {
            XGraphics gfx = page.Gfx;
            XGraphicsState state = gfx.Save();
            // y grows downwards, so a counter-clockwise turn on the page is a negative angle here.
            if (direction % 360 != 0) gfx.RotateAtTransform(-direction, new XPoint(x, y));
            gfx.DrawString(text, font.XFontFor(text), Page.Brush(color), x, y, XStringFormats.BaseLineLeft);
            gfx.Restore(state);
        }
    }
}
