// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
namespace PDFjet.NET
{
    /// <summary>A rectangle, outlined or (with SetFillShape(true)) filled in its colour.</summary>
    public class Box
    {
        private readonly double x, y, w, h;
        private double lineWidth = 1;
        private int color;
        private bool fill;

        public Box(float x, float y, float w, float h)
        {
            this.x = x; this.y = y; this.w = w; this.h = h;
        }

        public void SetLineWidth(float width) { lineWidth = width; }
        public void SetColor(int color) { this.color = color; }
        public void SetFillShape(bool fill) { this.fill = fill; }

        public void DrawOn(Page page)
        {
            if (fill) page.Gfx.DrawRectangle(Page.Brush(color), x, y, w, h);
            else page.Gfx.DrawRectangle(Page.Pen(color, lineWidth), x, y, w, h);
        }
    }
}
