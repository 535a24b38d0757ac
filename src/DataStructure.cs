/*
 * Plain data holders for a cutting layout, with no behaviour beyond field storage and
 * constructors. Parameters carries job settings. Part describes a piece and lists where each copy
 * lands in Coords. Sheet holds a length and width as numbers and text. Snip carries its own size,
 * position and placements in SCoords. Every rule about the values lives in the code that fills and
 * reads these fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most sizes appear twice, as an int field and as a string field. Nothing here links the two, so
/// code that edits one side has to update the other itself.
/// </summary>
public class Parameters
{
    public int ListLength_mm;
    public int ListWidth_mm;
    public int Padding;
    public int Blade;
    public bool ColorON;
    public int Algoritm = 2;
    public int Units = 1;
    public bool SnipsCutFirst = true;
    public string _ListLength = String.Empty;
    public string _ListWidth = String.Empty;
    public string _Padding = String.Empty;
    public string _Blade = String.Empty;
    public int ActiveSheet;
    public int ActiveEditSheet;
    public string Edging1 = String.Empty;
    public string Edging2 = String.Empty;
    public string Edging1Note = String.Empty;
    public string Edging2Note = String.Empty;
    public int StartPoint = 1;
    public bool EditCutDirection = true;
    public bool EditOn = true;
    public string Slot_Offset = String.Empty;
    public string Slot_Deep = String.Empty;
    public string Slot_Width = String.Empty;
}

public class Part
{
    public int Npart;
    public string _length = String.Empty;
    public string _width = String.Empty;
    public int Length_mm;
    public int Width_mm;
    public int Amount;
    public long Sq;
    public bool Turn;
    public int ELength;
    public int EWidth;
    public int ESlotsLength;
    public int ESlotsWidth;
    public int i1, i2, i3, i4;
    public bool PP;
    public string Name = String.Empty;
    /// <summary>
    /// Coords has no initializer, so it is null until a list is assigned.
    /// </summary>
    public List<Coord> Coords;
    public int nPlased;
    public Color color;
    public bool editTurn = false;
}

/// <summary>
/// A value of -1 in list, nlist, X and Y marks a field that has not been set, and the parameterless
/// constructor leaves all four at -1.
/// </summary>
public class Coord
{
    public int list = -1;
    public int nlist = -1;
    public int X = -1;
    public int Y = -1;
    public bool onList;
    public bool isTurn;
    public int i1, i2, i3, i4;
    public bool Cutted;

    /// <summary>
    /// Sets every field except nlist, which therefore stays -1.
    /// </summary>
    public Coord(int l, int x, int y, bool onlist, bool isturn, bool cutted, int _i1, int _i2, int _i3, int _i4)
    {
        list = l;
        X = x;
        Y = y;
        onList = onlist;
        isTurn = isturn;
        i1 = _i1;
        i2 = _i2;
        i3 = _i3;
        i4 = _i4;
        Cutted = cutted;
    }

    public Coord() { }
}

public class Sheet
{
    public int Length;
    public int Width;
    public string _length;
    public string _width;
    public bool turn = false;
}

/// <summary>
/// Amount starts at 1 and X, Y, list and nlist at -1. SCoords is null until a list is assigned.
/// </summary>
public class Snip
{		
    public string _length = String.Empty;
    public string _width = String.Empty;
    public int Length_mm;
    public int Width_mm;
    public int Amount = 1;
    public bool offcut;
    public int X = -1;
    public int Y = -1;
    public int list = -1;
    public int nlist = -1;
    public long Sq;
    public bool onList;
    public bool full;
    public List<SCoord> SCoords;
    public int nCutted;
    public int nDrawed;
}

/// <summary>
/// SCoord is a value type, so an element read from a List&lt;SCoord&gt; is a copy. To change Used
/// or Drawed, modify the copy and store it back at its index.
/// </summary>
public struct SCoord
{
    public int list;
    public int X, Y;
    public bool Used, Drawed;
    /// <summary>
    /// Drawed always starts false; only Used is chosen by the caller.
    /// </summary>
    public SCoord(int l, int x, int y, bool used)
    {
        list = l;
        X = x;
        Y = y;
        Used = used;
        Drawed = false;
    }
}
