using System;
using System.Collections.Generic;

/// <summary>
/// One cutting project: its parameters, parts, stock offcuts (Snips) and the free areas a layout
/// leaves (NSnips), with the statistics MyUtils fills. Lengths are in mm, areas in mm².
/// </summary>
public class Order
{
    public Parameters parameters;
    public List<Part> Parts;
    public List<Snip> Snips;
    public List<Snip> NSnips;
    public int PartsCount;
    public int PartsPlased;
    public int SheetCount;
    public int UsedSnipsCount;
    public int SnipsCount;
    public int MinLength;
    public int MinWidth;
    public int L_Cuts;
    public int L_Edging1;
    public int L_Edging2;
    public int L_Slots;
    public long SheetSq;
    public long Sheets_Sq;
    public long UsedSnipsSq;
    public long PartsSq;
    public long NSnips_Sq;
    public long Waste_Sq;
    public bool ChangeParameters;
    public bool ChangeParts;
    public bool ChangeSnips;
    public bool ChangeEdging;
    public bool ChangeMaps;
    public string _Order = String.Empty;
    public string Material = String.Empty;
    public string Thickness = String.Empty;
    public string Date = String.Empty;
    public string ReadyDate = String.Empty;
    public string Info = String.Empty;
    public string ActiveFile = String.Empty;

    public Order() { }
}
