using System.Collections.Generic;
using Xunit;

public class LayoutTests
{
    /// <summary>Every copy is on a sheet, inside its margins, with at least the kerf to every other.</summary>
    public static void AssertValidLayout(Order o)
    {
        int pad = o.parameters.Padding, kerf = o.parameters.Blade;
        List<int[]> rects = new List<int[]>();
        foreach (Part p in o.Parts)
            foreach (Coord c in p.Coords)
            {
                Assert.True(c.onList, "a copy is not placed");
                int l = c.isTurn ? p.Width_mm : p.Length_mm, w = c.isTurn ? p.Length_mm : p.Width_mm;
                if (c.list > 0)
                {
                    Assert.InRange(c.X, pad, o.parameters.ListLength_mm - pad - l);
                    Assert.InRange(c.Y, pad, o.parameters.ListWidth_mm - pad - w);
                }
                rects.Add(new int[] { c.list, c.X, c.Y, l, w });
            }
        for (int i = 0; i < rects.Count; i++)
            for (int j = i + 1; j < rects.Count; j++)
            {
                int[] a = rects[i], b = rects[j];
                bool apart = a[0] != b[0] || a[1] + a[3] + kerf <= b[1] || b[1] + b[3] + kerf <= a[1]
                    || a[2] + a[4] + kerf <= b[2] || b[2] + b[4] + kerf <= a[2];
                Assert.True(apart, "copies overlap or lie closer than the kerf");
            }
    }

    [Theory]
    [InlineData(Constants.ALGORITM_LENGTH)]
    [InlineData(Constants.ALGORITM_WIDTH)]
    [InlineData(Constants.ALGORITM_OPT)]
    public void EachAlgorithmPlacesAllPartsOnOneSheet(int alg)
    {
        Order o = Build.Order(2800, 2070, 4, 10);
        Build.Part(o, 600, 400, 5);
        Build.Part(o, 1000, 500, 2);
        o = MyUtils.GetMaps(alg, o, true);
        Assert.Equal(1, o.SheetCount);
        Assert.Equal(7, o.PartsPlased);
        AssertValidLayout(o);
    }
}
