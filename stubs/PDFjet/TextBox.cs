// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace PDFjet.NET
{
    /// <summary>
    /// Text wrapped at word boundaries inside a box whose top left corner is the location; the
    /// margin is kept on every side. No border is drawn. Lines that do not fit the height are left
    /// out.
    /// </summary>
    public class TextBox
    {
        private Font font;
        private string text = string.Empty;
        private double x, y, width = 300, height = 10000, margin;

        public TextBox(Font font) { this.font = font; }

        public void SetLocation(float x, float y) { this.x = x; this.y = y; }
        public void SetText(string text) { this.text = text ?? string.Empty; }
        public void SetWidth(float width) { this.width = width; }
        public void SetHeight(float height) { this.height = height; }
        /// <summary>Accepted and ignored: XTextFormatter has no line spacing setting.</summary>
        public void SetSpacing(float spacing) { }
        public void SetMargin(float margin) { this.margin = margin; }
        public void SetFont(Font font) { this.font = font; }

        public void DrawOn(Page page)
        {
            if (text.Length == 0) return;
            XRect rect = new XRect(x + margin, y + margin,
                System.Math.Max(1, width - 2 * margin), System.Math.Max(1, height - 2 * margin));
            XTextFormatter formatter = new XTextFormatter(page.Gfx);
            formatter.DrawString(text, font.XFontFor(text), Page.Brush(0), rect, XStringFormats.TopLeft);
        }
    }
}
