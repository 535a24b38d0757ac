/*
 * Creates orders, parts and stock offcuts for tests with every field set directly, the millimetre
 * numbers together with their text copies. Order must come first, because Part and Snip append to
 * the lists it creates. Part also numbers the part and refreshes the order's piece count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Orders built as the parts and offcuts windows build them.</summary>
static class Build
{
    public static Order Order(int length, int width, int blade, int padding)
    {
        Order o = new Order();
        o.Parts = new List<Part>();
        o.Snips = new List<Snip>();
        o.NSnips = new List<Snip>();
        o.parameters = new Parameters();
        o.parameters.ListLength_mm = length; o.parameters._ListLength = "" + length;
        o.parameters.ListWidth_mm = width; o.parameters._ListWidth = "" + width;
        o.parameters.Blade = blade; o.parameters._Blade = "" + blade;
        o.parameters.Padding = padding; o.parameters._Padding = "" + padding;
        return o;
    }

    public static Part Part(Order o, int length, int width, int amount, bool turn = false)
    {
        Part p = new Part();
        // Npart is one more than the number of parts already in the order, so the first part gets
        // 1.
        p.Npart = o.Parts.Count + 1;
        p._length = "" + length; p._width = "" + width;
        p.Length_mm = length; p.Width_mm = width;
        p.Amount = amount; p.Sq = length * width; p.Turn = turn;
        p.Coords = new List<Coord>();
        // One Coord per piece, so a part with amount 3 starts with three entries.
        for (int j = 0; j < amount; j++) p.Coords.Add(new Coord(0, -1, -1, false, false, false, -1, -1, -1, -1));
        p.color = Color.white;
        o.Parts.Add(p);
        // Recounted after every part, so PartsCount covers all the parts added so far.
        o.PartsCount = MyUtils.GetPartsCount(o);
        return p;
    }

    public static Snip Snip(Order o, int length, int width, int amount, bool offcut = false)
    {
        Snip s = new Snip();
        s._length = "" + length; s._width = "" + width;
        s.Length_mm = length; s.Width_mm = width; s.Amount = amount; s.offcut = offcut;
        // Multiplied as long, so the area of a large offcut is not held to int range.
        s.Sq = (long)length * width;
        o.Snips.Add(s);
        return s;
    }
}
