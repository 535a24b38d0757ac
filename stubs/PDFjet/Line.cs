// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
namespace PDFjet.NET
{
    /// <summary>A straight line from (x1, y1) to (x2, y2); ints convert to the float constructor.</summary>
    public class Line
    {
        private readonly double x1, y1, x2, y2;
        private double width = 1;
        private int color;

        public Line(float x1, float y1, float x2, float y2)
        {
            this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
        }

        public void SetWidth(float width) { this.width = width; }
        public void SetColor(int color) { this.color = color; }

        public void DrawOn(Page page)
        {
            page.Gfx.DrawLine(Page.Pen(color, width), x1, y1, x2, y2);
        }
    }
}
